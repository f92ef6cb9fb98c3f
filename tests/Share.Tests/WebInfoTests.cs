/*
 * Checks the admin system-information page against the machine the tests run on, and checks its
 * database compaction postback. It uses a browser that carries a forged admin cookie.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Share.Tests
{
    [Collection("site")]
    public class WebInfoTests
    {
        private const string Page = "/Admin/Systems/WebInfo.aspx";
        private readonly Browser admin;

        public WebInfoTests(SiteFixture site)
        {
            admin = Browser.SignedIn(site);
        }

        /// <summary>
        /// Returns the text of the span with this id, or an empty string when no such span exists;
        /// the NotEqual checks rely on that.
        /// </summary>
        private static string Label(string html, string id)
        {
            return Regex.Match(html, "<span id=\"" + id + "\">([^<]*)</span>").Groups[1].Value;
        }

        [Fact]
        public void ServerInfoShowsThisMachine()
        {
            string html = admin.Text(Page);
            Assert.Equal(Environment.MachineName, Label(html, "servername"));
            Assert.Equal(Environment.ProcessorCount.ToString(), Label(html, "cpuc"));
            Assert.NotEqual("", Label(html, "cputype"));
            Assert.Matches(@"^\d+(\.\d\d)? MB$", Label(html, "aspnetn"));
            Assert.Matches(@"^\d+\.\d\d$", Label(html, "serverstart"));
            Assert.Matches(@"^\d+ %$", Label(html, "LbdwMemoryLoad"));
            // Converts MemTotal from kB to MB, rounded to two places; 8000000 kB gives 7812.5,
            // shown as "7812.5 MB".
            long kb = long.Parse(Regex.Match(File.ReadAllText("/proc/meminfo"), @"MemTotal:\s+(\d+) kB").Groups[1].Value);
            Assert.Equal(Math.Round(kb / 1024.0, 2) + " MB", Label(html, "LbdwTotalPhys"));
            Assert.NotEqual("0 B", Label(html, "LbdwAvailPhys"));
            foreach (string id in new[] { "serverms", "servernet", "serverport", "servertime", "aspnetcpu", "prstart", "servernpath", "servers", "servera" })
                Assert.NotEqual("", Label(html, id));
        }

        [Fact]
        public void BothDatabasesCompactAndTheLabelsStay()
        {
            // An empty dbName and Temp are each compacted through the page's button; the machine
            // name still showing confirms the rest of the page rendered after the postback.
            foreach (string db in new[] { "", "Temp" })
            {
                string html = admin.PostBack(Page, "dbName", db, "btnys", "压缩").Content.ReadAsStringAsync().Result;
                Assert.Equal("压缩成功！", Label(html, "lblShow"));
                Assert.Equal(Environment.MachineName, Label(html, "servername"));
            }
        }
    }
}
