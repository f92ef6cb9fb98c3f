/*
 * Generates a four-character code, keeps it in the session under "CheckCode", and returns it as an
 * uncached 80×30 PNG with six random grey lines drawn behind the dark blue text. The session value
 * is set before the image is drawn, and each request replaces the code held for that session.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using System.Web.SessionState;

namespace Share.Admin
{
    /// <summary>
    /// 验证码图片，验证码存入 Session["CheckCode"] 供登陆页核对
    /// </summary>
    public class CheckCode : IHttpHandler, IRequiresSessionState
    {
        /// <summary>
        /// Pool of 32 characters, 24 letters and 8 digits, with I, O, 0 and 1 absent.
        /// </summary>
        private const string Chars = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";

        public void ProcessRequest(HttpContext context)
        {
            Random random = new Random();
            string code = "";
            // Each pass appends one character picked by an index from 0 to 31, so the code always
            // has exactly four characters.
            for (int i = 0; i < 4; i++)
            {
                code += Chars[random.Next(Chars.Length)];
            }
            // Only the most recently issued code stays in the session, because each request to
            // this handler overwrites it.
            context.Session["CheckCode"] = code;

            using (Bitmap image = new Bitmap(80, 30))
            using (Graphics g = Graphics.FromImage(image))
            using (Font font = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Bold))
            using (MemoryStream ms = new MemoryStream())
            {
                g.Clear(Color.White);
                for (int i = 0; i < 6; i++)
                {
                    g.DrawLine(Pens.Silver, random.Next(80), random.Next(30), random.Next(80), random.Next(30));
                }
                g.DrawString(code, font, Brushes.DarkBlue, 4, 3);
                image.Save(ms, ImageFormat.Png);
                // Expires of -1 marks the response as already expired, so the browser requests a
                // fresh image each time.
                context.Response.Expires = -1;
                context.Response.ContentType = "image/png";
                context.Response.BinaryWrite(ms.ToArray());
            }
        }

        public bool IsReusable
        {
            get { return false; }
        }
    }
}
