/*
 * Drives the running site's sign-in flow end to end through Browser. It covers real logins with
 * the captcha read from its image, cookies forged without a login, and plain requests with no
 * cookie at all. Each test checks status codes, redirect targets, the LoginID cookie and fragments
 * of the returned HTML or JSON. All of them run against the one site instance that the shared
 * fixture starts.
 */
using System.Net;
using Xunit;

namespace Share.Tests
{
    /// <summary>
    /// Joins the collection that shares one SiteFixture, so an account added here stays in the same
    /// site database for the other tests in the run.
    /// </summary>
    [Collection("site")]
    public class SignInTests
    {
        private readonly SiteFixture site;

        public SignInTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void SignInWithShownCaptchaLandsOnHomeWithSiteNameAndMenu()
        {
            Browser browser = new Browser(site.BaseUrl);
            // Login fetches the captcha, reads it and submits it; the client does not follow
            // redirects, so a successful sign-in shows up as a 302 whose Location is the admin
            // home.
            var response = browser.Login("admin", "admin123");
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            Assert.EndsWith("/Admin/index.aspx", response.Headers.Location.ToString());
            string home = browser.Text("/Admin/index.aspx");
            Assert.Contains("<b id=\"webName\">企业网站</b>", home);
            Assert.Contains("<div title='系统管理' class='navleftitem' >", home);
            Assert.Contains("src='/Admin/Account/List.aspx' class='navleft'>账号管理</a>", home);
        }
    
        [Fact]
        public void EachFailedSignInGetsItsOwnMessage()
        {
            Browser admin = Browser.SignedIn(site);
            // Adds a locked account through the account handler with the admin cookie, so the last
            // case below can reach the locked-account message; code 1 marks success.
            Assert.Equal("1", (string)admin.Json("/Admin/Account/AccountInterface.ashx?src=save", "hdAction", "add", "LoginID", "locked", "LoginPwd", "pw", "NickName", "L", "TypeID", "Administrator", "isLock", "true")["code"]);
            // An explicit code replaces the one read from the image, which forces the wrong-code
            // message.
            Assert.Contains("ShowMsg('抱歉，验证码有误！')", Body(new Browser(site.BaseUrl).Login("admin", "admin123", "0000")));
            // Posts straight to the login page with an empty code, without ever fetching the
            // captcha image.
            Assert.Contains("ShowMsg('抱歉，验证码有误！')", Body(new Browser(site.BaseUrl).PostBack("/Admin/Login.aspx", "loginName", "admin", "password", "admin123", "checkCode", "", "btnLogin", "登陆")));
            Assert.Contains("ShowMsg('抱歉，账号不存在！')", Body(new Browser(site.BaseUrl).Login("nobody", "admin123")));
            Assert.Contains("ShowMsg('抱歉，密码错误！')", Body(new Browser(site.BaseUrl).Login("admin", "wrong")));
            Browser locked = new Browser(site.BaseUrl);
            Assert.Contains("ShowMsg('抱歉，账号已锁定！')", Body(locked.Login("locked", "pw")));
            // A refused sign-in must not leave a LoginID cookie behind for the site.
            Assert.Null(locked.Cookies.GetCookies(new System.Uri(site.BaseUrl))["LoginID"]);
        }

        [Fact]
        public void WithoutSignInPagesGoToLoginAndHandlersAnswerNologin()
        {
            Browser browser = new Browser(site.BaseUrl);
            // Pages answer with a script that moves the top window to the login page rather than
            // an HTTP redirect, so the whole body is compared.
            Assert.Equal("<script>top.location.href='/Admin/Login.aspx'</script>", browser.Text("/Admin/index.aspx"));
            Assert.Equal("<script>top.location.href='/Admin/Login.aspx'</script>", browser.Text("/Admin/Account/List.aspx"));
            Assert.Equal("nologin", (string)browser.Json("/Admin/Article/Handler.ashx?src=list")["code"]);
            // A cookie forged for an account that does not exist is treated the same as no cookie.
            Assert.Equal("nologin", (string)Browser.SignedIn(site, "nobody").Json("/Admin/TagLink/Handler.ashx?src=list")["code"]);
        }

        [Fact]
        public void SignOutClearsTheCookie()
        {
            Browser browser = new Browser(site.BaseUrl);
            browser.Login("admin", "admin123");
            Assert.Contains("webName", browser.Text("/Admin/index.aspx"));
            // Logout is a handler call with an empty form; afterwards the container must hold no
            // LoginID, and the home page must fall back to the login script.
            Assert.Equal("1", (string)browser.Json("/Admin/Account/AccountInterface.ashx?src=logout")["code"]);
            Assert.Null(browser.Cookies.GetCookies(new System.Uri(site.BaseUrl))["LoginID"]);
            Assert.Contains("top.location.href='/Admin/Login.aspx'", browser.Text("/Admin/index.aspx"));
        }

        [Fact]
        public void UnknownUrlShowsThe404PageAndChatRenders()
        {
            Browser browser = new Browser(site.BaseUrl);
            // Unknown pages answer 302 to the 404 page, whose Location may carry a query string,
            // hence StartsWith; following it by hand must give a real 404.
            var missing = browser.Get("/no/such/page.aspx");
            Assert.Equal(HttpStatusCode.Found, missing.StatusCode);
            Assert.StartsWith("/_404.aspx", missing.Headers.Location.ToString());
            var notFound = browser.Get(missing.Headers.Location.ToString());
            Assert.Equal(HttpStatusCode.NotFound, notFound.StatusCode);
            Assert.Contains("您访问的页面不存在", notFound.Content.ReadAsStringAsync().Result);
            // The database file and the assemblies folder must not be served.
            Assert.Equal(HttpStatusCode.NotFound, browser.Get("/App_Data/Share.db").StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, browser.Get("/bin/Common.dll").StatusCode);
            string chat = browser.Text("/chat/Chat.html");
            Assert.Contains("<h3>在线咨询</h3>", chat);
            Assert.Contains("<form method=\"post\"", chat);
        }

        /// <summary>
        /// Blocks on the body read, as the Browser helpers do.
        /// </summary>
        private static string Body(System.Net.Http.HttpResponseMessage response)
        {
            return response.Content.ReadAsStringAsync().Result;
        }
    }
}
