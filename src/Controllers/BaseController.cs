/*
 * Base for Web API controllers that gives them the signed-in user's numeric id, taken from the
 * NameIdentifier claim.
 */
using System;
using System.Linq;
using System.Security.Claims;
using System.Web;
using System.Web.Http;

namespace DrameNo.Controllers
{
    public class BaseController : ApiController
    {
        
        protected int GetUserId()
        {
            var userid = ((ClaimsIdentity)User.Identity).Claims
                .Where(claim => claim.Type == ClaimTypes.NameIdentifier)
                .Select(claim => claim.Value).FirstOrDefault();

            // int.Parse throws when the claim is absent or is not an integer.
            return int.Parse(userid);
        }
    }
}
