/*
 * Authenticates API requests with HTTP Basic credentials. It decodes the Authorization header and
 * splits it at the first colon into user name and password. It hashes the password with
 * Utils.EncodeSHA256 and looks for a Users row that matches both values. On a match it sets the
 * request principal to an identity whose NameIdentifier claim is the user's ID. This handler never
 * rejects a request itself; it always passes it on.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Security.Claims;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using DrameNo.Models;

namespace DrameNo.App_Start
{
    /// <summary>
    /// Đăng nhập API bằng HTTP Basic, kiểm tra với bảng Users
    /// </summary>
    public class BasicAuthenticationHandler : DelegatingHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var authorization = request.Headers.Authorization;
            // Splitting with a count of 2 keeps any colons inside the password, so "test:a:b"
            // gives "test" and "a:b". A missing or non-Basic header gives an empty array and skips
            // the lookup.
            var credentials = authorization?.Scheme == "Basic"
                ? Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Parameter)).Split(new[] { ':' }, 2)
                : new string[0];
            if (credentials.Length == 2)
            {
                var userName = credentials[0];
                var passwordSHA256 = Utils.EncodeSHA256(credentials[1]);
                using (var dbContext = ApplicationDbContext.Create())
                {
                    var user = dbContext.Users.Where(x => x.UserName == userName && x.Password == passwordSHA256).FirstOrDefault();
                    if (user != null)
                    {
                        // Controllers read the caller's ID from this NameIdentifier claim.
                        var identity = new ClaimsIdentity(new[] { new Claim(ClaimTypes.NameIdentifier, user.ID.ToString()) }, "Basic");
                        request.GetRequestContext().Principal = new ClaimsPrincipal(identity);
                    }
                }
            }
            return base.SendAsync(request, cancellationToken);
        }
    }
}
