/*
 * Drives the AddPaibao manage page as a signed-in admin. It adds a package and checks every stored
 * column, then opens the edit form by the new row's ID, saves a rename, and checks that the same
 * row changed in place.
 */
using System.Data;
using Xunit;

namespace EvreTix.Tests
{
    [Collection("site")]
    public class AddPaibaoTests
    {
        private readonly SiteFixture site;

        public AddPaibaoTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void PackageIsAddedThenEditedInPlace()
        {
            Browser browser = site.SignIn();
            const string url = "/manage/Shop/BidManage/AddPaibao.aspx";
            Page added = browser.Post(browser.Get(url), "txt_Tname", "金卡套餐", "txtPoint", "100", "txt_Timg", "/img/gold.png",
                "txt_Tform", "50", "txt_Ito", "10", "txt_Tinfo", "送10拍点", "Button1", "添加套餐");
            Assert.Contains("添加成功", added.Html);
            DataTable rows = site.Query("SELECT * FROM Package WHERE Tname = @p0", "金卡套餐");
            Assert.Single(rows.Rows);
            DataRow row = rows.Rows[0];
            // Joining the columns with | checks them in one assertion; for example, txtPoint 100
            // lands in Point.
            Assert.Equal("100|/img/gold.png|50|10|送10拍点", string.Join("|", row["Point"], row["Timg"], row["Tform"], row["Ito"], row["Tinfo"]));

            Page edit = browser.Get(url + "?menu=edit&id=" + row["ID"]);
            Assert.Contains("value=\"金卡套餐\"", edit.Html);
            Assert.Contains("value=\"/img/gold.png\"", edit.Html);
            Assert.Contains("送10拍点</textarea>", edit.Html);
            // Only the name and points are posted anew; the other fields go back as the edit form
            // rendered them, so Timg and Tform keep /img/gold.png and 50, and the non-numeric abc
            // ends as Point 0.
            Page saved = browser.Post(edit, "txt_Tname", "银卡套餐", "txtPoint", "abc", "Button1", "修改套餐");
            Assert.Contains("修改成功", saved.Html);
            Assert.Equal(0, site.Query("SELECT * FROM Package WHERE Tname = @p0", "金卡套餐").Rows.Count);
            row = site.Query("SELECT * FROM Package WHERE ID = @p0", row["ID"]).Rows[0];
            Assert.Equal("银卡套餐|0|/img/gold.png|50", string.Join("|", row["Tname"], row["Point"], row["Timg"], row["Tform"]));
            Assert.Single(site.Query("SELECT * FROM Package").Rows);
        }
    }
}
