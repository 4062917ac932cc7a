/*
 * Checks a user name and password against the Users table and lists every user. LoginForm hashes
 * the password with Utils.EncodeSHA256 and matches both fields in one query; a match marks the
 * session and redirects to Index, while a miss redisplays the view with a model error. The
 * controller's one context is disposed along with the controller.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using DrameNo.App_Start;
using DrameNo.Models;

namespace DrameNo.Controllers
{
    public class AccountController : Controller
    {
        // GET: Account
        private ApplicationDbContext dbContext = ApplicationDbContext.Create();
        public ActionResult Index()
        {
            var model = dbContext.Users.ToList();
            return View(model);
        }

        public ActionResult Login()
        {
            return View();
        }

        [HttpPost]
        public ActionResult LoginForm(string userName, string password)
        {
            var passwordSHA256 = Utils.EncodeSHA256(password);
            // Stored passwords must hold the same SHA-256 encoding for a match to be found.
            var user = dbContext.Users.Where(x => x.UserName == userName && x.Password == passwordSHA256).FirstOrDefault();
            if (user == null) {
                ModelState.AddModelError("login_failed", "thông tin đăng nhập ko chính xác");
                return View();
            }
            Session["login"] = 1;
            Session["username"] = userName;
            return Redirect("/account/index");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                dbContext.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
