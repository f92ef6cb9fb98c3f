/*
 * Shows the account list page; its only logic is BasePage's login check on Load.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Share.Admin.Account
{
    public partial class List : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
