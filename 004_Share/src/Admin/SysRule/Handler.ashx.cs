/*
 * Serves rule admin JSON for one Kind at a time. The list branch pages the rules of the Kind from
 * the query string, sorted by Svalue ascending. The save branch replaces every rule of that Kind
 * with the rows of a grid posted as dataGridData JSON. Edit and delete work per rule ID through
 * SysRuleBll, and the StoreBase constructor rejects requests without a valid login before
 * ProcessRequest runs.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Common;
using Model;
using System.Data;
using Bll;
using Newtonsoft.Json;

namespace Share.Admin.SysRule
{
    /// <summary>
    /// 规则处理类
    /// </summary>
    public class Handler : StoreBase, IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            context.Response.Expires = -1;
            string src = CFun.GetQueryString("src", context);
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



            context.Response.Write(json);
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        private string Save(HttpContext context)
        {
            string Kind = CFun.GetString("Kind", context);
            string json = CFun.GetString("dataGridData", context);
            // Newtonsoft turns the posted JSON array into a DataTable whose columns come from the
            // object properties. Each row must therefore carry Mark, Rvalue and Svalue.
            DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));
            int iResult = 0;
            try
            {
                // 每一行都读好了才删旧规则，坏数据不会让旧规则丢失
                List<Model.SysRule> models = new List<Model.SysRule>();
                foreach (DataRow item in dt.Rows)
                {
                    Model.SysRule model = new Model.SysRule();
                    // Every saved rule gets a new ID from CFun.GetMaxLsh with the Kind, so IDs
                    // change on each save, and Rate is always reset to 0.
                    model.ID = CFun.GetMaxLsh(Kind);
                    model.Kind = Kind;
                    model.Rate = 0;
                    model.Mark = item["Mark"].ToString();
                    model.Rvalue = item["Rvalue"].ToString();
                    // Encode.ConvertDouble turns the Svalue text into the number that List sorts
                    // on.
                    model.Svalue = Encode.ConvertDouble(item["Svalue"].ToString());
                    models.Add(model);
                }
                string sql = "DELETE FROM SysRule WHERE Kind = ?";
                // Kind binds to the ? placeholder, and this removes every rule of that Kind before
                // the new ones are added.
                SqliteHelper.ExecuteNonQuery(sql,"",Kind);
                foreach (Model.SysRule model in models)
                {
                    // iResult keeps only the last Add's result. An empty grid deletes the Kind's
                    // rules and, with iResult still 0, reports 保存失败！ under status 1.
                    iResult = Bll.SysRuleBll.Add(model);
                }
            }
            catch (Exception e)
            {
                // A failed row read or insert returns status 0 with the exception message. A throw
                // during the inserts leaves the Kind holding only the rows added so far.
                return CFun.ResultJson("0", e.Message);
            }
            var r = iResult == 0 ? "保存失败！" : "保存成功！";
            return CFun.ResultJson("1", r);
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        private string Delete(HttpContext context)
        {
            int iCount = 0;
            string ids = CFun.GetString("ids", context);
            int iResult = 0;
            // Each comma-separated id is deleted on its own, and the reply counts only the rows
            // removed.
            foreach (var ID in ids.Split(','))
            {
                iResult = Bll.SysRuleBll.Delete(ID);
                if (iResult > 0)
                {
                    iCount++;
                }
            }
            return CFun.ResultJson("1", string.Format("删除成功{0}！", iCount));
        }
        /// <summary>
        /// 实体
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        private string GetModel(HttpContext context)
        {
            Model.SysRule model = null;
            string sId = CFun.GetQueryString("id", context);
            if (!string.IsNullOrEmpty(sId))
            {
                model = Bll.SysRuleBll.GetModel(sId);
            }
            if (model == null)
            {
                model = new Model.SysRule();
                // When the id or rule is missing, a blank rule gets an ID from CFun.GetMaxLsh with
                // TAG.
                model.ID = CFun.GetMaxLsh("TAG");
                return CFun.ObjToJson(model, true);
            }

            return Newtonsoft.Json.JsonConvert.SerializeObject(model);
        }
        /// <summary>
        /// 列表
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        private string List(HttpContext context)
        {
            int total = 0;
            int page = CFun.GetInt("page", context);
            int rows = CFun.GetInt("rows", context);
            string Kind = CFun.GetQueryString("Kind", context);
            string field = "ID,Svalue,Rvalue,Mark";
            string where = CFun.GetWhere(context);
            // Kind=? is joined to any grid filter with and, or used alone when there is no grid
            // filter.
            if (!string.IsNullOrEmpty(where))
            {
                where += " and Kind=? ";
            }
            else
            {
                where = " Kind=? ";
            }
            string sorder = " Svalue asc";
            string dbName = "";
            // The parameter array holds only Kind, which binds to the Kind=? placeholder.
            object[] param = new object[] { Kind };
            var dt = Bll.SysRuleBll.GetPageData(ref total, page, rows, field, where, sorder, dbName, param);
            string json = CFun.GetPageJson(page, rows, total, dt);
            return json;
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
