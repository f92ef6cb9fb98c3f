/*
 * Code-behind for an admin page; its load handler is empty, so loading runs no server code.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;
namespace Share.Admin.SysType
{
    public partial class SysProperty : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
