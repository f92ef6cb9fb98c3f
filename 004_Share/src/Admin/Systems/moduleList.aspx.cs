/*
 * Menu module list page. On first load Kind is read from the query string into a public field for
 * the markup.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;

namespace Share.Admin.Systems
{
    public partial class moduleList : BasePage
    {
        public string Kind = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Kind = CFun.GetQueryString("Kind", this.Context);
            }
        }
    }
}
