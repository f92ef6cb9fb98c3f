/*
 * End-to-end tests of the account and article handlers, driven through a signed-in admin browser.
 * They cover list paging and sorting, the add, edit and delete rules, the article lifecycle with
 * comment counts, keyword extraction and the import from the Temp database. Comment rows and Temp
 * articles are written straight into the SQLite files with the sqlite3 tool and then read back
 * through the handlers. Tests in the "site" collection share one site fixture, so data left by one
 * test is visible to the others.
 */
using System.Diagnostics;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Share.Tests
{
    /// <summary>
    /// 账号和文章的后台：列表、增删改、评论、关键字、导入
    /// </summary>
    [Collection("site")]
    public class ContentTests
    {
        private const string Account = "/Admin/Account/AccountInterface.ashx";
        private const string Article = "/Admin/Article/Handler.ashx";
        private readonly SiteFixture site;
        private readonly Browser admin;

        public ContentTests(SiteFixture site)
        {
            this.site = site;
            // xUnit builds a new instance for each test, so each test signs in with its own
            // browser.
            admin = Browser.SignedIn(site);
        }

        private JToken AddAccount(string id, string pwd)
        {
            // Field names mirror the Account properties that the handler binds from the form.
            return admin.Json(Account + "?src=save", "hdAction", "add", "LoginID", id, "LoginPwd", pwd, "NickName", id, "TypeID", "Administrator", "isLock", "false");
        }

        private static void Sql(string db, string sql)
        {
            // Runs sqlite3 on the database file and waits for it to exit. The path is wrapped in
            // single quotes and the SQL in double quotes, so the SQL must not contain a double
            // quote.
            Process.Start("sqlite3", "'" + db + "' \"" + sql + "\"").WaitForExit();
        }

        [Fact]
        public void AccountListPagesAndSorts()
        {
            // These IDs sort after the seeded accounts, so they head a descending LoginID list.
            foreach (string id in new[] { "zz1", "zz2", "zz3" })
                AddAccount(id, "pw");
            JToken page1 = admin.Json(Account + "?src=list", "page", "1", "rows", "2", "sort", "LoginID", "order", "desc");
            JToken page2 = admin.Json(Account + "?src=list", "page", "2", "rows", "2", "sort", "LoginID", "order", "desc");
            // At least the three new accounts plus the seeded admin; other tests may add more.
            Assert.True((int)page1["total"] >= 4);
            Assert.Equal(new[] { "zz3", "zz2" }, page1["rows"].Select(r => (string)r["LoginID"]));
            // With two rows per page, page 2 begins with the third account in descending order.
            Assert.Equal("zz1", (string)page2["rows"][0]["LoginID"]);
        }

        [Fact]
        public void AccountAddRefusesEmptyPasswordAndExistingLoginId()
        {
            Assert.Equal("密码不能为空！", (string)AddAccount("nopwd", "")["msg"]);
            // "admin" already exists in the seeded data, so the duplicate-key message is expected.
            Assert.Equal("主键重复！", (string)AddAccount("admin", "x")["msg"]);
            Assert.Equal("保存成功！", (string)AddAccount("newone", "x")["msg"]);
        }

        [Fact]
        public void AccountEditKeepsABlankPasswordAndChangesAGivenOne()
        {
            AddAccount("editme", "old");
            JToken model = admin.Json(Account + "?src=edit&id=editme");
            // The edit view sends the password back blank, not the stored value.
            Assert.Equal("", (string)model["LoginPwd"]);
            // A blank LoginPwd on edit must keep the old password, which the next login checks.
            admin.Json(Account + "?src=save", "hdAction", "edit", "LoginID", "editme", "LoginPwd", "", "NickName", "改名");
            Assert.Equal("改名", (string)admin.Json(Account + "?src=edit&id=editme")["NickName"]);
            // A successful login answers with a 302 redirect, while a failed one returns the page
            // with 200.
            Assert.Equal(HttpStatusCode.Found, new Browser(site.BaseUrl).Login("editme", "old").StatusCode);
            admin.Json(Account + "?src=save", "hdAction", "edit", "LoginID", "editme", "LoginPwd", "new");
            Assert.Equal(HttpStatusCode.Found, new Browser(site.BaseUrl).Login("editme", "new").StatusCode);
            Assert.Equal(HttpStatusCode.OK, new Browser(site.BaseUrl).Login("editme", "old").StatusCode);
            // Saving an edit for a LoginID that does not exist gives the empty-object message.
            Assert.Equal("对象为空！", (string)admin.Json(Account + "?src=save", "hdAction", "edit", "LoginID", "ghost")["msg"]);
        }

        [Fact]
        public void AccountDeleteTakesTwoAtOnce()
        {
            AddAccount("del1", "x");
            AddAccount("del2", "x");
            // ids is comma-separated, and the message ends with the number of rows deleted.
            Assert.Equal("删除成功2！", (string)admin.Json(Account + "?src=delete", "ids", "del1,del2")["msg"]);
            Assert.Equal("对象为空！", (string)admin.Json(Account + "?src=edit&id=del1")["msg"]);
        }

        [Fact]
        public void ArticleAddListEditCommentsAndDelete()
        {
            JToken blank = admin.Json(Article + "?src=edit");
            string id = (string)blank["ID"];
            // A blank edit returns a fresh ID with the ART prefix and marks the record as new.
            Assert.StartsWith("ART", id);
            Assert.Equal("add", (string)blank["hdAction"]);
            // Contents is posted in JavaScript escape() form.
            JToken saved = admin.Json(Article + "?src=save", "hdAction", "add", "ID", id, "Kind", "新闻", "Title", "新品发布", "Contents", "%3Cp%3E%u65B0%u54C1%3C/p%3E");
            Assert.Equal("保存成功！", (string)saved["msg"]);
            // Two comments for the article are inserted directly so that the list's PlCount can be
            // checked.
            Sql(site.Db("Share"), "insert into Comment(CID,Name,Contents,AddTime) values('" + id + "','a','c1','2026-01-01'),('" + id + "','b','c2','2026-01-02')");

            JToken list = admin.Json(Article + "?src=list", "Kind", "新闻", "page", "1", "rows", "10");
            JToken row = list["rows"].Single(r => (string)r["ID"] == id);
            Assert.Equal(2, (int)row["PlCount"]);
            Assert.Equal("管理员", (string)row["Author"]);
            // Filtering by a different Kind must leave the article out.
            Assert.DoesNotContain(admin.Json(Article + "?src=list", "Kind", "活动", "page", "1", "rows", "10")["rows"], r => (string)r["ID"] == id);

            JToken model = admin.Json(Article + "?src=edit&id=" + id);
            Assert.Equal("新品", (string)model["Introduction"]);
            admin.Json(Article + "?src=save", "hdAction", "edit", "ID", id, "Title", "新品发布会", "Contents", "%u5185%u5BB9");
            Assert.Equal("新品发布会", (string)admin.Json(Article + "?src=edit&id=" + id)["Title"]);

            JToken comments = admin.Json(Article + "?src=commentlist&id=" + id);
            Assert.Equal(2, (int)comments["total"]);
            // Deleting one comment by its ID leaves one.
            admin.Json(Article + "?src=delcomment", "ids", (string)comments["rows"][0]["ID"]);
            Assert.Equal(1, (int)admin.Json(Article + "?src=commentlist&id=" + id)["total"]);

            Assert.Equal("删除成功1！", (string)admin.Json(Article + "?src=delete", "ids", id)["msg"]);
            // After deletion, editing the old id returns a blank record marked add.
            Assert.Equal("add", (string)admin.Json(Article + "?src=edit&id=" + id)["hdAction"]);
        }

        [Fact]
        public void KeyWordsComeFromAChineseTitle()
        {
            string words = (string)admin.Json(Article + "?src=getKeyWord", "Title", "中华人民共和国成立七十周年庆祝活动")["msg"];
            Assert.Contains("中华人民共和国", words.Split(','));
            // Keyword extraction yields no more than four words.
            Assert.True(words.Split(',').Length <= 4);
        }

        [Fact]
        public void ImportCopiesTempArticlesIntoTheMainDatabase()
        {
            Sql(site.Db("Temp"), "insert into Article(ID,Title,Contents,Kind,IsLock) values('IMP1','导入一','x','导入','n'),('IMP2','导入二','y','导入','n')");
            // The import handler is fetched with a browser that is not signed in and answers "ok".
            Assert.Equal("ok", new Browser(site.BaseUrl).Text("/Admin/Article/ArticleInterface.ashx"));
            JToken list = admin.Json(Article + "?src=list", "Kind", "导入", "page", "1", "rows", "10", "sort", "ID", "order", "asc");
            // Ordering by ID ascending puts the title of IMP1 before that of IMP2.
            Assert.Equal(new[] { "导入一", "导入二" }, list["rows"].Select(r => (string)r["Title"]));
        }
    }
}
