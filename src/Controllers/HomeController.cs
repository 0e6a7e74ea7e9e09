/*
 * Handles login, sign-up and logout, and lets the logged-in user list, add, edit and delete their
 * T2 records and read the T3 location points of those records. A successful login sets a
 * forms-auth cookie and stores the user name in Session["User"]. The record actions read that
 * session value to choose and check the owner. The actions share the db context field, while
 * IsValid opens its own. Passwords are saved only as Crypto.HashPassword hashes and are checked
 * with VerifyHashedPassword.
 */
using MvcApplication2.Models;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using System.Web.Helpers;
using System.Web.Security;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System;

namespace MvcApplication2.Controllers
{
    public class HomeController : Controller
    {
        /// <summary>
        /// One context for each controller instance, used by every action except IsValid.
        /// </summary>
        Database1Entities db = new Database1Entities();
        public ActionResult Index()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Index(T1 user)
        {
            if (IsValid(user.UserName, user.Password))
            {
                // The false argument makes the cookie non-persistent. The session entry is what
                // the other actions use to find the owner.
                FormsAuthentication.SetAuthCookie(user.UserName, false);
                Session["User"] = user.UserName;
                return RedirectToAction("ViewPage1", "Home");
            }
            else
            {
                // The empty key attaches the error to the whole model rather than to one field, so
                // it shows in the validation summary.
                ModelState.AddModelError("", "Login details are wrong.");
            }
            return View(user);
        }

        private bool IsValid(string username, string password)
        {
            bool isValid = false;

            using (Database1Entities db = new Database1Entities())
            {
                // The first row with a matching user name is used. If there is none, the result
                // stays false.
                var user = db.T1.FirstOrDefault(u => u.UserName == username);

                // A null password is checked as the empty string, because sign-up hashes null the
                // same way.
                if (user != null && Crypto.VerifyHashedPassword(user.Password, password ?? ""))
                {
                    isValid = true;
                }

            }
            return isValid;
        }

        public ActionResult History(string id = null)
        {
            T2 member = db.T2.Find(id);
            // Returns 404 both when the record is missing and when another user owns it, so the
            // two cases look the same to the caller.
            if (member == null || member.UserName != (string)Session["User"])
            {
                return HttpNotFound();
            }

            return View(member);
        }
        
        public ActionResult Locations()
        {
            // The record key is read from the "u" request value, and points are kept only if their
            // T2 belongs to the session user.
            var id = Request["u"];
            string user = (string)Session["User"];
            var points = from x in db.T3
                    where x.CIMIE == id && x.T2.UserName == user
                       select x;
            var list = new List<T3>();
            foreach(T3 p in points)
            {
                // Only LAT and LONG are copied, so Id is sent as 0 and DATE as null. Json without
                // AllowGet rejects GET, so this action has to be posted to.
                list.Add(new T3 { LAT = p.LAT, LONG = p.LONG });
            }
            
            return Json(list);
        }

        public ActionResult ViewPage1(string searchString)
        {
            string user = (string)Session["User"];
            var members = from x in db.T2
                     where x.UserName == user
                     select x;
            if (!String.IsNullOrEmpty(searchString))
            {
                // A case-insensitive exact match on CNAME or IMIE: "abc" matches CNAME "ABC" but
                // not "ABCD". It stays limited to the session user.
                members = from y in db.T2
                     where y.UserName == user && (y.CNAME.ToUpper() == searchString.ToUpper() || y.IMIE.ToUpper() == searchString.ToUpper())
                     select y;
            }
            var list = new List<T2>();
            // Loads the rows into a list so the view gets materialised records.
            foreach (T2 p in members)
            {
                list.Add(p);
            }
            return View(list);

        }

        public ActionResult signup()
        {
            return View("~/Views/Home/signup.cshtml");
        }

        [HttpPost]
        public ActionResult signup(T1 user)
        {
            // Clearing the session means the new account is not logged in by this action.
            Session.Clear();
            // Only the hash is stored. A null password is hashed as the empty string, which
            // matches the check in IsValid.
            user.Password = Crypto.HashPassword(user.Password ?? "");
            db.T1.Add(user);
            db.SaveChanges();
            return RedirectToAction("ViewPage1");
        }

        public ActionResult addMem()
        {
            return View("~/Views/Home/addMem.cshtml");
        }

        [HttpPost]
        public ActionResult addMem(T2 member)
        {   
            // The owner always comes from the session, which overwrites any UserName posted in the
            // form.
            member.UserName = (string)Session["User"];
            db.T2.Add(member);
            db.SaveChanges();
            return RedirectToAction("ViewPage1");
        }
        
        public ActionResult editMem(string id = null)
        {
            T2 member = db.T2.Find(id);
            if (member == null || member.UserName != (string)Session["User"])
            {
                return HttpNotFound();
            }
            return View(member);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult editMem(T2 member)
        {
            member.UserName = (string)Session["User"];
            // Saves only when a row with this IMIE already belongs to the session user. Marking
            // the entity Modified writes all of its columns.
            if (ModelState.IsValid && db.T2.Any(x => x.IMIE == member.IMIE && x.UserName == member.UserName))
            {
                db.Entry(member).State = EntityState.Modified;
                db.SaveChanges();
                return RedirectToAction("ViewPage1");
            }
            return View(member);
        }

        public ActionResult track()
        {
            return View("~/Views/Home/track.cshtml");
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Delete(string id = null)
        {   
            T2 t2 = db.T2.Find(id);
            if (t2 == null || t2.UserName != (string)Session["User"])
            {
                return HttpNotFound();
            }
            // The T3 points with this key are removed along with the T2 row, and a single
            // SaveChanges commits both.
            var t3 = (from x in db.T3
                      where x.CIMIE == id
                      select x).ToList();
            foreach (T3 i in t3)
                db.T3.Remove(i);

            db.T2.Remove(t2);
            db.SaveChanges();
            return RedirectToAction("ViewPage1");
        }

        public ActionResult Logout()
        {
            FormsAuthentication.SignOut();
            // Both the cookie and the session must be cleared, because the actions read the owner
            // from the session.
            Session.Clear();
            return RedirectToAction("Index", "Home");
        }

        public JsonResult CheckUserName()
        {
            // Returns true when the name already exists. Find treats the name as the primary key
            // of T1.
            string name = Request["UserName"];
            T1 user = db.T1.Find(name);
            if (user != null)
                return Json(true, JsonRequestBehavior.AllowGet);
            else
                return Json(false, JsonRequestBehavior.AllowGet);
        }
    }
}
