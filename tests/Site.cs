using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace DrameNo.Tests
{
    // The site started by run.sh test, with the users test/test123 (ID 1) and test2/test456 (ID 2).
    static class Site
    {
        /// <summary>
        /// Redirects are not followed, so the sign-in test can check the 302 and its Location
        /// itself.
        /// </summary>
        public static readonly HttpClient Client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false })
        {
            BaseAddress = new Uri("http://127.0.0.1:8080/")
        };

        public static HttpResponseMessage Send(HttpMethod method, string path, HttpContent content = null, string user = "test:test123")
        {
            var request = new HttpRequestMessage(method, path) { Content = content };
            // A null user sends no Authorization header, which the tests use to check rejection.
            if (user != null)
                request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(user)));
            return Client.Send(request);
        }

        public static JsonNode Get(string path, string user = "test:test123") => Read(Send(HttpMethod.Get, path, null, user));

        public static JsonNode Post(string path, object body = null, string user = "test:test123") =>
            Read(Send(HttpMethod.Post, path, body == null ? null : new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json"), user));

        /// <summary>
        /// The create call answers the new place's ID.
        /// </summary>
        public static int CreatePlace(string name, double lat, double lng, string user = "test:test123") =>
            (int)Post("api/diadiem/create", new { Name = name, Lat = lat, Long = lng }, user);

        public static JsonNode Read(HttpResponseMessage response)
        {
            var text = response.Content.ReadAsStringAsync().Result;
            // On failure the response body becomes the assertion message.
            Assert.True(response.IsSuccessStatusCode, text);
            return JsonNode.Parse(text);
        }
    }
}
