/*
 * Serves the signed-in lawyer's pages. Most actions first check that Session["lawyerId"] and
 * Session["lawyerName"] are both set, which HomeController.signin and addlawyer do and
 * lawyerLogOut undoes, and otherwise redirect toward Home/index. Data actions share one
 * legalEntities1 context held by the controller instance. They list clients, delete a client,
 * change the lawyer's password, and rename a client while adding a hearing to that client's case.
 * Each write ends with SaveChanges and then a redirect to a confirmation view such as pswch or
 * clupdated.
 */
using legalForum.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace legalForum.Controllers
{
    public class AdminController : Controller
    {
        /// <summary>
        /// Context shared by every action of this controller instance; all queries and SaveChanges
        /// calls below go through it.
        /// </summary>
        legalEntities1 db = new legalEntities1();
        // GET: Admin
        public ActionResult Index()
        {
            return View();
        }
        public ActionResult lawprof()
        {
            // Both session keys must be present; either one missing counts as signed out.
            if (Session["lawyerId"] != null && Session["lawyerName"] != null)
            {
                return View();
            }
            else
            {
                return RedirectToAction("../Home/index");
            }
        }

        public ActionResult change()
        {
            if (Session["lawyerId"] != null && Session["lawyerName"] != null)
            {
                return View();
            }
            else {
                return RedirectToAction("../Home/index");
            }
        }

        /// <summary>
        /// Looks up the signed-in lawyer by id and current password, then stores newPassword only
        /// when it equals conPassword. A wrong old password and a mismatched confirmation both go
        /// to OperationFailed with nothing saved.
        /// </summary>
        public ActionResult AdminChangePasswordNow(int id, string oldPassword, string newPassword, string conPassword)
        {
            // Works whether the session holds the id as an int, as signin stores it, or as text: 7
            // becomes "7" and parses back to 7. A lawyer must be signed in, because the value is
            // read without a null check.
            int lawyerId = int.Parse(Session["lawyerId"].ToString());
            lawyer l = null;
            try
            {
                // An exception from this query leaves l null, so the failure branch below handles
                // it like a wrong password.
                l = (from p in db.lawyers where p.lawyer_id == lawyerId && p.pass.Equals(oldPassword) select p).FirstOrDefault();

            }
            catch (Exception ex)
            { }
            if (l == null || newPassword != conPassword)
            {
                return RedirectToAction("../Home/OperationFailed");
            }
            l.pass = newPassword;
            db.SaveChanges();
            return RedirectToAction("pswch", "Admin");
        }

        /// <summary>
        /// Lists every client, not only those of the signed-in lawyer.
        /// </summary>
        public ActionResult delete() {
            if (Session["lawyerId"] != null && Session["lawyerName"] != null)
            {
                List<client> clients = (from pk in db.clients select pk).ToList();

                return View(clients);
            }
            else {
                return RedirectToAction("../Home/index");
            }
            
        }

        /// <summary>
        /// POST-only with an anti-forgery token, so a plain link or a form without the token cannot
        /// trigger the delete.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult cldeleteNow(int id) {
            if (Session["lawyerId"] == null || Session["lawyerName"] == null)
            {
                return RedirectToAction("../Home/index");
            }
            client cl = (from q in db.clients where q.client_id == id select q).FirstOrDefault();
            if (cl == null)
            {
                return HttpNotFound();
            }
            // Removal is only staged on the context until the SaveChanges that follows; afterwards
            // the client list is shown again.
            db.clients.Remove(cl);
            db.SaveChanges();
            return RedirectToAction("delete");
        }
        public ActionResult updateConfirmed() {
            if (Session["lawyerId"] != null && Session["lawyerName"] != null)
            {
                return View(db.clients.ToList());
            }
            else
            {
                return RedirectToAction("../Home/index");
            }
        }

        /// <summary>
        /// Reads a new name and age plus a hearing date and description from the request. It
        /// renames the client and adds a hearing to the first case whose client_id matches id. One
        /// SaveChanges commits both changes.
        /// </summary>
        public ActionResult UpdateItem(int id)
        {
            if (Session["lawyerId"] == null || Session["lawyerName"] == null)
            {
                return RedirectToAction("../Home/index");
            }
            client cl = db.clients.Find(id);
            string nm = Request["namc"];
            string ag = Request["age"];
            // Parsed with the current culture; a missing or malformed date throws before anything
            // is changed.
            DateTime dt = DateTime.Parse(Request["date"]);
            string dc = Request["desc"];

            hearing hg = new hearing();
            // When a client has several cases, FirstOrDefault takes whichever one the database
            // returns first, and the new hearing attaches to it.
            case1 cs = (from c in db.case1 where c.client_id == id select c).FirstOrDefault();
            cl.client_name = nm;
            cl.client_age = ag;
            hg.description = dc;
            hg.hearing_date = dt;
            hg.case_id = cs.case_id;
            db.hearings.Add(hg);
            db.SaveChanges();
            return RedirectToAction("../Admin/clupdated");
        }
        public ActionResult clupdated()
        {
            return View();
        }
        public ActionResult update(int id) {
            if (Session["lawyerId"] != null && Session["lawyerName"] != null)
            {
                client cl = db.clients.Find(id);

                return View(cl);
            }
            else
            {
                return RedirectToAction("../Home/index");
            }
        }

        public ActionResult ciewc() {
            if (Session["lawyerId"] != null && Session["lawyerName"] != null)
            {
                return View(db.clients.ToList());
            }
            else
            {
                return RedirectToAction("../Home/index");
            }
        }

        /// <summary>
        /// Passes all clients and all hearings through ViewBag instead of a model, leaving the view
        /// to pair them.
        /// </summary>
        public ActionResult ciewc1()
        {
            List<client> clients = (from p in db.clients select p).ToList();
            List<hearing> hearings = (from h in db.hearings select h).ToList();
            ViewBag.clients = clients;
            ViewBag.hearings = hearings;
            return View();
        }

        public ActionResult addc() {
            if (Session["lawyerId"] != null && Session["lawyerName"] != null)
            {
                return View();
            }
            else {
                return RedirectToAction("../Home/index");
            }
        }

        public ActionResult tempCheck() {
            if (Session["lawyerId"] != null && Session["lawyerName"] != null)
            {
                return View();
            }
            else
            {
                return RedirectToAction("../Home/index");
            }
        }

        public ActionResult hearing() {
            return View();
        }
        public ActionResult pswch() {
            return View();
        }
        public ActionResult cladded() {
            return View();
        }
        /// <summary>
        /// Clearing both keys makes every lawyer session check in both controllers fail; client
        /// keys are left untouched.
        /// </summary>
        public ActionResult lawyerLogOut()
        {
            Session["lawyerName"] = null;
            Session["lawyerId"] = null;

            return RedirectToAction("../Home/index");
        }
    }
}
