/*
 * Walks the admin sign-in flow on the purchase log page. An anonymous request is redirected to
 * login with a ReturnUrl, and a wrong password is refused and leaves the browser signed out. The
 * right password then redirects back to the page, which loads.
 */
using System.Net;
using Xunit;

namespace EvreTix.Tests
{
    [Collection("site")]
    public class SignInTests
    {
        private readonly SiteFixture site;

        public SignInTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void PurchaseLogNeedsSignIn()
        {
            Browser browser = new Browser(site.BaseUrl);
            Page page = browser.Get("/manage/Shop/BidManage/BuyPaiBaolog.aspx");
            Assert.Equal(HttpStatusCode.Found, page.Status);
            Assert.StartsWith("/manage/Login.aspx?ReturnUrl=", page.Location);

            Page login = browser.Get(page.Location);
            // Both posts reuse the same login page so that its form state carries over to each
            // attempt.
            Page refused = browser.Post(login, "txtName", "admin", "txtPassword", "wrong", "btnLogin", "登录");
            Assert.Equal(HttpStatusCode.OK, refused.Status);
            Assert.Contains("用户名或密码错误", refused.Html);
            Assert.Equal(HttpStatusCode.Found, browser.Get("/manage/Shop/BidManage/BuyPaiBaolog.aspx").Status);

            Page signedIn = browser.Post(login, "txtName", "admin", "txtPassword", "admin888", "btnLogin", "登录");
            // The redirect goes to the ReturnUrl path that was requested at first.
            Assert.Equal("/manage/Shop/BidManage/BuyPaiBaolog.aspx", signedIn.Location);
            Page log = browser.Get(signedIn.Location);
            Assert.Equal(HttpStatusCode.OK, log.Status);
            Assert.Contains("拍宝购买记录", log.Html);
        }
    }
}
