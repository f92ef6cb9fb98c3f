/*
 * Answers admin requests about tag link records with JSON text. ProcessRequest reads the src query
 * value, runs the matching private action and writes its JSON string; when src matches no action,
 * it writes an error JSON instead. The actions reach data through TagLinkBll, CFun helpers and one
 * direct SqliteHelper query. The handler has no fields, so nothing carries over between requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using Bll;
using Model;
using Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
namespace Share.Admin.TagLink
{
    public class Handler : StoreBase, IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            context.Response.Expires = -1;
            string src = CFun.GetQueryString("src",context);
            // Default answer; it stays when src is missing or matches none of the exact,
            // case-sensitive names below.
            string result = CFun.ResultJson("0", "src error !");
            if ("list".Equals(src))
            {
                result = this.List (context);
            }
            else if ("save".Equals(src))
            {
                result = this.Save(context);
            }
            else if ("edit".Equals(src))
            {
                result = this.GetModel(context);
            }
            else if ("delete".Equals(src))
            {
                result = this.Delete (context);
            }
            else if ("parenttree".Equals(src))
            {
                result = this.ParentTree(context);
            }
            context.Response.Write(result);
        }

        //保存
        private string Save(HttpContext context)
        {
            // Looks the ID up first. "add" fails if a record already has that ID; any other
            // hdAction value, empty included, is treated as an update and needs an existing
            // record.
            string ID = CFun.GetString("ID",context);
            string action = CFun.GetString("hdAction",context);
            int result = 0;
            Model.TagLink model = TagLinkBll.GetModel(ID);
            if (action == "add")
            {
                //检测主键重复
                if (model != null) return CFun.ResultJson("0", "主键重复！");
                model = new Model.TagLink();
                CFun.SetModelValue(model, context.Request.Form);
                result = TagLinkBll.Add(model);
            }
            else
            {
                if (model == null) return CFun.ResultJson("0", "对象为空！");
                CFun.SetModelValue(model, context.Request.Form);
                result = TagLinkBll.Update(model);
            }
            if (result > 0)
            {
                return CFun.ResultJson("1", "保存成功！");
            }
            else
            {
                return CFun.ResultJson("0", "保存失败！");
            }
        }

        //删除
        private string Delete(HttpContext context)
        {
            int result = 0;
            string ids = CFun.GetString("ids",context);
            // Each ID is deleted on its own and only positive results are counted, e.g. "a,b,c"
            // with one unknown ID reports 2. The status is "1" even when the count is 0, and an
            // empty ids value still makes one Delete call with an empty string.
            string[] arr = ids.Split(',');
            for (int i = 0; i < arr.Length; i++)
            {
                int tmpResult = TagLinkBll.Delete(arr[i]);
                if (tmpResult > 0)
                {
                    result++;
                }
            }
            return CFun.ResultJson("1", string.Format("删除成功{0}！", result));
        }

        //取得单个实体
        private string GetModel(HttpContext context)
        {
            Model.TagLink model = null;
            // A missing or unknown id yields a new record whose ID comes from CFun.GetMaxLsh,
            // serialized through CFun.ObjToJson; a found record goes through JsonConvert instead.
            string ID = CFun.GetQueryString("id",context);
            if (!string.IsNullOrEmpty(ID))
            {
                model = TagLinkBll.GetModel(ID);
            }
            if (model == null)
            {
                model = new Model.TagLink();
                model.ID = CFun.GetMaxLsh();//设置默认ID
                return CFun.ObjToJson(model, true);
            }
            return JsonConvert.SerializeObject(model);
        }

        //列表
        private string List(HttpContext context)
        {
            //取得分页数据
            int total = 0;
            int page = CFun.GetInt("page",context);
            int rows = CFun.GetInt("rows",context);
            string flds = "ID,Title,SortID,Url,Target,ParentID,Kind,IsLock,Style,ImageUrl";//选取字段
            string where = CFun.GetWhere(context);//取得查询条件
            string sortField = CFun.GetString("sort",context);
            string sortOrder = CFun.GetString("order",context);
            // The sort field is kept only when it is one of flds, and the order only when it is
            // asc or desc in any case; otherwise each becomes empty. For example, sort=Title with
            // order=DESC gives "Title DESC", while an unknown field gives " DESC".
            if (!ContainsField(flds, sortField)) sortField = "";
            if (!string.Equals(sortOrder, "asc", StringComparison.OrdinalIgnoreCase) && !string.Equals(sortOrder, "desc", StringComparison.OrdinalIgnoreCase)) sortOrder = "";
            string sort = sortField + " " + sortOrder;//排序
            string dbName = "";
            object[] oParas = CFun.GetWhereParams(context);//查询参数
            DataTable dt = TagLinkBll.GetPageData(ref total, page, rows, flds, where, sort, dbName, oParas);
            string tmp = CFun.GetPageJson(page, rows, total, dt);
            return tmp;
        }

        //排序字段须为选取字段之一
        private static bool ContainsField(string fields, string name)
        {
            // Splits the field list on commas and compares each trimmed name without regard to
            // case, so "sortid" matches "SortID"; an empty name never matches.
            if (string.IsNullOrEmpty(name)) return false;
            return Array.Exists(fields.Split(','), f => string.Equals(f.Trim(), name, StringComparison.OrdinalIgnoreCase));
        }

        //取得父节点集合
        private string ParentTree(HttpContext context)
        {
            string Kind = CFun.GetQueryString("Kind",context);
            // Reads only unlocked links of the requested Kind, renaming ID and Title to id and
            // text; rows whose ParentID is exactly empty start the tree.
            DataTable dt = SqliteHelper.ExecuteDataTable("SELECT ID as id,Title as text,ParentID FROM TagLink where Kind=? and IsLock='n'", "", Kind);
            JArray array = new JArray();
            DataRow[] rows = dt.Select("ParentID=''");
            return CFun.GetTreeJson(array, rows, dt, "id", "ParentID");
        }



        public bool IsReusable
        {
            get
            {
                // False makes ASP.NET create a new handler for each request.
                return false;
            }
        }
    }
}
