/*
 * Builds the admin home page. On each load it renders a two-level left menu from the TagLink
 * entries of Kind SysFun into LeftMenu, and reads the site name into WebName; both are used by the
 * markup. BasePage enforces the login.
 */
using System;
using Common;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace Share.Admin
{
    public partial class index : BasePage
    {

        protected string WebName = string.Empty;
        public string LeftMenu = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            LoadMenuToHtml();
            WebName = CFun.GetPropertyByName("sys", "WebName");

        }
        /// <summary>
        /// 加载左侧菜单到页面
        /// </summary>
        private void LoadMenuToHtml()
        {
            LeftMenu = "";
            string sql = "SELECT ID, Title,  Url, Style, Target FROM TagLink where IsLock='n' and Kind='SysFun' and ParentID=? ORDER BY SortID ASC";
            // The same SQL serves both levels, ordered by SortID. An empty ParentID gives the top
            // entries, and each top entry's ID gives its children. Deeper levels are never read.
            DataTable dt = SqliteHelper.ExecuteDataTable(sql, "", "");
            for (int i = 0; i < dt.Rows.Count; i++)
            {

                LeftMenu += string.Format("<div title='{0}' class='navleftitem' >", dt.Rows[i]["Title"]);
                DataTable dt3 = SqliteHelper.ExecuteDataTable(sql, "", dt.Rows[i]["ID"]);
                if (null != dt3)
                {
                    LeftMenu += "<ul>";
                    for (int j = 0; j < dt3.Rows.Count; j++)
                    {
                        string target = dt3.Rows[j]["Target"].ToString();
                        // Links targeted at _blank get a real href and target. All others keep the
                        // URL only in the src attribute, with a void href.
                        if (target.Contains("_blank"))
                        {
                            LeftMenu += string.Format("<li><a href='{0}' src='{0}' class='navleft' target='{1}'>{2}</a></li>", dt3.Rows[j]["Url"], target, dt3.Rows[j]["Title"]);
                        }
                        else
                        {
                            LeftMenu += string.Format("<li><a href='javascript:void(0);' src='{0}' class='navleft'>{1}</a></li>", dt3.Rows[j]["Url"], dt3.Rows[j]["Title"]);
                        }
                    }
                    LeftMenu += "</ul>";
                }
                LeftMenu += "</div>";
            }
        }

    }
}
