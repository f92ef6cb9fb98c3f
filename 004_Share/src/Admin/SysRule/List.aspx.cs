/*
 * Rule list page. On first load it copies the Kind query value into a field for the markup;
 * postbacks leave it empty.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;

namespace Share.Admin.SysRule
{
    public partial class List : BasePage
    {
        protected string Kind = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Kind = CFun.GetQueryString("Kind",this.Context);
            }
        }
    }
}
