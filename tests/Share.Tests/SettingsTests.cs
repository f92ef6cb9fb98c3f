/*
 * End-to-end tests of the rule, category, site-property, link and menu handlers, driven through a
 * signed-in admin browser. Some tests also load the admin home page to check that saved data is
 * rendered there. The "site" collection shares one site fixture, so the settings test restores
 * WebName in a finally block, and other tests leave their rows in place.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Share.Tests
{
    /// <summary>
    /// 佣金规则、类别、网站设置、链接、后台菜单
    /// </summary>
    [Collection("site")]
    public class SettingsTests
    {
        private const string Rule = "/Admin/SysRule/Handler.ashx";
        private const string Tree = "/Admin/Tree/Handler.ashx";
        private const string Link = "/Admin/TagLink/Handler.ashx";
        private const string Menu = "/Admin/Systems/Handler.ashx";
        private readonly Browser admin;

        public SettingsTests(SiteFixture site)
        {
            admin = Browser.SignedIn(site);
        }

        private string[] Rules(string kind)
        {
            // Joins each row as Svalue/Mark so that order and content are compared in a single
            // array.
            return admin.Json(Rule + "?src=list&Kind=" + kind)["rows"].Select(r => r["Svalue"] + "/" + r["Mark"]).ToArray();
        }

        [Fact]
        public void RulesOfAKindAreReplacedOnSaveAndListedBySvalue()
        {
            // RuleB is saved first so the later RuleA saves can be shown to leave it untouched.
            admin.Json(Rule + "?src=save", "Kind", "RuleB", "dataGridData", "[{\"Svalue\":\"1\",\"Rvalue\":\"\",\"Mark\":\"b\"}]");
            JToken saved = admin.Json(Rule + "?src=save", "Kind", "RuleA", "dataGridData",
                "[{\"Svalue\":\"300\",\"Rvalue\":\"\",\"Mark\":\"c\"},{\"Svalue\":\"100\",\"Rvalue\":\"200\",\"Mark\":\"a\"},{\"Svalue\":\"200.5\",\"Rvalue\":\"300\",\"Mark\":\"b\"}]");
            Assert.Equal("保存成功！", (string)saved["msg"]);
            // Rows come back ordered by Svalue, not in the order they were posted.
            Assert.Equal(new[] { "100/a", "200.5/b", "300/c" }, Rules("RuleA"));
            admin.Json(Rule + "?src=save", "Kind", "RuleA", "dataGridData", "[{\"Svalue\":\"20\",\"Rvalue\":\"\",\"Mark\":\"y\"},{\"Svalue\":\"10\",\"Rvalue\":\"20\",\"Mark\":\"x\"}]");
            // Saving a kind replaces all of its rules, so the earlier three are gone.
            Assert.Equal(new[] { "10/x", "20/y" }, Rules("RuleA"));
            string id = (string)admin.Json(Rule + "?src=list&Kind=RuleA")["rows"][0]["ID"];
            // Deleting the first listed row, 10/x, leaves 20/y.
            Assert.Equal("删除成功1！", (string)admin.Json(Rule + "?src=delete", "ids", id)["msg"]);
            Assert.Equal(new[] { "20/y" }, Rules("RuleA"));
            admin.Json(Rule + "?src=save", "Kind", "RuleB", "dataGridData", "");
            admin.Json(Rule + "?src=save", "Kind", "RuleB", "dataGridData", "[{\"Svalue\":\"5\"}]");
            // Neither empty grid data nor a row with only Svalue changes RuleB, which still reads
            // 1/b.
            Assert.Equal(new[] { "1/b" }, Rules("RuleB"));
        }

        [Fact]
        public void CategoriesNestEditAndDelete()
        {
            // A root C1 and two children, C2 and C3, under it.
            foreach (string[] t in new[] { new[] { "C1", "根", "" }, new[] { "C2", "子一", "C1" }, new[] { "C3", "子二", "C1" } })
                admin.Json(Tree + "?src=save", "hdAction", "add", "Kind", "Cat", "TypeID", t[0], "TypeName", t[1], "ParentID", t[2], "Sort", "1");
            Assert.Equal("主键重复！", (string)admin.Json(Tree + "?src=save", "hdAction", "add", "Kind", "Cat", "TypeID", "C1", "TypeName", "x", "ParentID", "")["msg"]);
            // list returns a bare array with children nested under their parent, while list2 gives
            // nodes with id keys.
            JArray tree = (JArray)admin.Json(Tree + "?src=list&Kind=Cat");
            Assert.Equal("根", (string)tree.Single()["TypeName"]);
            Assert.Equal(new[] { "子一", "子二" }, tree[0]["children"].Select(c => (string)c["TypeName"]).OrderBy(n => n));
            Assert.Equal("C2", (string)admin.Json(Tree + "?src=list2&Kind=Cat")[0]["children"][0]["id"]);
            admin.Json(Tree + "?src=save", "hdAction", "edit", "TypeID", "C3", "TypeName", "改名", "ParentID", "C1");
            Assert.Equal("改名", (string)admin.Json(Tree + "?src=edit&id=C3")["TypeName"]);
            Assert.Equal("删除成功！", (string)admin.Json(Tree + "?src=delete", "ids", "C2")["msg"]);
            // Deleting a single category gives a message without a count, and empty ids give the
            // parameter-error message.
            Assert.Equal("参数错误！", (string)admin.Json(Tree + "?src=delete", "ids", "")["msg"]);
            // Only the renamed C3 remains under C1.
            Assert.Equal(new[] { "改名" }, admin.Json(Tree + "?src=list&Kind=Cat")[0]["children"].Select(c => (string)c["TypeName"]));
        }

        [Fact]
        public void SettingsSaveAndTheHomeShowsTheNewWebName()
        {
            JToken rows = admin.Json(Tree + "?src=plist")["rows"];
            // group carries the property's Kind, which is sys for WebName.
            Assert.Equal("sys", (string)rows.First(r => (string)r["PName"] == "WebName")["group"]);
            try
            {
                JToken saved = admin.Json(Tree + "?src=savepro", "properties",
                    "[{\"name\":\"网站名称\",\"value\":\"新公司\",\"PName\":\"WebName\",\"Kind\":\"sys\"},{\"name\":\"网站关键字\",\"value\":\"新词\",\"PName\":\"WebKeyword\",\"Kind\":\"sys\"}]");
                Assert.Equal("保存成功！", (string)saved["msg"]);
                rows = admin.Json(Tree + "?src=plist")["rows"];
                Assert.Equal("新词", (string)rows.First(r => (string)r["PName"] == "WebKeyword")["value"]);
                // The admin home shows the saved WebName inside the webName element.
                Assert.Contains("<b id=\"webName\">新公司</b>", admin.Text("/Admin/index.aspx"));
            }
            finally
            {
                // Puts WebName back so that other tests on the shared site see the original name.
                admin.Json(Tree + "?src=savepro", "properties", "[{\"value\":\"企业网站\",\"PName\":\"WebName\",\"Kind\":\"sys\"}]");
            }
        }

        [Fact]
        public void LinksPageSortAddUnderAParentEditAndDelete()
        {
            // A blank edit supplies a fresh ID for the parent link.
            string parent = (string)admin.Json(Link + "?src=edit")["ID"];
            admin.Json(Link + "?src=save", "hdAction", "add", "ID", parent, "Kind", "Foot", "Title", "B组", "ParentID", "", "SortID", "2", "IsLock", "n");
            for (int i = 1; i <= 3; i++)
                admin.Json(Link + "?src=save", "hdAction", "add", "ID", "L" + i, "Kind", "Foot", "Title", "A" + i, "Url", "http://a" + i, "ParentID", parent, "SortID", i.ToString(), "IsLock", "n");
            Assert.Equal("主键重复！", (string)admin.Json(Link + "?src=save", "hdAction", "add", "ID", "L1", "Kind", "Foot")["msg"]);
            JToken page = admin.Json(Link + "?src=list", "Kind", "Foot", "page", "1", "rows", "2", "sort", "Title", "order", "desc");
            // Four Foot links exist: the parent and its three children. Sorted by Title
            // descending, the parent's title comes first.
            Assert.Equal(4, (int)page["total"]);
            Assert.Equal(new[] { "B组", "A3" }, page["rows"].Select(r => (string)r["Title"]));
            // The parent tree lists the three children under the parent.
            Assert.Equal(new[] { "L1", "L2", "L3" }, admin.Json(Link + "?src=parenttree&Kind=Foot")[0]["children"].Select(c => (string)c["id"]));
            admin.Json(Link + "?src=save", "hdAction", "edit", "ID", "L2", "Title", "改", "Url", "http://b");
            Assert.Equal("http://b", (string)admin.Json(Link + "?src=edit&id=L2")["Url"]);
            // Deleting two of the four links leaves two.
            Assert.Equal("删除成功2！", (string)admin.Json(Link + "?src=delete", "ids", "L1,L3")["msg"]);
            Assert.Equal(2, (int)admin.Json(Link + "?src=list", "Kind", "Foot")["total"]);
        }

        [Fact]
        public void MenuEntryAddedUnderAGroupShowsInTheHomeMenu()
        {
            JToken blank = admin.Json(Menu + "?src=edit");
            string id = (string)blank["ID"];
            // ParentID M3 places the entry in the seeded M3 group.
            admin.Json(Menu + "?src=save", "hdAction", "add", "ID", id, "Kind", "SysFun", "Title", "新页面", "Url", "/Admin/New.aspx", "ParentID", "M3", "SortID", "9", "Target", "", "IsLock", "n");
            Assert.Contains("新页面", admin.Json(Menu + "?src=list&Kind=SysFun").Single(n => (string)n["ID"] == "M3")["children"].Select(c => (string)c["Title"]));
            // The expected markup shows the entry as the last navleft link of its group.
            Assert.Contains("<li><a href='javascript:void(0);' src='/Admin/New.aspx' class='navleft'>新页面</a></li></ul></div>", admin.Text("/Admin/index.aspx"));
            Assert.Equal("删除成功1！", (string)admin.Json(Menu + "?src=delete", "ids", id)["msg"]);
            // Once deleted, the entry no longer appears on the home page.
            Assert.DoesNotContain("新页面", admin.Text("/Admin/index.aspx"));
        }
    }
}
