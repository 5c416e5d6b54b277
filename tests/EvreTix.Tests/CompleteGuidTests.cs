/*
 * Tests the shop's completed-auction navigation page against a running copy of the site. One test
 * seeds nodes and checks the rendered tree of links. The other narrows the admin address rule in
 * Web.config and checks that the page refuses the request. Both use the SiteFixture shared through
 * the "site" collection, so rows and files they change stay visible to the other classes in that
 * collection.
 */
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace EvreTix.Tests
{
    [Collection("site")]
    public class CompleteGuidTests
    {
        private readonly SiteFixture site;

        public CompleteGuidTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void TreeNestsNodesAndAddsUnreachedShopNodes()
        {
            // Nodes 301 and 304 hang from the root (ParentID 0), and 302 and 303 hang from 301.
            // Node 305 points at parent 999, which no inserted row has.
            site.Insert("Node", new { NodeID = 301, ParentID = 0, NodeName = "数码", Tips = "数码类", NodeType = 1 });
            site.Insert("Node", new { NodeID = 302, ParentID = 301, NodeName = "手机", Tips = "", NodeType = 2 });
            site.Insert("Node", new { NodeID = 303, ParentID = 301, NodeName = "相机", Tips = "", NodeType = 1 });
            site.Insert("Node", new { NodeID = 304, ParentID = 0, NodeName = "家电", Tips = "", NodeType = 2 });
            site.Insert("Node", new { NodeID = 305, ParentID = 999, NodeName = "孤立店铺", Tips = "", NodeType = 2 });

            string html = site.SignIn().Get("/manage/Shop/CompleteGuid.aspx").Html;
            // Each match captures three things: the tree node's id path, the NodeID in the gotourl
            // link and the link text. An id path such as 0_0_1 reads as the root, then its first
            // child, then that child's second child.
            MatchCollection links = Regex.Matches(html, "<a id=\"tvNav_([0-9_]+)_txt\"[^>]*href=\"javascript:gotourl\\(&#39;BidManage/BidComplete_Manage.aspx\\?NodeID=(\\d+)&#39;\\);\"[^>]*>([^<]*)</a>");
            string tree = "";
            foreach (Match m in links)
            {
                tree += m.Groups[1].Value + ":" + m.Groups[2].Value + ":" + m.Groups[3].Value + " ";
            }
            // The expected string shows children kept in NodeID order under their parent. The
            // orphan 305 is attached as the root's third child, after the reachable nodes.
            Assert.Equal("0:0:竞拍商城 0_0:301:数码 0_0_0:302:手机 0_0_1:303:相机 0_1:304:家电 0_2:305:孤立店铺 ", tree);
            Assert.Contains("function gotourl(url)", html);
        }

        [Fact]
        public void AccessRuleEndsRequestsFromOtherAddresses()
        {
            string config = Path.Combine(site.Site, "Web.config");
            string original = File.ReadAllText(config);
            File.WriteAllText(config, original.Replace("key=\"ManageAllowIP\" value=\"\"", "key=\"ManageAllowIP\" value=\"127.0.0.2\""));
            try
            {
                Page page = null;
                // Requests may fail while the site picks up the edited Web.config, so they are
                // retried every half second, up to 60 times, until one answers 200 OK.
                for (int i = 0; i < 60 && (page == null || page.Status != HttpStatusCode.OK); i++)
                {
                    Thread.Sleep(500);
                    page = new Browser(site.BaseUrl).Get("/manage/Shop/CompleteGuid.aspx");
                }
                // The refusal text comes back with status 200 and no tree markup, so the request
                // ends before the tree is built.
                Assert.Contains("您的IP地址不允许访问管理后台", page.Html);
                Assert.DoesNotContain("tvNav", page.Html);
            }
            finally
            {
                // The unsigned browser gets 200 only while the refusal rule is in force. Once the
                // restored config is live it is redirected to login, which ends the wait, after at
                // most 60 tries.
                File.WriteAllText(config, original);
                for (int i = 0; i < 60 && new Browser(site.BaseUrl).Get("/manage/Shop/CompleteGuid.aspx").Status == HttpStatusCode.OK; i++)
                {
                    Thread.Sleep(500);
                }
            }
        }
    }
}
