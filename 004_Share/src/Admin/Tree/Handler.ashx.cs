/*
 * Answers admin requests about SysType categories and Sys_Properties settings with JSON text,
 * choosing the action from the src query value. Category save, load and delete go through
 * SysTypeBll. The two tree listings read SysType for one Kind through SqliteHelper and shape the
 * rows with CFun.GetTreeJson. Property saving turns a posted JSON array into a DataTable and
 * updates each named property through Sys_PropertiesBll.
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

namespace Share.Admin.Tree
{
    public class Handler : StoreBase, IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            context.Response.Expires = -1;
            string src = CFun.GetQueryString("src",context);
            // Stays as the answer when src is absent or not one of the seven exact names below.
            string result = CFun.ResultJson("0", "src error !");
            if ("list".Equals(src))
            {
                result = this.List(context);
            }
            else if ("list2".Equals(src))
            {
                result = this.TypeList(context);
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
                result = this.Delete(context);
            }
            else if ("plist".Equals(src))
            {
                result = this.PropertyList(context);
            }
            else if ("savepro".Equals(src))
            {
                result = this.UpdatePropertyList(context);
            }
            context.Response.Write(result);
        }

        //保存
        private string Save(HttpContext context)
        {
            // TypeID is the key: "add" refuses an existing TypeID, and every other hdAction value,
            // empty included, updates and needs the record to exist.
            string ID = CFun.GetString("TypeID",context);
            string action = CFun.GetString("hdAction",context);
            int result = 0;
            Model.SysType model = SysTypeBll.GetModel(ID);
            if (action == "add")
            {
                //检测主键重复
                if (model != null) return CFun.ResultJson("0", "主键重复！");
                model = new Model.SysType();
                CFun.SetModelValue(model, context.Request.Form);
                result = SysTypeBll.Add(model);
            }
            else
            {
                if (model == null) return CFun.ResultJson("0", "对象为空！");
                CFun.SetModelValue(model, context.Request.Form);
                result = SysTypeBll.Update(model);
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
            string ids = CFun.GetString("ids",context);
            int result = -1;
            if (!string.IsNullOrEmpty(ids))
            {
                // The whole ids string goes to SysTypeBll.Delete in one call, unlike the tag link
                // handler; an empty value returns the parameter error without calling it.
                result = SysTypeBll.Delete(ids);
                if (result > 0)
                {
                    return CFun.ResultJson("1", "删除成功！");
                }
                else
                {
                    return CFun.ResultJson("0", "删除失败！");
                }
            }
            return CFun.ResultJson("0", "参数错误！");
        }

        //取得单个实体
        private string GetModel(HttpContext context)
        {
            Model.SysType model = null;

            string ID = CFun.GetQueryString("id",context);
            if (!string.IsNullOrEmpty(ID))
            {
                model = SysTypeBll.GetModel(ID);
            }
            if (model == null)
            {
                model = new Model.SysType();
                // A new record gets its TypeID from CFun.GetMaxLsh with "TYPE" and is serialized
                // through CFun.ObjToJson; a found one goes through JsonConvert.
                model.TypeID = CFun.GetMaxLsh("TYPE");
                return CFun.ObjToJson(model, true);
            }
            return JsonConvert.SerializeObject(model);
        }

        //列表
        private string List(HttpContext context)
        {
            string Kind = CFun.GetQueryString("Kind",context);
            string sql = "select Depth,IsShow,Kind,ParentID,RootID,Sort,TypeID,TypeName from SysType where Kind=?";
            DataTable dt = SqliteHelper.ExecuteDataTable(sql, "", Kind);
            JArray array = new JArray();
            DataRow[] rows = dt.Select("ParentID=''");
            // GetTreeJson's return value is dropped; the response is the JArray's text after the
            // call, whereas TypeList returns the call's result directly.
            CFun.GetTreeJson(array, rows, dt, "TypeID", "ParentID");
            return array.ToString();
        }

        //类别列表
        private string TypeList(HttpContext context)
        {
            string Kind = CFun.GetQueryString("Kind",context);
            // Columns are renamed to id and text and the tree links on id, while List keeps the
            // raw column names and links on TypeID.
            string sql = "select TypeID as id, TypeName as text, ParentID from SysType where Kind=?";
            DataTable dt = SqliteHelper.ExecuteDataTable(sql, "", Kind);
            JArray array = new JArray();
            DataRow[] rows = dt.Select("ParentID=''");
            return CFun.GetTreeJson(array, rows, dt, "id", "ParentID");
        }

        //取得属性集合
        private string PropertyList(HttpContext context)
        {
            string sql = "SELECT PName, PValue as value,PText as name, Kind, editor FROM Sys_Properties";
            DataTable dt = SqliteHelper.ExecuteDataTable(sql);
            // The row count is passed as the total along with all rows, since the query has no
            // filter or paging.
            string json = CFun.GetSysPropertyJson(dt.Rows.Count, dt);
            return json;
        }

        //保存属性
        private string UpdatePropertyList(HttpContext context)
        {
            string jsondata = CFun.GetString("properties",context);
            // Deserializing runs before the try, so malformed JSON is not caught here. A row
            // missing the PName, value or kind column throws inside the try, and the exception
            // message is returned.
            DataTable data = (DataTable)JsonConvert.DeserializeObject(jsondata, typeof(DataTable));
            int result = 0;
            try
            {
                foreach (DataRow dr in data.Rows)
                {
                    string pName = dr["PName"].ToString();
                    string pValue = dr["value"].ToString();
                    // DataTable column lookup falls back to ignoring case, so a Kind column from
                    // the property list also satisfies "kind".
                    string kind = dr["kind"].ToString();
                    result += ModifyProperty(pName, pValue,kind);
                }

            }
            catch (Exception ex)
            {
                return CFun.ResultJson("0", ex.Message);
            }
            // result sums the rows updated, so one update among many counts as success, e.g. 3
            // rows with 2 updated gives status "1". Updates done before an exception stay applied.
            string msg = (result == 0) ? "保存失败！" : "保存成功！";
            return CFun.ResultJson(result == 0 ? "0" : "1", msg);
        }

        //修改属性
        private int ModifyProperty(string pName, string pValue,string kind)
        {
            int result = 0;
            // A property is found by name and kind together; an unknown pair adds 0 and changes
            // nothing.
            Model.Sys_Properties model = Bll.Sys_PropertiesBll.GetModel(pName,kind);
            if (null != model)
            {
                model.PValue = pValue;
                result = Bll.Sys_PropertiesBll.Update(model);
            }
            return result;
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
