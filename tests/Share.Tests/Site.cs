/*
 * Starts a private copy of the site for the tests and gives them an HTTP client that keeps cookies
 * and signs in the way a person would. SiteFixture copies the site tree to a temporary folder,
 * deletes its database files, launches start.sh on a free loopback port and waits until the login
 * page answers; Dispose stops the process and removes the copy. Browser keeps cookies across calls
 * and never follows redirects. Login fetches the login page and the captcha image, then posts the
 * form, with Captcha turning the image into text by drawing candidate characters and comparing
 * pixels.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Share.Tests
{
    /// <summary>
    /// 用 start.sh 在空闲端口上启动站点的一份副本，库由 App_Data 的 SQL 新建
    /// </summary>
    public class SiteFixture : IDisposable
    {
        /// <summary>
        /// Found once per run by walking up from the test output folder to the first directory that
        /// holds start.sh.
        /// </summary>
        public static readonly string Root = FindRoot(AppDomain.CurrentDomain.BaseDirectory);
        /// <summary>
        /// A new random folder per fixture, so two fixtures do not collide; the log sits beside it
        /// as SiteDir plus .log.
        /// </summary>
        public readonly string SiteDir = Path.Combine(Path.GetTempPath(), "share-site-" + Guid.NewGuid().ToString("N"));
        public readonly string BaseUrl;
        private readonly Process process;

        public SiteFixture()
        {
            Process.Start("cp", "-r '" + Path.Combine(Root, "004_Share/src") + "' '" + SiteDir + "'").WaitForExit();
            // Deleting every .db file in the copy means each run starts without data left over
            // from an earlier one.
            foreach (string db in Directory.GetFiles(Path.Combine(SiteDir, "App_Data"), "*.db"))
                File.Delete(db);
            // Binding to port 0 lets the system pick a free port; the listener is closed again so
            // the site can take that port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            BaseUrl = "http://127.0.0.1:" + port;
            // exec replaces the bash shell with start.sh, so process.Id is the process that
            // Dispose later signals; both output and errors go to the log file.
            process = Process.Start(new ProcessStartInfo("bash", "-c \"exec '" + Root + "/start.sh' " + port + " '" + SiteDir + "' > '" + SiteDir + ".log' 2>&1\"") { UseShellExecute = false });
            Browser browser = new Browser(BaseUrl);
            // Polls up to 240 times, half a second apart (about two minutes), until the login page
            // returns 200; connection errors while the site is still starting are swallowed.
            for (int i = 0; i < 240; i++)
            {
                try
                {
                    if (browser.Get("/Admin/Login.aspx").StatusCode == HttpStatusCode.OK)
                        return;
                }
                catch (Exception) { }
                Thread.Sleep(500);
            }
            // The site never answered, so the log contents go into the failure message.
            throw new Exception("site did not start: " + File.ReadAllText(SiteDir + ".log"));
        }

        /// <summary>
        /// Path of a database inside the copy; for example, Db("Temp") gives App_Data/Temp.db under
        /// SiteDir.
        /// </summary>
        public string Db(string name)
        {
            return Path.Combine(SiteDir, "App_Data", name + ".db");
        }

        private static string FindRoot(string dir)
        {
            // TrimEnd drops the trailing slash that BaseDirectory carries; without it
            // GetDirectoryName would return the same folder and the walk would not move up.
            return File.Exists(Path.Combine(dir, "start.sh")) ? dir : FindRoot(Path.GetDirectoryName(dir.TrimEnd('/')));
        }

        public void Dispose()
        {
            // Sends SIGTERM and waits up to ten seconds for the site to exit, then removes the
            // copied folder and its log.
            Process.Start("kill", "-TERM " + process.Id).WaitForExit();
            process.WaitForExit(10000);
            Process.Start("rm", "-rf '" + SiteDir + "' '" + SiteDir + ".log'").WaitForExit();
        }
    }

    /// <summary>
    /// Ties the "site" name to one SiteFixture, shared by every test class carrying that collection
    /// attribute.
    /// </summary>
    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<SiteFixture> { }

    /// <summary>
    /// 带 Cookie 的客户端，像浏览器一样取页面、提交表单
    /// </summary>
    public class Browser
    {
        /// <summary>
        /// Public so tests can inspect or add cookies; the handler reads and writes this same
        /// container.
        /// </summary>
        public readonly CookieContainer Cookies = new CookieContainer();
        private readonly HttpClient client;
        private readonly string baseUrl;

        public Browser(string baseUrl)
        {
            this.baseUrl = baseUrl;
            // Redirects are left unfollowed so tests can assert 302 responses and their Location
            // header.
            client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = false });
        }

        /// <summary>
        /// 带上登陆页设置的 Cookie（CFun.Encrypt 的登陆名）
        /// </summary>
        public static Browser SignedIn(SiteFixture site, string loginId = "admin")
        {
            Browser browser = new Browser(site.BaseUrl);
            // No request is made here; the cookie only enters the container and goes out with the
            // next call, whether or not the account exists.
            browser.Cookies.Add(new Uri(site.BaseUrl), new Cookie("LoginID", Common.CFun.Encrypt(loginId, "LoginID")));
            return browser;
        }

        public HttpResponseMessage Get(string path)
        {
            return client.GetAsync(baseUrl + path).Result;
        }

        /// <summary>
        /// fields holds names and values in turn, so it needs an even length; the pairs are sent
        /// URL-encoded.
        /// </summary>
        public HttpResponseMessage Post(string path, params string[] fields)
        {
            List<KeyValuePair<string, string>> form = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < fields.Length; i += 2)
                form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
            return client.PostAsync(baseUrl + path, new FormUrlEncodedContent(form)).Result;
        }

        public string Text(string path)
        {
            return Get(path).Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// Posts even when no fields are given (as an empty form) and parses the reply as JSON.
        /// </summary>
        public JToken Json(string path, params string[] fields)
        {
            return JToken.Parse(Post(path, fields).Content.ReadAsStringAsync().Result);
        }

        /// <summary>
        /// 取页面后带上它的隐藏字段提交（Web Forms 回发）
        /// </summary>
        public HttpResponseMessage PostBack(string path, params string[] fields)
        {
            List<string> all = new List<string>(fields);
            // Matches only hidden inputs written with type, name, id and value in that order,
            // whose name starts with two underscores; values are HTML-decoded and appended after
            // the caller's fields.
            foreach (Match m in Regex.Matches(Text(path), "<input type=\"hidden\" name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
                all.AddRange(new[] { m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value) });
            return Post(path, all.ToArray());
        }

        /// <summary>
        /// 按登陆页的步骤登陆：读验证码图片，填表提交
        /// </summary>
        public HttpResponseMessage Login(string loginId, string pwd, string code = null)
        {
            // Loads the login page first, so the captcha request carries any cookies that page
            // set.
            Get("/Admin/Login.aspx");
            string shown = Captcha.Read(Get("/Admin/CheckCode.ashx").Content.ReadAsByteArrayAsync().Result);
            // PostBack loads the login page once more to collect its hidden fields.
            return PostBack("/Admin/Login.aspx", "loginName", loginId, "password", pwd, "checkCode", code ?? shown, "btnLogin", "登陆");
        }
    }

    /// <summary>
    /// 读验证码：用同样的字体逐字画出候选字，取与图片最接近的
    /// </summary>
    public static class Captcha
    {
        private const string Chars = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";

        /// <summary>
        /// Reads four characters left to right. At each position, each of the 32 candidates is
        /// drawn after the characters already chosen, for example "K" plus each candidate on the
        /// second pass. The candidate that differs from the image in the fewest text pixels wins,
        /// and ties keep the earlier character in Chars.
        /// </summary>
        public static string Read(byte[] png)
        {
            using (Bitmap image = new Bitmap(new MemoryStream(png)))
            {
                string code = "";
                for (int k = 0; k < 4; k++)
                {
                    char best = ' ';
                    int bestScore = int.MaxValue;
                    foreach (char c in Chars)
                    {
                        using (Bitmap candidate = Draw(code + c))
                        {
                            // right ends as the rightmost text column in the candidate drawing;
                            // only columns up to it are compared, so characters not yet read add
                            // nothing to the score.
                            int score = 0, right = 0;
                            // Candidate pixels are read at the image's coordinates, so the image
                            // is taken to be no larger than the 80 by 30 drawing.
                            for (int x = 0; x < image.Width; x++)
                                for (int y = 0; y < image.Height; y++)
                                    if (IsText(candidate.GetPixel(x, y)))
                                        right = x;
                            for (int x = 0; x <= right; x++)
                                for (int y = 0; y < image.Height; y++)
                                    if (IsText(candidate.GetPixel(x, y)) != IsText(image.GetPixel(x, y)))
                                        score++;
                            if (score < bestScore) { bestScore = score; best = c; }
                        }
                    }
                    code += best;
                }
                return code;
            }
        }

        private static Bitmap Draw(string text)
        {
            // Every candidate uses the same size, font and offset, so a given prefix always lands
            // in the same columns.
            Bitmap bmp = new Bitmap(80, 30);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Bold))
            {
                g.Clear(Color.White);
                g.DrawString(text, font, Brushes.DarkBlue, 4, 3);
            }
            return bmp;
        }

        private static bool IsText(Color c)
        {
            // Text pixels are those whose blue exceeds red by more than 60: dark blue text passes
            // and the white background does not.
            return c.B > c.R + 60;
        }
    }
}
