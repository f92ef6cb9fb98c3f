/*
 * Code-behind for the not-found page; Page_Load does no work.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Share
{
    public partial class _404 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
