/*
 * Tests the page listing auction buyers. Each seeded round gets a Compete row, an Auction row, its
 * own XML file and an entry in Directory.config. The page is checked for paging, single delete and
 * bulk delete, with the database and files inspected after each delete. A second test checks that
 * an admin without the needed permission is refused, and that signing in again ends an earlier
 * session.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace EvreTix.Tests
{
    [Collection("site")]
    public class ShowBuyerTests
    {
        private readonly SiteFixture site;

        public ShowBuyerTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Reads the hidden ids from the repeater rows in page order and joins them with commas,
        /// e.g. "601,602". Here these ids are the round numbers.
        /// </summary>
        private static string Rows(Page page)
        {
            return string.Join(",", Regex.Matches(page.Html, "name=\"repter\\$ctl\\d+\\$hfId\" value=\"(\\d+)\"").Cast<Match>().Select(m => m.Groups[1].Value));
        }

        /// <summary>
        /// Builds the path of a round's XML file, matching the CompeteXmlName stored with that
        /// round.
        /// </summary>
        private string Xml(int round)
        {
            return Path.Combine(site.Site, "Action/ActionXml/r" + round + ".xml");
        }

        [Fact]
        public void BuyersArePagedAndDeleted()
        {
            site.Insert("Users", new { UserID = 601, UserName = "买家甲" });
            site.Insert("Product", new { ID = 601, Proname = "竞拍手机" });
            string directory = "";
            // There are twelve rounds, 601 to 612, so a page size of 5 gives pages of 5, 5 and 2.
            // Only round 603 has ComState 2.
            for (int round = 601; round <= 612; round++)
            {
                site.Insert("Compete", new { ID = round, ShopId = 601, ComState = round == 603 ? 2 : 1, CompeteXmlName = "/Action/ActionXml/r" + round + ".xml" });
                // Every auction shares CompeteID 600, which the page selects by cid. Price is
                // round - 0.5, so round 601 shows 600.5.
                site.Insert("Auction", new { CompeteID = 600, GroupID = round, UserID = 601, ShopId = 601, Price = round - 0.5 });
                // CopyTree skips the .xml files in ActionXml, so each file here exists only
                // because the test writes it.
                File.WriteAllText(Xml(round), "<M_CompeteXml />");
                directory += "<AcitionList><ID>" + round + "</ID><AcitionFileName>/Action/ActionXml/r" + round + ".xml</AcitionFileName><ComState>1</ComState>"
                    + "<AutoAction>0</AutoAction><BegionTime /><EndTime /><isStarSec>0</isStarSec><NodeID>0</NodeID><FirstNodeID>0</FirstNodeID><isbest>0</isbest><sales>0</sales></AcitionList>";
            }
            string dirPath = Path.Combine(site.Site, "Action/ActionXml/Directory.config");
            File.WriteAllText(dirPath, "<AcitionList>" + directory + "</AcitionList>");
            Browser browser = site.SignIn();

            // txtPage sets the page size to 5 rows.
            Page first = browser.Get("/manage/Shop/BidManage/ShowBuyer.aspx?cid=600&txtPage=5");
            Assert.Equal("601,602,603,604,605", Rows(first));
            Assert.Contains("<td>买家甲</td>", first.Html);
            Assert.Contains("<td>竞拍手机</td>", first.Html);
            Assert.Contains("<td>600.5</td>", first.Html);
            // The next-page href is HTML-decoded before it is appended as the query part of the
            // URL.
            string next = WebUtility.HtmlDecode(Regex.Match(first.Html, "<a href=([^>]*)>下一页</a>").Groups[1].Value);
            Page second = browser.Get("/manage/Shop/BidManage/ShowBuyer.aspx" + next);
            Assert.Equal("606,607,608,609,610", Rows(second));

            // Takes the first delete postback target on page two, which belongs to round 606.
            string del = Regex.Match(second.Html, "__doPostBack\\(&#39;(repter\\$ctl\\d+\\$del)&#39;").Groups[1].Value;
            Page deleted = browser.Post(second, "__EVENTTARGET", del);
            // After 606 is deleted, page two shifts up by one and shows 611. The round's Compete
            // row, XML file and directory entry are all gone.
            Assert.Equal("607,608,609,610,611", Rows(deleted));
            Assert.Empty(site.Query("SELECT * FROM Compete WHERE ID = 606").Rows);
            Assert.False(File.Exists(Xml(606)));
            Assert.DoesNotContain("<ID>606</ID>", File.ReadAllText(dirPath));

            first = browser.Get("/manage/Shop/BidManage/ShowBuyer.aspx?cid=600&txtPage=5");
            // Posting CheckSelectAll as the event target checks every row's box on the page, which
            // is five boxes on the first page.
            Page all = browser.Post(first, "CheckSelectAll", "on", "__EVENTTARGET", "CheckSelectAll");
            Assert.Equal(5, Regex.Matches(all.Html, "type=\"checkbox\" name=\"repter[^\"]*\" checked=\"checked\"|checked=\"checked\" name=\"repter").Count);
            Page bulk = browser.Post(all, "BtnDelete", "删除选中");
            // Bulk deleting 601–605 leaves 603, whose ComState is 2, on the page. Its Auction row,
            // XML file and directory entry all remain, while those of the other four are removed.
            Assert.Equal("603,607,608,609,610", Rows(bulk));
            Assert.Equal("603,607,608,609,610,611,612", string.Join(",", site.Query("SELECT GroupID FROM Auction WHERE CompeteID = 600 ORDER BY ID").Rows.Cast<System.Data.DataRow>().Select(r => r[0])));
            Assert.True(File.Exists(Xml(603)));
            Assert.False(File.Exists(Xml(601)) || File.Exists(Xml(605)));
            string entries = File.ReadAllText(dirPath);
            Assert.Contains("<ID>603</ID>", entries);
            Assert.DoesNotContain("<ID>601</ID>", entries);
        }

        [Fact]
        public void AdminWithoutPermissionOrSignedInElsewhereIsStopped()
        {
            // This admin's Permissions hold only NewsManage, which is not enough for this page.
            site.Insert("Admin", new { AdminName = "editor", AdminPassword = "7f8cd6b3915323f69a72dfcea4e1a5b5", Permissions = "NewsManage" });
            Page denied = site.SignIn("editor").Get("/manage/Shop/BidManage/ShowBuyer.aspx?cid=600");
            Assert.Contains("没有权限进行此项操作", denied.Html);
            Assert.DoesNotContain("repter", denied.Html);

            // Signing in again with the same account makes the earlier browser's next request
            // redirect to the login page.
            Browser earlier = site.SignIn("editor");
            site.SignIn("editor");
            Assert.StartsWith("/manage/Login.aspx", earlier.Get("/manage/Shop/BidManage/ShowBuyer.aspx?cid=600").Location);
        }
    }
}
