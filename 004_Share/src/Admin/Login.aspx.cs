/*
 * Checks an admin login in order: the check code must match Session CheckCode, the account must
 * exist, and the password encrypted with key Share must equal the stored value. The lock is tested
 * only after the password matches. On success, the user name encrypted with key LoginID goes into
 * a one-hour LoginID cookie, which BasePage and StoreBase decrypt later.
 */
using System;
using Model;
using Bll;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;

namespace Share.Admin
{
    public partial class Login : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btnLogin_Click(object sender, EventArgs e)
        {
            string userName = loginName.Value;
            string pwd = password.Value;
            string code = checkCode.Value;
            // Both sides are upper-cased and the typed code is trimmed, so abc matches ABC.
            // Without a session code, the check always fails.
            if (Session["CheckCode"] == null || code.Trim().ToUpper() != Session["CheckCode"].ToString().ToUpper())
            {
                MessageBox("抱歉，验证码有误！");
                return;
            }
            Model.Account acc = AccountBll.GetModel(userName);
            if (null == acc)
            {
                MessageBox("抱歉，账号不存在！");
                return;
            }
            if (CFun.Encrypt(pwd.Trim(), "Share").Equals(acc.LoginPwd))
            {
                if (acc.isLock)
                {
                    MessageBox("抱歉，账号已锁定！");
                    return;
                }
                CookieHelper.AddCookie("LoginID", CFun.Encrypt(userName, "LoginID"), DateTime.Now.AddHours(1));


                MessageBox("登陆成功！");
                Response.Redirect("index.aspx");
            }
            else
            {
                MessageBox("抱歉，密码错误！");
            }
        }

        void MessageBox(string msg)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "message", "<script type='text/javascript'>$(function(){ShowMsg('" + msg + "');});</script>");
        }
    }
}
