/*
 * Copies the Kind query value into a protected field on the first request only; on postbacks the
 * field stays empty.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Bll;
using Model;
using Common;

namespace Share.Admin.TagLink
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
