/*
 * Manages the menu and link entries stored in TagLink as JSON. Save, edit and delete follow the
 * same pattern as the other admin handlers. List and parenttree read the unlocked entries of one
 * Kind and shape them into a tree through CFun.GetTreeJson: roots have an empty ParentID, and a
 * child's ParentID names its parent's ID. index.aspx.cs reads the same table to build the left
 * menu.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using Bll;
using Common;
using Model;
using Newtonsoft.Json.Linq;

namespace Share.Admin.Systems
{
    /// <summary>
    /// 菜单管理处理类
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
            else if ("parenttree".Equals(src))
            {
                json = ParentTree(context);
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
            string ID = CFun.GetString("ID", context);
            string hdAction = CFun.GetString("hdAction", context);
            int iResult = 0;


            Model.TagLink model = Bll.TagLinkBll.GetModel(ID);
            // Only add inserts, and it rejects an ID that already exists. Any other action updates
            // the entry loaded for ID with the form fields.
            if (hdAction == "add")
            {
                if (model != null)
                    return CFun.ResultJson("0", "主键重复！");
                model = new Model.TagLink();

                CFun.SetModelValue(model, context.Request.Form);
                iResult = Bll.TagLinkBll.Add(model);

            }
            else
            {
                CFun.SetModelValue(model, context.Request.Form);
                iResult = Bll.TagLinkBll.Update(model);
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
        /// 删除
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        private string Delete(HttpContext context)
        {
            int iCount = 0;
            string ids = CFun.GetString("ids", context);
            int iResult = 0;
            // ids is a comma list with one delete per id, and only successful deletes are counted.
            foreach (var ID in ids.Split(','))
            {
                iResult = Bll.TagLinkBll.Delete(ID);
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
            Model.TagLink model = null;
            string sId = CFun.GetQueryString("id", context);
            if (!string.IsNullOrEmpty(sId))
            {
                model = Bll.TagLinkBll.GetModel(sId);
            }
            if (model == null)
            {
                model = new Model.TagLink();
                // Returns a blank entry for a new menu item, with an ID from CFun.GetMaxLsh given
                // an empty string.
                model.ID = CFun.GetMaxLsh("");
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
            string Kind = CFun.GetQueryString("Kind", context);
            // Kind and the unlocked flag n bind to the two ? placeholders in that order.
            string sql = "select ID,Title,SortID,Url,Target,ParentID,Kind,IsLock,Style,ImageUrl from TagLink where Kind=? and IsLock=?";
            DataTable dtSource = SqliteHelper.ExecuteDataTable(sql, "", Kind, "n");
            var jArray = new JArray();
            // Select with ParentID='' picks the root rows. A NULL ParentID does not equal an empty
            // string, so such rows are not roots.
            DataRow[] dr = dtSource.Select("ParentID=''");
            // GetTreeJson fills jArray, and jArray is what gets serialized; the string GetTreeJson
            // returns is not used in this branch.
            CFun.GetTreeJson(jArray, dr, dtSource, "ID", "ParentID");
            return jArray.ToString();
        }
        
        private string ParentTree(HttpContext context)
        {
            string Kind = CFun.GetQueryString("Kind", context);
            // Columns are aliased to id and text so the tree nodes carry those names, and the key
            // column passed below is id to match.
            DataTable dtSource = SqliteHelper.ExecuteDataTable("SELECT ID as id,Title as text,ParentID FROM TagLink where Kind=? and IsLock='n'", "", Kind);
            var jArray = new JArray();
            DataRow[] dr = dtSource.Select("ParentID=''");
            // In this branch, the string GetTreeJson returns is itself the reply.
            return CFun.GetTreeJson(jArray, dr, dtSource, "id", "ParentID");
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
