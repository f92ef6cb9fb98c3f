namespace Share.Admin
{
    public partial class Login
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText loginName;
        protected global::System.Web.UI.HtmlControls.HtmlInputPassword password;
        protected global::System.Web.UI.HtmlControls.HtmlInputText checkCode;
        protected global::System.Web.UI.WebControls.Button btnLogin;
    }
}
