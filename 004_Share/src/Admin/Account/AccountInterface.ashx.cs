/*
 * Serves the account admin screens as JSON. The src query value picks one of list, save, edit,
 * delete, logout or ckLogin, and ProcessRequest writes back the string that branch returns. The
 * StoreBase constructor checks login before any branch runs, so reaching ckLogin already proves
 * the session is valid. Passwords are stored through CFun.Encrypt with key Share, the same
 * transform Login.aspx.cs uses when it compares a typed password. Logout clears the LoginID cookie
 * that BasePage and StoreBase read.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Web;

namespace Share.Admin.Account
{
    /// <summary>
    /// 用户处理类
    /// </summary>
    public class Handler : StoreBase, IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            // An Expires of -1 marks the reply as already stale, so clients fetch it again instead
            // of reusing a cached copy.
            context.Response.Expires = -1;
            string src = CFun.GetQueryString("src", context);
            // This default reply stays when src is missing or matches none of the names below,
            // which are compared case-sensitively.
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
            else if ("logout".Equals(src))
            {
                json = Logout(context);
            }
            else if ("ckLogin".Equals(src))
            {
                // No work is needed here: if the cookie check had failed, the StoreBase
                // constructor would already have ended the response with a nologin reply.
                json = CFun.ResultJson("1", "");
            }

            context.Response.Write(json);
        }
        /// <summary>
        /// 保存用户
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        private string Save(HttpContext context)
        {
            string LoginID = CFun.GetString("LoginID", context);
            // Only the exact value add creates an account. Any other value, including empty, is
            // treated as an edit of an existing LoginID.
            string hdAction = CFun.GetString("hdAction", context);
            int iResult = 0;
            string LoginPwd = CFun.GetString("LoginPwd", context);
            Model.Account model = Bll.AccountBll.GetModel(LoginID);
            if (hdAction == "add")
            {
                if (model != null)
                    return CFun.ResultJson("0", "主键重复！");
                if (string.IsNullOrEmpty(LoginPwd))
                    return CFun.ResultJson("0", "密码不能为空！");
                model = new Model.Account();

                // Form fields are copied onto the model first, so the encrypted password set next
                // replaces whatever LoginPwd field the form carried.
                CFun.SetModelValue(model, context.Request.Form);
                model.LoginPwd = CFun.Encrypt(LoginPwd, "Share");
                iResult = Bll.AccountBll.Add(model);

            }
            else
            {
                if (model == null)
                    return CFun.ResultJson("0", "对象为空！");
                // The stored encrypted password is set aside because the form copy can overwrite
                // LoginPwd. When the password field is empty, the old value is put back, so
                // editing other fields leaves the password unchanged.
                string oldPwd = model.LoginPwd;
                CFun.SetModelValue(model, context.Request.Form);
                if (!string.IsNullOrEmpty(LoginPwd))
                {
                    model.LoginPwd = CFun.Encrypt(LoginPwd, "Share");
                }
                else
                {
                    model.LoginPwd = oldPwd;
                }
                iResult = Bll.AccountBll.Update(model);
            }
            // Add and Update report affected rows, and a result of zero or less is shown as a
            // failure.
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
        /// 删除用户
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        private string Delete(HttpContext context)
        {
            int iCount = 0;
            string ids = CFun.GetString("ids", context);
            int iResult = 0;
            // ids is a comma list and each id is deleted on its own, so ids that are already gone
            // are simply not counted. For a,b,c with b missing, the reply is status 1 with 删除成功2！.
            // An empty ids string still yields one empty entry.
            foreach (var ID in ids.Split(','))
            {
                iResult = Bll.AccountBll.Delete(ID);
                if (iResult > 0)
                {
                    iCount++;
                }
            }
            return CFun.ResultJson("1", string.Format("删除成功{0}！", iCount));
        }
        /// <summary>
        /// 用户实体
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        private string GetModel(HttpContext context)
        {
            string sId = CFun.GetQueryString("id", context);
            if (string.IsNullOrEmpty(sId))
                return CFun.ResultJson("0", "参数错误！");
            Model.Account model = Bll.AccountBll.GetModel(sId);
            if (model == null)
                return CFun.ResultJson("0", "对象为空！");
            // The stored encrypted password is blanked so it never reaches the edit form. Save
            // then treats the empty field as keep the old one.
            model.LoginPwd = "";
            // The error paths return a ResultJson wrapper, but success returns the bare model
            // JSON.
            return Newtonsoft.Json.JsonConvert.SerializeObject(model);
        }
        /// <summary>
        /// 用户列表
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        private string List(HttpContext context)
        {
            int total = 0;
            int page = CFun.GetInt("page", context);
            int rows = CFun.GetInt("rows", context);
            string field = "";
            string where = CFun.GetWhere(context);
            string sort = CFun.GetString("sort", context);
            string order = CFun.GetString("order", context);
            // sort is kept only if it is letters, digits and underscores, and order only if it is
            // asc or desc in any case; otherwise each is emptied. For example, sort CreateDate
            // with order DESC gives CreateDate DESC, and rejecting both leaves a single space.
            if (!System.Text.RegularExpressions.Regex.IsMatch(sort ?? "", "^[A-Za-z0-9_]*$"))
                sort = "";
            if (!"asc".Equals(order, StringComparison.OrdinalIgnoreCase) && !"desc".Equals(order, StringComparison.OrdinalIgnoreCase))
                order = "";
            string sorder = sort + " " + order;
            string dbName = "";
            object[] param = CFun.GetWhereParams(context);
            // The empty field list and empty database name are passed through as they are. total
            // is filled by reference with the full match count that the pager needs.
            var dt = Bll.AccountBll.GetPageData(ref total, page, rows, field, where, sorder, dbName,param);
            string json = CFun.GetPageJson(page, rows, total, dt);
            return json;
        }
        /// <summary>
        /// 注销用户
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        private string Logout(HttpContext context)
        {
            // The cookie is removed only when present, and the reply is success either way, even
            // when there was no session.
            string passport = CookieHelper.GetCookie("LoginID");
            if (!string.IsNullOrEmpty(passport))
            {
                CookieHelper.RemoveCookie("LoginID");
            }
            return CFun.ResultJson("1", "注销成功！");
        }

        public bool IsReusable
        {
            get
            {
                // Returning false makes ASP.NET build a new handler for each request, so the
                // StoreBase constructor's login check runs on every call.
                return false;
            }
        }
    }
}
