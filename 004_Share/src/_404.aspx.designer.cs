namespace Share
{
    public partial class _404
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
