/*
 * Lenient conversions that map failures to 0 or to a type default. ConvertTo holds the shared
 * rules used by CFun.SetModelValue for form strings and by SqliteHelper.FillEntityFromReader for
 * column values.
 */
using System;
using System.Globalization;

namespace Common
{
    /// <summary>
    /// 类型转换
    /// </summary>
    public static class Encode
    {
        public static int ConvertInt32(object o)
        {
            try
            {
                // A format or overflow error is caught and returns 0, as does null.
                return Convert.ToInt32(o);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// 不是数字时返回 0
        /// </summary>
        public static double ConvertDouble(string s)
        {
            double d;
            // The invariant culture makes "0.5" parse the same on every server.
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
        }

        public static string GetCurDateTime()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 把库里或表单里的值转成属性的类型；bool 取 1/0 或 true/false
        /// </summary>
        internal static object ConvertTo(object value, Type type)
        {
            string s = value as string;
            // Only "1" or "true" in any case gives true; "0", "y" and everything else give false.
            if (type == typeof(bool) && s != null)
                return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
            if (type == typeof(double) && s != null)
                return ConvertDouble(s);
            // A blank string for a non-string type gives that type's default, so "" for an int
            // property gives 0 instead of throwing.
            if (type != typeof(string) && s != null && s.Trim() == "")
                return Activator.CreateInstance(type);
            // Non-string values, such as a long read for an int property, are converted here.
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
