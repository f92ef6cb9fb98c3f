/*
 * Copies every article in the Temp SQLite database into the main article store through
 * ArticleBll.Add, one row at a time, then writes ok. Each source column named below must exist, or
 * the DataRow indexer throws. Sort is reset to 1 and Click to 0 rather than copied.
 */
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;
using System.Data;
using Bll;
using Model;

namespace Share.Admin.Article
{
    /// <summary>
    /// 从临时库导入文章
    /// </summary>
    public class ArticleInterface : IHttpHandler
    {


        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            DataTable dt = SqliteHelper.ExecuteDataTable("select * from Article", SqliteHelper.DbName.Temp);
            foreach (DataRow row in dt.Rows)
            {
                Model.Article model = new Model.Article();
                model.ID = row["ID"].ToString();
                model.Title = row["Title"].ToString();
                model.Contents = row["Contents"].ToString();
                model.IsLock = row["IsLock"].ToString();
                model.Kind = row["Kind"].ToString();
                model.Introduction = row["Introduction"].ToString();
                model.Author = row["Author"].ToString();
                model.CreateDate = row["CreateDate"].ToString();
                model.KeyWord = row["KeyWord"].ToString();
                model.Sort = 1;
                model.Click = 0;
                model.TypeID = row["TypeID"].ToString();
                // The ok written after the loop reports that the loop finished, not how many rows
                // were added.
                ArticleBll.Add(model);
            }
            context.Response.Write("ok");
        }


        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
