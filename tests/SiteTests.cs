/*
 * Site-wide tests: Basic authentication on the API, the sample values controller, the home page,
 * and the admin form sign-in with its accounts page. The page requests go through Client directly,
 * so they carry no Authorization header.
 */
using System.Net;
using static DrameNo.Tests.Site;

namespace DrameNo.Tests
{
    public class SiteTests
    {
        [Fact]
        public void ApiNeedsARightUserAndPassword()
        {
            // A missing header and a valid password paired with the wrong user (test2's password
            // for test) both give 401, so the password must belong to that user.
            Assert.Equal(HttpStatusCode.Unauthorized, Send(HttpMethod.Get, "api/values", null, null).StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, Send(HttpMethod.Get, "api/values", null, "test:test456").StatusCode);
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Get, "api/values").StatusCode);
        }

        [Fact]
        public void ValuesAnswerAsTheirComments()
        {
            Assert.Equal(new[] { "value1", "value2" }, Get("api/values").AsArray().Select(v => (string)v));
            Assert.Equal("value", (string)Get("api/values/5"));
            // POST goes to the collection and PUT and DELETE to item 5; only a success status is
            // required.
            foreach (var method in new[] { HttpMethod.Post, HttpMethod.Put, HttpMethod.Delete })
                Assert.True(Send(method, method == HttpMethod.Post ? "api/values" : "api/values/5", new StringContent("\"x\"", null, "application/json")).IsSuccessStatusCode);
        }

        [Fact]
        public void HomePageHasItsTitle()
        {
            Assert.Contains("Home Page", Client.GetStringAsync("/").Result);
        }

        [Fact]
        public void AdminSignInRedirectsToAccountsOrShowsTheFormAgain()
        {
            Assert.Contains("action=\"/account/loginform\"", Client.GetStringAsync("/account/login").Result);
            // A correct sign-in answers with a redirect to /account/index instead of a page;
            // Client does not follow it.
            var signedIn = Client.PostAsync("/account/loginform", Form("test", "test123")).Result;
            Assert.Equal(HttpStatusCode.Redirect, signedIn.StatusCode);
            Assert.Equal("/account/index", signedIn.Headers.Location.OriginalString);
            // A wrong password and an unknown user both show the form again with the same message.
            foreach (var (user, password) in new[] { ("test", "sai"), ("khongco", "test123") })
            {
                // The page is HTML-decoded first, so the Vietnamese message matches even if it was
                // sent as entities.
                var page = WebUtility.HtmlDecode(Client.PostAsync("/account/loginform", Form(user, password)).Result.Content.ReadAsStringAsync().Result);
                Assert.Contains("thông tin đăng nhập ko chính xác", page);
            }
        }

        [Fact]
        public void AccountsPageListsUserNames()
        {
            // Each seeded user name must appear in its own li element.
            var page = Client.GetStringAsync("/account/index").Result;
            Assert.Contains("<li>test</li>", page);
            Assert.Contains("<li>test2</li>", page);
        }

        static FormUrlEncodedContent Form(string user, string password) =>
            new FormUrlEncodedContent(new Dictionary<string, string> { ["userName"] = user, ["password"] = password });
    }
}
