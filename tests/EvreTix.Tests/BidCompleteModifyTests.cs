/*
 * Takes one auction listing through BidComplete_Modify.aspx: it is created from a product, edited,
 * copied as a new listing, then set to state 2. After each save the test checks the Compete row,
 * the listing's own XML file and its entry in Action/ActionXml/Directory.config. Each Post sends
 * back the form the last page rendered, so fields that are not named keep their shown values.
 */
using System.Data;
using System.IO;
using System.Xml;
using Xunit;

namespace EvreTix.Tests
{
    [Collection("site")]
    public class BidCompleteModifyTests
    {
        private readonly SiteFixture site;

        public BidCompleteModifyTests(SiteFixture site)
        {
            this.site = site;
        }

        private XmlDocument Load(string virtualPath)
        {
            XmlDocument doc = new XmlDocument();
            // Maps a virtual path such as /Action/ActionXml/x.xml to the file under the site's
            // physical root.
            doc.Load(Path.Combine(site.Site, virtualPath.TrimStart('/')));
            return doc;
        }

        private string DirectoryEntry(object id, string field)
        {
            // Directory.config has one AcitionList element per listing, found by its ID child; the
            // result is null when there is no entry or no such child.
            XmlNode node = Load("/Action/ActionXml/Directory.config").SelectSingleNode("//AcitionList[ID='" + id + "']/" + field);
            return node == null ? null : node.InnerText;
        }

        [Fact]
        public void ListingIsAddedEditedCopiedAndEnded()
        {
            site.Insert("Product", new { ID = 701, NodeID = 70, FirstNodeID = 7, Proname = "平板电脑", Stock = 8, Isbest = 1, Sales = 3, ShiPrice = 2999.5, LinPrice = 2500 });
            site.Insert("Product", new { ID = 702, NodeID = 70, FirstNodeID = 7, Proname = "耳机", Stock = 4, ShiPrice = 199 });
            site.Insert("UserGroup", new { GroupID = 71, GroupName = "金牌会员" });
            Browser browser = site.SignIn();
            Page form = browser.Get("/manage/Shop/BidComplete_Modify.aspx?NodeID=70&ModelID=5");
            Assert.Matches("<option value=\"0\">所有会员组</option>\\s*<option value=\"71\">金牌会员</option>\\s*<option value=\"-1\">新人</option>", form.Html);

            // Picking product 702 and then 701 checks that the autopostback refills the form from
            // the chosen product: 8 and 2999.5 are 701's Stock and ShiPrice.
            form = browser.Post(form, "productid", "702", "__EVENTTARGET", "productid");
            form = browser.Post(form, "productid", "701", "__EVENTTARGET", "productid");
            Assert.Equal("8", Browser.Form(form.Html).Find(f => f.Key == "stock").Value);
            Assert.Equal("2999.5", Browser.Form(form.Html).Find(f => f.Key == "txtgumaxprice").Value);

            Page saved = browser.Post(form, "txtStime", "2026-12-20 10:00:00", "txtEtime", "2026-12-21 10:00:00", "txtBidNum", "2",
                "txtAddPrice", "0.5", "txtDepVal", "2", "usertype", "71", "rbstate", "1", "TextBox11", "9.9", "txtNoticeTime", "30", "EBtnSubmit", "保存");
            Assert.Contains("添加成功", saved.Html);
            DataRow row = site.Query("SELECT * FROM Compete WHERE ShopId = 701").Rows[0];
            // ModeID 5 and NodeID 70 come from the first GET's query string, ShopNum from
            // txtBidNum, UserType from usertype and InitPrice from TextBox11.
            Assert.Equal("5|70|2|0.5|2|71|1|9.9|30", string.Join("|", row["ModeID"], row["NodeID"], row["ShopNum"], row["AddPrice"], row["DepVal"], row["UserType"], row["ComState"], row["InitPrice"], row["NoticeTime"]));
            string file = (string)row["CompeteXmlName"];
            Assert.StartsWith("/Action/ActionXml/", file);
            XmlNode listing = Load(file).DocumentElement.FirstChild;
            Assert.Equal(row["ID"].ToString(), listing["ID"].InnerText);
            Assert.Equal("平板电脑|0.5|9.9|71|2999.5|5|30", string.Join("|", listing["ShopName"].InnerText, listing["AddPrice"].InnerText, listing["InitPrice"].InnerText, listing["UserType"].InnerText, listing["ShiPrice"].InnerText, listing["ModeID"].InnerText, listing["NoticeTime"].InnerText));
            Assert.Equal(file, DirectoryEntry(row["ID"], "AcitionFileName"));
            // FirstNodeID 7 comes from the product, not from the query's NodeID 70.
            Assert.Equal("7", DirectoryEntry(row["ID"], "FirstNodeID"));

            Page edit = browser.Get("/manage/Shop/BidComplete_Modify.aspx?cid=" + row["ID"]);
            Assert.Contains("平板电脑", edit.Html);
            Assert.Contains("下一期进入竞拍间隔时间", edit.Html);
            // Changing rbstate to 3 must reach the row, Directory.config and the listing file,
            // while CompeteXmlName stays the same.
            Assert.Contains("修改成功", browser.Post(edit, "txtAddPrice", "0.8", "rbstate", "3", "EBtnSubmit", "保存").Html);
            DataRow edited = site.Query("SELECT * FROM Compete WHERE ID = @p0", row["ID"]).Rows[0];
            Assert.Equal("0.8|3|9.9|" + file, string.Join("|", edited["AddPrice"], edited["ComState"], edited["InitPrice"], edited["CompeteXmlName"]));
            Assert.Equal("3", DirectoryEntry(row["ID"], "ComState"));
            Assert.Equal("0.8", Load(file).DocumentElement.FirstChild["AddPrice"].InnerText);

            // LastUserID is set directly so the copy can be checked to start again at 0.
            site.Query("UPDATE Compete SET LastUserID = 9 WHERE ID = @p0", row["ID"]);
            // Type=1 with cid opens the listing as a template: saving inserts a second row rather
            // than updating the first.
            Page copy = browser.Get("/manage/Shop/BidComplete_Modify.aspx?cid=" + row["ID"] + "&Type=1&NodeID=70&ModelID=5");
            Assert.Contains("添加成功", browser.Post(copy, "TextBox11", "20", "EBtnSubmit", "保存").Html);
            DataTable rows = site.Query("SELECT * FROM Compete WHERE ShopId = 701 ORDER BY ID");
            Assert.Equal(2, rows.Rows.Count);
            DataRow copied = rows.Rows[1];
            // The copy takes the new InitPrice 20, keeps the edited AddPrice 0.8, and starts with
            // LastUserID 0 and ComState 1 where the original has 9 and 3.
            Assert.Equal("20|0|0.8|1", string.Join("|", copied["InitPrice"], copied["LastUserID"], copied["AddPrice"], copied["ComState"]));
            Assert.NotEqual(file, copied["CompeteXmlName"]);
            Assert.Equal(copied["ID"].ToString(), Load((string)copied["CompeteXmlName"]).DocumentElement.FirstChild["ID"].InnerText);
            Assert.Equal(copied["CompeteXmlName"], DirectoryEntry(copied["ID"], "AcitionFileName"));
            // Copying leaves the original's directory entry pointing at its own file.
            Assert.Equal(file, DirectoryEntry(row["ID"], "AcitionFileName"));

            edit = browser.Get("/manage/Shop/BidComplete_Modify.aspx?cid=" + row["ID"]);
            Assert.Contains("修改成功", browser.Post(edit, "rbstate", "2", "EBtnSubmit", "保存").Html);
            // State 2 on the original deletes its listing file but not the copy's.
            Assert.False(File.Exists(Path.Combine(site.Site, file.TrimStart('/'))));
            Assert.True(File.Exists(Path.Combine(site.Site, ((string)copied["CompeteXmlName"]).TrimStart('/'))));
        }
    }
}
