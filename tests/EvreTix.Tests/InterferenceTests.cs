/*
 * Tests the interference settings page. A signed-in admin posts a rule, and the test reads the
 * saved values back from Config/Shop.config. It then reloads the page to check that each control
 * is filled from those values. Finally it switches the Start choice to check which extra input
 * blocks the page shows.
 */
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

namespace EvreTix.Tests
{
    [Collection("site")]
    public class InterferenceTests
    {
        private readonly SiteFixture site;

        public InterferenceTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void RulesAreSavedAndShownAgain()
        {
            site.Insert("Users", new { UserID = 501, UserName = "张三" });
            site.Insert("Users", new { UserID = 502, UserName = "李四" });
            Browser browser = site.SignIn();
            const string url = "/manage/Shop/Interference.aspx";
            Page page = browser.Get(url);
            Assert.DoesNotContain("id=\"t1\"", page.Html);
            // Browser.Post takes name and value pairs after the page. ListBox1 is sent twice so
            // that both users are selected.
            Page saved = browser.Post(page, "Start", "3", "txt_Mnum", "5", "Times", "7", "Interval", "10", "Price", "2",
                "ListBox1", "501", "ListBox1", "502", "Button1", "保存设置");
            Assert.Contains("操作成功", saved.Html);
            XmlDocument config = new XmlDocument();
            config.Load(Path.Combine(site.Site, "Config/Shop.config"));
            // Values are read by element name and joined for a single comparison. Start 3, users
            // 501,502, Times 7, Mnum 5, Interval 10 and Price 2 give "3|501,502|7|5|10|2".
            Assert.Equal("3|501,502|7|5|10|2", string.Join("|", new[] { "Start", "User", "Times", "Mnum", "Interval", "Price" }
                .Select(n => config.DocumentElement[n].InnerText)));

            page = browser.Get(url);
            // With Start 3 saved, the page shows the mnum block but neither pnum nor snum.
            Assert.Contains("value=\"3\" checked=\"checked\"", page.Html);
            Assert.Contains("id=\"mnum\"", page.Html);
            Assert.DoesNotContain("id=\"pnum\"", page.Html);
            Assert.DoesNotContain("id=\"snum\"", page.Html);
            Assert.Contains("<option selected=\"selected\" value=\"501\">张三</option>", page.Html);
            Assert.Contains("<option selected=\"selected\" value=\"502\">李四</option>", page.Html);
            Assert.Contains("<option selected=\"selected\" value=\"10\">", page.Html);
            Assert.Contains("value=\"5\"", page.Html);

            // Setting __EVENTTARGET to Start$3 makes the post act as the radio list's fourth item
            // posting back. The page then redraws for Start 4 without saving.
            page = browser.Post(page, "Start", "4", "__EVENTTARGET", "Start$3");
            Assert.Contains("id=\"snum\"", page.Html);
            Assert.DoesNotContain("id=\"mnum\"", page.Html);
            // Choosing Start 1 hides the t1 block again, as on the first load before anything was
            // saved.
            page = browser.Post(page, "Start", "1", "__EVENTTARGET", "Start$0");
            Assert.DoesNotContain("id=\"t1\"", page.Html);
        }
    }
}
