/*
 * Calls the business layer and Common directly, without the web site, on a private SQLite database
 * in a fresh temp folder. The static constructor points DataDirectory at that folder and runs the
 * site's Share.sql once through the main connection, so every test starts from the seeded data.
 * Dispose empties Comment and Article after each test, while other tables keep their changes
 * unless a test undoes them. The tests cover comment paging, article counting, link lookup, the
 * pager's edge cases, form binding, encryption, serial uniqueness, unescaping, summaries and tree
 * JSON.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using Bll;
using Common;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Share.Tests
{
    /// <summary>
    /// 公开网站用的库调用和 Common 的规则，在测试自己的库上（由站点的 SQL 新建）
    /// </summary>
    public class LibraryTests : IDisposable
    {
        /// <summary>
        /// A new folder per run, so repeated runs never share a database file.
        /// </summary>
        private static readonly string Dir = Path.Combine(Path.GetTempPath(), "share-lib-" + Guid.NewGuid().ToString("N"));

        static LibraryTests()
        {
            Directory.CreateDirectory(Dir);
            // Set before the first database call, because GetConnection reads DataDirectory every
            // time it opens a connection.
            AppDomain.CurrentDomain.SetData("DataDirectory", Dir);
            // An empty dbName selects Main, and the whole script runs as one multi-statement
            // command.
            SqliteHelper.ExecuteNonQuery(File.ReadAllText(Path.Combine(SiteFixture.Root, "004_Share/src/App_Data/Share.sql")), "");
        }

        public void Dispose()
        {
            // xUnit calls Dispose after every test, so Comment and Article start empty for the
            // next one.
            SqliteHelper.ExecuteNonQuery("delete from Comment; delete from Article", "");
        }

        [Fact]
        public void CommentsAddReadPageAndCount()
        {
            // Each Add reports one affected row.
            for (int i = 1; i <= 3; i++)
                Assert.Equal(1, CommentBll.Add(new Model.Comment { CID = "A1", Name = "n" + i, Contents = "c" + i, AddTime = "2026-01-0" + i, Title = "t", UrlReferrer = "http://r" }));
            CommentBll.Add(new Model.Comment { CID = "A2", Name = "other" });
            int total = 0;
            // Page 2 of size 2 over the three A1 comments, newest first, holds only the oldest
            // one, n1. total counts all three, and CID=? keeps out the A2 comment.
            DataTable page = CommentBll.GetPageData(ref total, 2, 2, "", "CID=?", "AddTime desc", "", "A1");
            Assert.Equal(3, total);
            Assert.Equal("n1", page.Rows.Cast<DataRow>().Single()["Name"]);
            Model.Comment model = CommentBll.GetModel(page.Rows[0]["ID"].ToString());
            Assert.Equal("http://r", model.UrlReferrer);
            // The count comes back as a string: "0" when there are no comments.
            Assert.Equal("3", CommentBll.GetCommentCount("A1"));
            Assert.Equal("0", CommentBll.GetCommentCount("none"));
            // An unknown id gives null.
            Assert.Null(CommentBll.GetModel("999"));
        }

        [Fact]
        public void TotalCountsOnlyShownNonSysArticles()
        {
            ArticleBll.Add(new Model.Article { ID = "A1", Kind = "新闻", IsLock = "n", Sort = 1 });
            ArticleBll.Add(new Model.Article { ID = "A2", Kind = "新闻", IsLock = "y" });
            ArticleBll.Add(new Model.Article { ID = "A3", Kind = "Sys", IsLock = "n" });
            // A duplicate ID gives 0 instead of throwing.
            Assert.Equal(0, ArticleBll.Add(new Model.Article { ID = "A1" }));
            // Only A1 counts, because A2 is locked and A3 has Kind Sys.
            Assert.Equal(1, ArticleBll.GetTotalPage());
            // Sort reads back as a long.
            Assert.Equal(1L, ArticleBll.GetModel("A1").Sort);
        }

        [Fact]
        public void LinkFoundByItsTitleOnlyWhenUnique()
        {
            Assert.Equal("/Admin/Account/List.aspx", TagLinkBll.GetModelByTagName("账号管理").Url);
            Assert.Equal("", TagLinkBll.GetModelByTagName("内容管理").ParentID);
            TagLinkBll.Add(new Model.TagLink { ID = "X1", Title = "账号管理", ParentID = "" });
            // Once two links share a title the lookup gives null. The extra link is deleted
            // afterwards because Dispose does not clear TagLink.
            Assert.Null(TagLinkBll.GetModelByTagName("账号管理"));
            TagLinkBll.Delete("X1");
        }

        [Fact]
        public void PagerTakesBlankWhereAndOrderAndZeroPageSize()
        {
            int total = 0;
            // A whitespace where and order are dropped, and pageSize 0 returns all 15 seeded
            // TagLink rows, with total set to match.
            Assert.Equal(15, SqliteHelper.ExecutePager(ref total, 1, 0, "TagLink", "ID", " ", " ", "").Rows.Count);
            Assert.Equal(15, total);
            // "0 N" adds a constant column N. Page 2 of size 4 over the SysFun links, ordered by
            // ID as text, which puts M104 before M2.
            DataTable dt = SqliteHelper.ExecutePager(ref total, 2, 4, "TagLink", "ID,0 N", "Kind=?", "ID", "", "SysFun");
            Assert.Equal(new[] { "M104", "M2", "M201", "M202" }, dt.Rows.Cast<DataRow>().Select(r => (string)r["ID"]));
            // Assigning to the constant column of the filled table must not throw.
            dt.Rows[0]["N"] = 5;
            Assert.True(SqliteHelper.VACUUMDB(""));
            // An unknown database name fails to open and gives false.
            Assert.False(SqliteHelper.VACUUMDB("NoSuchDb"));
        }

        [Fact]
        public void AccountLockAndFormValuesConvertToPropertyTypes()
        {
            Model.Account account = new Model.Account();
            // "true" binds isLock and the unknown key is ignored.
            CFun.SetModelValue(account, new NameValueCollection { { "LoginID", "locked" }, { "isLock", "true" }, { "Unknown", "x" } });
            account.LoginPwd = "p";
            // The password is set after binding because the form carried none.
            AccountBll.Add(account);
            Assert.True(AccountBll.GetModel("locked").isLock);
            Assert.False(AccountBll.GetModel("admin").isLock);
            Model.SysType type = new Model.SysType();
            CFun.SetModelValue(type, new NameValueCollection { { "Depth", "" }, { "Sort", "3" } });
            // A blank Depth becomes 0 and Sort parses from "3".
            Assert.Equal(0, type.Depth);
            Assert.Equal(3, type.Sort);
            Model.SysRule rule = new Model.SysRule();
            CFun.SetModelValue(rule, new NameValueCollection { { "Svalue", "abc" }, { "Rate", "0.5" } });
            // A non-numeric value becomes 0, and "0.5" parses with the invariant culture.
            Assert.Equal(0, rule.Svalue);
            Assert.Equal(0.5, rule.Rate);
        }

        [Fact]
        public void EncryptIsKeyedRepeatableReversibleAndCookieSafe()
        {
            string a = CFun.Encrypt("管理员 admin;=", "LoginID");
            // The same text and key give the same ciphertext, while a different key gives a
            // different one.
            Assert.Equal(a, CFun.Encrypt("管理员 admin;=", "LoginID"));
            Assert.NotEqual(a, CFun.Encrypt("管理员 admin;=", "Share"));
            Assert.Matches("^[0-9A-F]+$", a);
            Assert.Equal("管理员 admin;=", CFun.Decrypt(a, "LoginID"));
            // Decrypting with the wrong key must throw.
            Assert.ThrowsAny<Exception>(() => CFun.Decrypt(a, "Share"));
        }

        [Fact]
        public void SerialsNeverRepeat()
        {
            // 5000 calls in a row put many of them in the same millisecond, so uniqueness depends
            // on the last+1 step. Each serial is ART followed by 17 digits.
            List<string> serials = Enumerable.Range(0, 5000).Select(i => CFun.GetMaxLsh("ART")).ToList();
            Assert.Equal(serials.Count, serials.Distinct().Count());
            Assert.All(serials, s => Assert.Matches(@"^ART\d{17}$", s));
        }

        [Fact]
        public void EscapedContentsComeBackAndSummaryIsPlainText()
        {
            // Both %u and %XX sequences decode, including an escaped percent sign.
            Assert.Equal("<p>新品 & 100%</p>", CFun.UnEscape("%3Cp%3E%u65B0%u54C1%20%26%20100%25%3C/p%3E"));
            // The entity is decoded, tags are removed, and the newline between them collapses to
            // one space.
            Assert.Equal("新品 & 发布", CFun.GetContentSummary("<p>新品 &amp;</p>\n<b>发布</b>", 300, false));
            Assert.Equal("新品", CFun.GetContentSummary("<p>新品发布</p>", 2, false));
            // Dots are added only when the text is cut.
            Assert.Equal("新品...", CFun.GetContentSummary("<p>新品发布</p>", 2, true));
        }

        [Fact]
        public void TreeJsonNestsChildrenUnderTheirParents()
        {
            DataTable dt = SqliteHelper.ExecuteDataTable("select ID as id, Title as text, ParentID from TagLink where Kind=?", "", "SysFun");
            JArray array = new JArray();
            // The roots are the rows with an empty ParentID. The returned string must equal the
            // serialized array that was filled in place.
            string json = CFun.GetTreeJson(array, dt.Select("ParentID=''"), dt, "id", "ParentID");
            Assert.Equal(array.ToString(Newtonsoft.Json.Formatting.None), json);
            Assert.Equal(new[] { "M1", "M2", "M3" }, array.Select(n => (string)n["id"]).OrderBy(s => s));
            // M3 must hold exactly three child nodes.
            Assert.Equal(3, array.Single(n => (string)n["id"] == "M3")["children"].Count());
            // The first root's first child has no children key, since childless nodes get none.
            Assert.Null(array[0]["children"][0]["children"]);
        }
    }
}
