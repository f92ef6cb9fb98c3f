namespace Share.Admin.SysType
{
    public partial class SysProperty
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
