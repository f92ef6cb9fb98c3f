/*
 * Base page for the admin screens. Its constructor hooks CheckLogin onto Load, which sends the top
 * frame to the admin login page when the LoginID cookie is missing or does not decrypt to an
 * existing account.
 */
using Bll;
using System;
using System.Web;
using System.Web.UI;
using Common;
using Model;

namespace Share.Admin
{
    public class BasePage : System.Web.UI.Page
    {
        Model.Account account;
        public Model.Account Account
        {
            get
            {

                string loginid = CookieHelper.GetCookie("LoginID");
                if (!string.IsNullOrEmpty(loginid))
                {
                    loginid = Common.CFun.Decrypt(loginid, "LoginID");
                     // With no cookie, the field keeps its last value, which is null until a
                     // lookup succeeds.
                     account = AccountBll.GetModel(loginid);
                }
                return account;
            }
        }
        public BasePage()
        { 
        this.Load += new EventHandler(CheckLogin);
        }
                         

        public void CheckLogin(object sender, EventArgs e)
        {
            if (IsNotLoggedIn())
            {
                // AdminPath comes from appSettings; with the value Admin, the script goes to
                // /Admin/Login.aspx. Response.End then stops the rest of the request.
                string path = System.Configuration.ConfigurationManager.AppSettings["AdminPath"].ToString();
                Response.Write("<script>top.location.href='/" + path + "/Login.aspx'</script>");
                Response.End();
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
            if (String.IsNullOrEmpty(passport))
                return true;
            try
            {
                return this.Account == null;
            }
            catch (Exception)
            {
                return true;
            }
        }
    }
}
