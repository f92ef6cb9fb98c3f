namespace Share.chat
{
    public partial class Chat
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
