/*
 * Handles the public pages, sign-in, registration and client self-service. signin checks a name
 * and password against lawyers or clients, depending on the tp field, and writes the session keys
 * that AdminController and the client pages here test. addlawyer and addcl create records from
 * posted form fields. Client-only actions require Session["clientId"] and Session["clientName"],
 * which clientLogOut clears. Reads and writes go through a legalEntities1 context held for the
 * life of the controller instance.
 */
using legalForum.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace legalForum.Controllers
{
    public class HomeController : Controller
    {
        legalEntities1 db = new legalEntities1();
        public ActionResult index()
        {
            return View();
        }
        public ActionResult index1()
        {
            return View();
        }
        public ActionResult contacts()
        {
            return View();
        }
        public ActionResult practice()
        {
            return View();
        }
        public ActionResult clients()
        {
            if (Session["clientId"] != null && Session["clientName"] != null)
            {
                return View();
            }
            else {
                return RedirectToAction("../Home/index");
            }
        }
        public ActionResult about()
        {
            return View();
        }

        /// <summary>
        /// Passes every stored hearing to the view, not only those for the signed-in client's
        /// cases.
        /// </summary>
        public ActionResult detail() {
            if (Session["clientId"] != null && Session["clientName"] != null)
            {
                List<hearing> hearings = (from p in db.hearings select p).ToList();
                return View(hearings);
            }
            else {
                return RedirectToAction("../Home/index");
            }
        }
        public ActionResult changep() {
            if (Session["clientId"] != null && Session["clientName"] != null)
            {
                return View();
            }
            else {
                return RedirectToAction("../Home/index");
            }
        }

        /// <summary>
        /// Follows the same flow as the lawyer password change. It matches the signed-in client by
        /// id and old password and requires newPassword to equal conPassword. Otherwise it
        /// redirects to OperationFailed without saving.
        /// </summary>
        public ActionResult AdminVerifyPassword(int id, string oldPassword, string newPassword, string conPassword)
        {
            // signin stores the client id as a string, for example "12", which parses back to 12.
            // A missing session value throws here.
            int clientId = int.Parse(Session["clientId"].ToString());
            client c = null;
            try {
                // An exception from this query leaves c null, so the failure branch treats it like
                // a wrong password.
                c = (from p in db.clients where p.client_id == clientId && p.password.Equals(oldPassword) select p).FirstOrDefault();

            }
            catch (Exception ex)
            { }
            if (c == null || newPassword != conPassword)
            {
                return RedirectToAction("../Home/OperationFailed");
            }
            c.password = newPassword;
            db.SaveChanges();
            return RedirectToAction("clpswch", "Home");
        }


        /// <summary>
        /// tp picks the table to check. "lawyer" sets the lawyer session keys and opens lawprof,
        /// and "client" sets the client keys and opens clients. A failed match, or any other tp
        /// including none, goes to tempCheck.
        /// </summary>
        public ActionResult signin()
        {
            string name = Request["name"];
            string passw = Request["password"];
            string tp = Request["tp"];

            if (tp == "lawyer")
            {
                lawyer l = (from x in db.lawyers where x.lawyer_name == name && x.pass == passw select x).FirstOrDefault();
                if (l != null)
                {
                    Session["lawyerName"] = l.lawyer_name;
                    // Stored as an int here, while the client branch stores its id as a string.
                    // Readers go through ToString or Convert, so both forms work.
                    Session["lawyerId"] = l.lawyer_id;
                    return RedirectToAction("../Admin/lawprof");
                }
                else
                {
                    return RedirectToAction("../Admin/tempCheck");
                }
            }
            else if(tp == "client")
            {
                client c = (from x in db.clients where x.client_name == name && x.password == passw select x).FirstOrDefault();
                if (c != null)
                {
                    Session["clientName"] = c.client_name;
                    Session["clientId"] = c.client_id.ToString();
                    return RedirectToAction("../Home/clients");
                }
                else
                {
                    return RedirectToAction("../Admin/tempCheck");
                }
            }
            return RedirectToAction("../Admin/tempCheck");
        }


        /// <summary>
        /// Registers a lawyer from the ln, pas, add, tp and age form fields and signs them in at
        /// once. A lawyer already stored under the same name sends the request to OperationFailed
        /// instead.
        /// </summary>
        public ActionResult addlawyer() {
            string name = Request["ln"];
            string pas = Request["pas"];
            string adr = Request["add"];
            string tp = Request["tp"];
            string ag = Request["age"];

            var check = (from x in db.lawyers where (x.lawyer_name == name) select x).Any();
            if (check)
            {
                return RedirectToAction("../Home/OperationFailed");
            }
            lawyer l = new lawyer();
      
            l.lawyer_name = name;
            l.pass = pas;
            l.address = adr;
            l.lawyer_age = ag;
            l.lawyer_type = tp;

            db.lawyers.Add(l);
            db.SaveChanges();
            // Reading l's scalar properties afterwards does not use the context, so the session
            // values below still come from the saved object.
            db.Dispose();
            Session["lawyerName"] = l.lawyer_name;
            Session["lawyerId"]= l.lawyer_id ;

            return RedirectToAction("../Admin/lawprof");


        }

        public ActionResult sent()
        {
            return View();
        }
        /// <summary>
        /// Creates a client owned by the signed-in lawyer, together with a case and a first
        /// hearing. All three are added to the context and written by one SaveChanges. A duplicate
        /// client name redirects to tempCheck.
        /// </summary>
        public ActionResult addcl()
        {
            string name = Request["cname"];
            string pass = Request["cpass"];
            string hdate = Request["hdate"];
            string ctype = Request["ctype"];
            string cage = Request["cage"];
            var check = (from x in db.clients where (x.client_name == name) select x).Any();
            if (check)
            {
                return RedirectToAction("../Admin/tempCheck");
            }
            case1 cs = new case1();
            hearing hg = new hearing();
            client c = new client();
            c.client_name = name;
            c.password = pass;
            // Parsed with the current culture; a missing or malformed hdate throws before anything
            // is added.
            hg.hearing_date = DateTime.Parse(hdate);
            c.client_age = cage;
            cs.case_type = ctype;
            // Convert.ToInt32 turns a null session value into 0 instead of throwing; a session id
            // of 7 gives lawyer_id 7.
            c.lawyer_id = Convert.ToInt32(Session["lawyerId"]);
            db.clients.Add(c);
            cs.client_id = c.client_id;
            db.case1.Add(cs);
            hg.case_id = cs.case_id;
            db.hearings.Add(hg);

            

            db.SaveChanges();
            db.Dispose();

            return RedirectToAction("../Admin/cladded");
        }
        public ActionResult clpswch()
        {
            return View();

        }
        /// <summary>
        /// GET step of the delete: shows the client named by the cid request value, or returns 404
        /// when no client has that id. int.Parse throws if cid is missing or not a number.
        /// </summary>
        public ActionResult Delete()
        {
            int id = int.Parse(Request["cid"]);
            client cl = db.clients.Find(id);
            if (cl == null)
            {
                return HttpNotFound();
            }
            return View(cl);
        }

        /// <summary>
        /// ActionName maps this POST to the same Delete URL. A different C# name is needed because
        /// both methods take no parameters. Only a signed-in lawyer gets past the check below.
        /// </summary>
        [HttpPost, ActionName("Delete")]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteConfirmed()
        {
            if (Session["lawyerId"] == null || Session["lawyerName"] == null)
            {
                return RedirectToAction("../Home/index");
            }
            int id = int.Parse(Request["cid"]);
            client cl = db.clients.Find(id);
            if (cl == null)
            {
                return HttpNotFound();
            }
            db.clients.Remove(cl);
            db.SaveChanges();
            return RedirectToAction("../Admin/lawprof");

        }

        public ActionResult OperationFailed()
        {
            return View();

        }


        /// <summary>
        /// Clears only the client keys; a lawyer session in the same browser stays signed in.
        /// </summary>
        public ActionResult clientLogOut()
        {
            Session["clientName"] = null;
            Session["clientId"] = null;

            return RedirectToAction("../Home/index");
        }
    }
}
