/*
 * Serves article admin JSON, with the src query value choosing the branch. The branches cover
 * article list, save, edit and delete, plus comment deletion, the comment list for one article and
 * keyword extraction from a title. Saving fills fields the form does not carry, such as the author
 * from StoreBase.CurrUser and an introduction cut from the body. The list asks for a placeholder
 * PlCount column, which ChangeDt then fills with each article's comment count using one query per
 * row.
 */
using Bll;
using Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;


namespace Share.Admin.Article
{
    /// <summary>
    /// 文章处理类
    /// </summary>
    public class Handler : StoreBase, IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            context.Response.Expires = -1;
            string src = CFun.GetQueryString("src", context);
            // This default stays when src is missing or unknown; the names below are compared
            // case-sensitively.
            string json = CFun.ResultJson("0", "src error !");

            if ("list".Equals(src))
            {
                json = List(context);
            }
            else if ("save".Equals(src))
            {
                json = Save(context);
            }
            else if ("edit".Equals(src))
            {
                json = GetModel(context);
            }
            else if ("delete".Equals(src))
            {
                json = Delete(context);
            }
            else if ("delcomment".Equals(src))
            {
                json = Delcomment(context);
            }
            else if ("getKeyWord".Equals(src))
            {
                json = GetKeyWord();
            }
            else if ("commentlist".Equals(src))
            {
                json = GetCommentList();
            }

            context.Response.Write(json);
        }

        private string Delcomment(HttpContext context)
        {
            int iCount = 0;
            string ids = CFun.GetString("ids", context);
            int iResult = 0;
            // Follows the same comma-list pattern as article delete, but against CommentBll. Only
            // deletions that report a row are counted, and the status is 1 even when the count is
            // 0.
            foreach (var ID in ids.Split(','))
            {
                iResult = Bll.CommentBll.Delete(ID);
                if (iResult > 0)
                {
                    iCount++;
                }
            }
            return CFun.ResultJson("1", string.Format("删除成功{0}！", iCount));
        }
        private string GetCommentList()
        {
            // The article id is read through HttpContext.Current because this branch gets no
            // context argument.
            string id = CFun.GetQueryString("id", HttpContext.Current);
            var dt = Bll.CommentBll.GetComment(id);
            // Page size and total are both the row count, so the grid receives every comment of
            // the article as one page. For 7 comments that is page 1, rows 7, total 7.
            return CFun.GetPageJson(1, dt.Rows.Count, dt.Rows.Count, dt);
        }
        /// <summary>
        /// 保存文章
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        private string Save(HttpContext context)
        {
            string ID = CFun.GetString("ID", context);
            string hdAction = CFun.GetString("hdAction", context);
            int iResult = 0;


            Model.Article model = Bll.ArticleBll.GetModel(ID);
            // Only hdAction add inserts. Any other value updates the article loaded for ID with
            // the posted form fields.
            if (hdAction == "add")
            {
                if (model != null)
                    return CFun.ResultJson("0", "主键重复！");
                model = new Model.Article();

                CFun.SetModelValue(model, context.Request.Form);
                // A new article always starts unlocked, dated now and credited to the current
                // user's nickname, whatever the form sent.
                model.CreateDate = Encode.GetCurDateTime();
                model.IsLock = "n";
                model.Author = this.CurrUser.NickName;
                // Contents arrives escaped, so it is unescaped before CFun.GetContentSummary cuts
                // a summary of length 300 from it.
                model.Introduction = CFun.GetContentSummary(CFun.UnEscape(model.Contents), 300, false);
                iResult = Bll.ArticleBll.Add(model);
            }
            else
            {
                CFun.SetModelValue(model, context.Request.Form);
                // The introduction is rebuilt on every edit so that it follows the new body.
                model.Introduction = CFun.GetContentSummary(CFun.UnEscape(model.Contents), 300, false);
                iResult = Bll.ArticleBll.Update(model);
            }
            if (iResult > 0)
            {
                return CFun.ResultJson("1", "保存成功！");
            }
            else
            {
                return CFun.ResultJson("0", "保存失败！");
            }
        }
        /// <summary>
        /// 删除文章
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        private string Delete(HttpContext context)
        {
            int iCount = 0;
            string ids = CFun.GetString("ids", context);
            int iResult = 0;
            // Each id is deleted separately, and the reply counts only the rows actually removed.
            foreach (var ID in ids.Split(','))
            {
                iResult = Bll.ArticleBll.Delete(ID);
                if (iResult > 0)
                {
                    iCount++;
                }
            }
            return CFun.ResultJson("1", string.Format("删除成功{0}！", iCount));
        }
        /// <summary>
        /// 文章实体
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        private string GetModel(HttpContext context)
        {
            Model.Article model = null;
            string sId = CFun.GetQueryString("id", context);
            if (!string.IsNullOrEmpty(sId))
            {
                model = Bll.ArticleBll.GetModel(sId);
            }
            // When there is no id or no match, a blank article gets an ID from CFun.GetMaxLsh with
            // ART. The add form therefore already holds the key that Save checks for duplicates.
            if (model == null)
            {
                model = new Model.Article();
                model.ID = CFun.GetMaxLsh("ART");
                return CFun.ObjToJson(model, true);
            }

            return Newtonsoft.Json.JsonConvert.SerializeObject(model);
        }
        /// <summary>
        /// 文章列表
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        private string List(HttpContext context)
        {
            int total = 0;
            int page = CFun.GetInt("page", context);
            int rows = CFun.GetInt("rows", context);
            // The constant 0 PlCount gives the table a PlCount column that ChangeDt overwrites.
            // Without it, the row assignment there would throw.
            string field = "ID,Title,Author,Click,KeyWord,CreateDate,IsLock,0 PlCount";
            string where = CFun.GetWhere(context);
            string sort = CFun.GetString("sort", context);
            string order = CFun.GetString("order", context);
            if (!System.Text.RegularExpressions.Regex.IsMatch(sort ?? "", "^[A-Za-z0-9_]*$"))
                sort = "";
            if (!"asc".Equals(order, StringComparison.OrdinalIgnoreCase) && !"desc".Equals(order, StringComparison.OrdinalIgnoreCase))
                order = "";
            string sorder = sort + " " + order;
            string dbName = "";
            object[] param = CFun.GetWhereParams(context);
            var dt = Bll.ArticleBll.GetPageData(ref total, page, rows, field, where, sorder, dbName, param);
            // Comment counts are filled in before the paging JSON is built.
            ChangeDt(dt);
            string json = CFun.GetPageJson(page, rows, total, dt);
            return json;
        }

        public void ChangeDt(DataTable dtOld)
        {
            foreach (DataRow row in dtOld.Rows)
            {
                // The as cast yields null when the ID cell is not a string, and that null is
                // passed to the count query.
                string articleID = row["ID"] as string;
                row["PlCount"] = GetCommentCount(articleID);
            }

        }

        public string GetKeyWord()
        {
            string s = CFun.GetString("Title", HttpContext.Current);
            // Takes up to 4 keywords from the Title value, joined with commas, and returns them as
            // the message of a status-1 reply.
            string k = CFun.GetKeyWord(s, ",", 4);
            return CFun.ResultJson("1", k);
        }

        public int GetCommentCount(string id)
        {
            int plCount = 0;
            // This uses ArticleBll.GetComment, not the CommentBll.GetComment used by the comment
            // list. A null table counts as 0.
            DataTable dt = Bll.ArticleBll.GetComment(id);
            if (dt != null)
            {
                plCount = dt.Rows.Count;
            }

            return plCount;
        }
        public bool IsReusable
        {
            get
            {
                // A new handler is built for each request, so the StoreBase login check in the
                // constructor runs every time.
                return false;
            }
        }
    }
}
