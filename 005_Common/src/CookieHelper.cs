/*
 * Reads and writes cookies of the current request and response. RemoveCookie expires a cookie by
 * re-adding it empty with a past expiry, on the same root path and HttpOnly setting that AddCookie
 * uses.
 */
using System;
using System.Web;

namespace Common
{
    /// <summary>
    /// 当前请求的 Cookie 读写
    /// </summary>
    public static class CookieHelper
    {
        public static string GetCookie(string name)
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies[name];
            // A missing cookie gives "".
            return cookie == null ? "" : cookie.Value;
        }

        public static void AddCookie(string name, string value, DateTime expires)
        {
            HttpCookie cookie = new HttpCookie(name, value);
            cookie.Expires = expires;
            cookie.HttpOnly = true;
            cookie.Path = "/";
            HttpContext.Current.Response.Cookies.Add(cookie);
        }

        public static void RemoveCookie(string name)
        {
            AddCookie(name, "", DateTime.Now.AddDays(-1));
        }
    }
}
