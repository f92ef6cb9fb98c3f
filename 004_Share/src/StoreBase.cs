/*
 * Base class for the admin JSON handlers. The constructor checks the LoginID cookie; when it is
 * missing or leads to no account, it writes a nologin reply and ends the response before
 * ProcessRequest runs. The interfaces mark the handlers as needing session state.
 */
using Bll;
using System.Web;
using System.Web.SessionState;
using Common;
using Model;

namespace Share
{
    public class StoreBase : System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
    {
        Account account;
        public Account CurrUser
        {
            get
            {

                string loginid = CookieHelper.GetCookie("LoginID");
                if (!string.IsNullOrEmpty(loginid))
                {
                    loginid = Common.CFun.Decrypt(loginid, "LoginID");
                    // The cookie holds the user name encrypted with key LoginID by Login.aspx.cs,
                    // and every read of CurrUser repeats this lookup.
                    account = AccountBll.GetModel(loginid);
                }
                return account;
            }
        }

        public StoreBase()
        {
            if (IsNotLoggedIn())
            {
                System.Web.HttpContext.Current.Response.Write(CFun.ResultJson("nologin", "请重新登陆！"));
                System.Web.HttpContext.Current.Response.End();
                return;
            }
        }
        /// <summary>
        /// 检查登陆状态
        /// </summary>
        /// <returns></returns>
        public bool IsNotLoggedIn()
        {
            string passport = CookieHelper.GetCookie("LoginID");
            if (string.IsNullOrEmpty(passport))
                return true;
            try
            {
                return CurrUser == null;
            }
            catch (System.Exception)
            {
                return true;
            }
        }
    }
}
