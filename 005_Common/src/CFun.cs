/*
 * Shared helpers for the admin handlers: repeatable AES encryption of strings with a key derived
 * from a string, reading request values, binding form fields onto model properties, and building a
 * where clause whose ? placeholders line up with a matching parameter array. It also shapes JSON
 * for grid pages, trees and property grids, and issues serial numbers that are unique within the
 * process. Database reads go through SqliteHelper. Conversion goes through Encode.ConvertTo, so
 * form binding and reader mapping follow the same bool and blank-value rules.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Common
{
    /// <summary>
    /// 公共方法
    /// </summary>
    public static class CFun
    {
        #region 加密解密
        /// <summary>
        /// 按密钥串加密，同一明文得到同一密文（十六进制，可放进 Cookie）
        /// </summary>
        public static string Encrypt(string text, string key)
        {
            // A null text is treated as the empty string.
            byte[] data = Encoding.UTF8.GetBytes(text ?? "");
            using (ICryptoTransform t = CreateAes(key).CreateEncryptor())
            {
                byte[] result = t.TransformFinalBlock(data, 0, data.Length);
                // The result is uppercase hex with the dashes removed, two characters per byte, so
                // only 0-9 and A-F appear. For example, bytes 0x0A and 0xFF become "0AFF".
                return BitConverter.ToString(result).Replace("-", "");
            }
        }

        public static string Decrypt(string text, string key)
        {
            // Expects even-length hex: integer division drops an odd trailing character, and a
            // pair that is not hex makes Convert.ToByte throw.
            byte[] data = new byte[text.Length / 2];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = Convert.ToByte(text.Substring(i * 2, 2), 16);
            }
            // Key and IV are derived exactly as in Encrypt, so only the same key string reverses
            // the text. The tests expect a different key to throw.
            using (ICryptoTransform t = CreateAes(key).CreateDecryptor())
            {
                return Encoding.UTF8.GetString(t.TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>
        /// The key is the 32-byte SHA-256 of the key string and the IV is the 16-byte MD5 of that
        /// same string. A given key string therefore always yields the same IV, which is why
        /// identical plaintexts produce identical ciphertexts.
        /// </summary>
        private static Aes CreateAes(string key)
        {
            Aes aes = Aes.Create();
            using (SHA256 sha = SHA256.Create())
            using (MD5 md5 = MD5.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
                aes.IV = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
            return aes;
        }
        #endregion

        #region 请求参数
        public static string GetQueryString(string name, HttpContext context)
        {
            // A missing parameter gives "" instead of null.
            return context.Request.QueryString[name] ?? "";
        }

        /// <summary>
        /// 先取表单，再取地址参数
        /// </summary>
        public static string GetString(string name, HttpContext context)
        {
            // A form field that is present, even with an empty value, wins. The query string is
            // consulted only when the form lacks the name entirely.
            return context.Request.Form[name] ?? GetQueryString(name, context);
        }

        public static int GetInt(string name, HttpContext context)
        {
            int i;
            // A missing value, a non-numeric value or one outside the int range gives 0.
            return int.TryParse(GetString(name, context), out i) ? i : 0;
        }

        /// <summary>
        /// 表单里的每个字段写进同名的公共属性
        /// </summary>
        public static void SetModelValue(object model, NameValueCollection form)
        {
            // Only public properties are bound. Properties with no form field keep their current
            // values, and form fields with no matching property are ignored.
            foreach (PropertyInfo pi in model.GetType().GetProperties())
            {
                string value = form[pi.Name];
                if (value != null && pi.CanWrite)
                {
                    // ConvertTo maps "1" or "true" to bool true and a blank string to the type's
                    // default. Other strings go through Convert.ChangeType, which throws if they
                    // cannot convert.
                    pi.SetValue(model, Encode.ConvertTo(value, pi.PropertyType), null);
                }
            }
        }

        /// <summary>
        /// 列表的查询字段（表格提交的 Kind）
        /// </summary>
        private static readonly string[] WhereFields = { "Kind" };

        private static IEnumerable<string> FilledWhereFields(HttpContext context)
        {
            // A field counts only when the form carries a non-empty value for it. GetWhere and
            // GetWhereParams both filter through here, so the placeholders and the values keep the
            // same order.
            return WhereFields.Where(field => !string.IsNullOrEmpty(context.Request.Form[field]));
        }

        /// <summary>
        /// 列表的查询条件，值用 ? 占位，由 GetWhereParams 按同样顺序给出
        /// </summary>
        public static string GetWhere(HttpContext context)
        {
            // With Kind posted this gives "Kind=?". With nothing filled it gives "", which
            // ExecutePager treats as having no where clause.
            return string.Join(" and ", FilledWhereFields(context).Select(field => field + "=?"));
        }

        public static object[] GetWhereParams(HttpContext context)
        {
            // One form string per ? in GetWhere, in WhereFields order.
            return FilledWhereFields(context).Select(field => (object)context.Request.Form[field]).ToArray();
        }
        #endregion

        #region JSON
        public static string ResultJson(string code, string msg)
        {
            return new JObject { { "code", code }, { "msg", msg } }.ToString(Formatting.None);
        }

        /// <summary>
        /// 表格分页数据 {"total":…,"rows":[…]}
        /// </summary>
        public static string GetPageJson(int page, int rows, int total, DataTable dt)
        {
            // page and rows are not used here; the whole table is serialized, so the query must
            // already return a single page.
            return new JObject { { "total", total }, { "rows", JArray.FromObject(dt) } }.ToString(Formatting.None);
        }

        /// <summary>
        /// 每行一个结点，parentField 等于其 id 的行作为 children
        /// </summary>
        public static string GetTreeJson(JArray array, DataRow[] rows, DataTable dt, string idField, string parentField)
        {
            // Each row becomes a node holding every column. Rows whose parentField equals the
            // row's id are built recursively into a children array, and each call fills the array
            // passed in. The caller supplies the root rows, and only the outermost return value is
            // the full tree.
            foreach (DataRow row in rows)
            {
                JObject node = new JObject();
                foreach (DataColumn col in dt.Columns)
                {
                    node[col.ColumnName] = JToken.FromObject(row[col]);
                }
                // Single quotes in the id are doubled for the DataTable.Select filter. A row with
                // no children gets no children key at all.
                DataRow[] children = dt.Select(parentField + "='" + row[idField].ToString().Replace("'", "''") + "'");
                if (children.Length > 0)
                {
                    JArray childArray = new JArray();
                    GetTreeJson(childArray, children, dt, idField, parentField);
                    node["children"] = childArray;
                }
                array.Add(node);
            }
            return array.ToString(Formatting.None);
        }

        /// <summary>
        /// 属性表格数据，按 Kind 分组
        /// </summary>
        public static string GetSysPropertyJson(int total, DataTable dt)
        {
            JArray rows = new JArray();
            foreach (DataRow row in dt.Rows)
            {
                // Kind is sent as both group and Kind, so the grid groups rows by it while the
                // save keeps the raw value; total comes from the caller, not from the row count.
                rows.Add(new JObject { { "name", row["name"].ToString() }, { "value", row["value"].ToString() }, { "group", row["Kind"].ToString() },
                    { "editor", row["editor"].ToString() }, { "PName", row["PName"].ToString() }, { "Kind", row["Kind"].ToString() } });
            }
            return new JObject { { "total", total }, { "rows", rows } }.ToString(Formatting.None);
        }

        /// <summary>
        /// 对象转 JSON；isNew 为新增的空记录时带上 hdAction=add
        /// </summary>
        public static string ObjToJson(object obj, bool isNew)
        {
            JObject json = JObject.FromObject(obj);
            // hdAction=add tells the edit form that saving this blank record is an insert.
            if (isNew)
                json["hdAction"] = "add";
            return json.ToString(Formatting.None);
        }
        #endregion

        /// <summary>
        /// 系统属性的值，没有时为空串
        /// </summary>
        public static string GetPropertyByName(string kind, string name)
        {
            // An empty dbName selects the main database. A missing row or a NULL value gives "".
            object o = SqliteHelper.ExecuteScalar("select PValue from Sys_Properties where Kind=? and PName=?", "", kind, name);
            return o == null || o == DBNull.Value ? "" : o.ToString();
        }

        /// <summary>
        /// The last serial issued in this process, shared by all callers and changed only under
        /// lshLock.
        /// </summary>
        private static long lastLsh;
        private static readonly object lshLock = new object();

        /// <summary>
        /// 新的流水号：前缀加时间序号，同一进程内不重复
        /// </summary>
        public static string GetMaxLsh(string prefix = "")
        {
            lock (lshLock)
            {
                long now = long.Parse(DateTime.Now.ToString("yyyyMMddHHmmssfff"));
                // now is the 17-digit yyyyMMddHHmmssfff time. When two calls land in the same
                // millisecond, the second takes last+1: a last value ending in 123 with now also
                // ending in 123 gives one ending in 124. Values therefore keep rising even while
                // the counter runs ahead of the clock.
                lastLsh = Math.Max(lastLsh + 1, now);
                return prefix + lastLsh;
            }
        }

        /// <summary>
        /// html 的正文，截取到 length 个字；addDots 为真时截断处加 ...
        /// </summary>
        public static string GetContentSummary(string html, int length, bool addDots)
        {
            // Tags are stripped before entities are decoded, so an encoded angle bracket survives
            // as a literal character in the summary.
            string text = Regex.Replace(html ?? "", "<[^>]*>", "");
            // Runs of whitespace, including newlines between tags, collapse to a single space, and
            // the ends are trimmed.
            text = Regex.Replace(WebUtility.HtmlDecode(text), @"\s+", " ").Trim();
            if (text.Length <= length)
                return text;
            // length counts UTF-16 characters, and the dots come after the cut, so the result can
            // be length+3 long.
            return text.Substring(0, length) + (addDots ? "..." : "");
        }

        /// <summary>
        /// JavaScript escape() 的逆运算
        /// </summary>
        public static string UnEscape(string s)
        {
            // %uXXXX yields a character from four hex digits and %XX one from two. The first group
            // is checked first, and % sequences that match neither form are left unchanged.
            return Regex.Replace(s ?? "", @"%u([0-9A-Fa-f]{4})|%([0-9A-Fa-f]{2})", m =>
                ((char)int.Parse(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value, NumberStyles.HexNumber)).ToString());
        }

        /// <summary>
        /// 关键字提取（TF-IDF）
        /// </summary>
        public static string GetKeyWord(string text, string separator, int count)
        {
            // Returns at most count keywords from the TF-IDF extractor, joined with separator.
            return string.Join(separator, new JiebaNet.Analyser.TfidfExtractor().ExtractTags(text, count));
        }
    }
}
