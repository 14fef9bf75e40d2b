/*
 * An ASP.NET MVC controller for a school system's admin area, covering pages for students,
 * teachers, fees, salaries and attendance. Most actions first take the object stored under
 * Session["User"], cast it to Admin and compare its username and password with two appSettings
 * values; on a match they render a view or do the work, otherwise they redirect to the home index.
 * Students and teachers are added and listed through the injected IStudentData<Student>, while
 * fees, salaries and attendance are read and written directly through the StudentsEntities17
 * context held in a field and disposed with the controller. Form input is read from Request by
 * key, so the posting views must use the same field names.
 */
using Management_Entity.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;


namespace School_Management.Controllers
{
   
    /// <summary>
    /// MVC builds a new controller for each request, so the db context and the two config values
    /// below live for one request only.
    /// </summary>
    public class AdminController : Controller
    {
        /// <summary>
        /// Supplied by the constructor. It is the only path used here for adding students and
        /// teachers and for the full student and teacher lists.
        /// </summary>
        public IStudentData<Student> Idata;
        /// <summary>
        /// Created with the controller and released in Dispose. Every direct query and SaveChanges
        /// in this class goes through this one instance.
        /// </summary>
        Management_Entity.Models.StudentsEntities17 db = new Management_Entity.Models.StudentsEntities17();
        /// <summary>
        /// Read from appSettings when the controller is created. If a key is absent the value is
        /// null, and string.Equals(null) returns false, so every guarded action would redirect.
        /// </summary>
        readonly string AdminUsername = WebConfigurationManager.AppSettings["AdminUsername"];
        readonly string AdminPassword = WebConfigurationManager.AppSettings["AdminPassword"];
        /// <summary>
        /// There is no parameterless constructor, so whatever creates this controller must supply
        /// an IStudentData&lt;Student&gt;.
        /// </summary>
        public AdminController(IStudentData<Student> StudentData) {
            this.Idata = StudentData;
                }

        /// <summary>
        /// Needs no admin session. It returns JSON true when at least one student's Username equals
        /// the posted "Username" value and false otherwise; for example, one matching row gives
        /// Count 1 and a body of true. AllowGet lets a GET request receive the JSON.
        /// </summary>
        public JsonResult CheckUserName()
        {
            string userName = Request["Username"];
            List<Student> persons = db.Students.Where(x => x.Username.Equals(userName)).ToList();
       
            
            if (persons.Count != 0)
            {
               
                return Json(true, JsonRequestBehavior.AllowGet);
            }
            else
            {
               
                return Json(false, JsonRequestBehavior.AllowGet);
            }

        }

        /// <summary>
        /// Same check against the Teachers table, but the name is read from the request key
        /// "Student_Username". The result is true for any match and false for none.
        /// </summary>
        public JsonResult CheckUserName_T()
        {
            string userName = Request["Student_Username"];
            List<Teacher> persons = db.Teachers.Where(x => x.Username.Equals(userName)).ToList();

            
            if (persons.Count != 0)
            {

                return Json(true, JsonRequestBehavior.AllowGet);
            }
            else
            {

                return Json(false, JsonRequestBehavior.AllowGet);
            }

        }

        public ActionResult Student()
        {

            // The admin guard repeated in most actions: a missing session entry redirects at once.
            if (Session["User"] != null)
            {
                Management_Entity.Models.Admin user = Session["User"] as Management_Entity.Models.Admin;
                // Both comparisons use string.Equals, which is ordinal and case-sensitive, so
                // "admin" does not match a configured "Admin".
                if (user.Username.Equals(AdminUsername) && user.password.Equals(AdminPassword))
                {
                    return View();
                }
                // A session user whose credentials don't match gets the same redirect as a request
                // with no session.
                return RedirectToAction("../Home/Index");
            }

            else
            {
                return RedirectToAction("../Home/Index");
            }


        }
       
        /// <summary>
        /// Copies the posted student fields into a new Student and hands it to Idata.ADD_Std. It
        /// then redirects rather than rendering, so refreshing the resulting page repeats only the
        /// GET to Student.
        /// </summary>
        public ActionResult Add_Std()
        {


            if (Session["User"] != null)
            {
                Management_Entity.Models.Admin user = Session["User"] as Management_Entity.Models.Admin;
                if (user.Username.Equals(AdminUsername) && user.password.Equals(AdminPassword))
                {
                    Management_Entity.Models.Student std = new Management_Entity.Models.Student();
                    std.Username = Request["Username"];
                    std.F_name = Request["F_name"];
                    std.L_name = Request["L_name"];
                    std.Password = Request["Password"];
                    std.Class = Request["Class"];



                    // CPassword is copied as posted and is not compared with Password in this
                    // action.
                    std.CPassword = Request["CPassword"];

                    // Any uniqueness or validation of the username is left to ADD_Std and to the
                    // separate CheckUserName call.
                    Idata.ADD_Std(std);

                    return RedirectToAction("../Admin/Student");
                }
                else
                {
                    return RedirectToAction("../Home/Index");
                }


            }
            else
            {
                return RedirectToAction("../Home/Index");
            }
        }
  
        public ActionResult Student_Account()
        {

            if (Session["User"] != null)
            {
                Management_Entity.Models.Admin user = Session["User"] as Management_Entity.Models.Admin;
                if (user.Username.Equals(AdminUsername) && user.password.Equals(AdminPassword))
                {
                    return View();
                }
                return RedirectToAction("../Home/Index");
            }

            else
            {
                return RedirectToAction("../Home/Index");
            }


        }
        public ActionResult Fee()
        {
            if (Session["User"] != null)
            {
                Management_Entity.Models.Admin user = Session["User"] as Management_Entity.Models.Admin;
                if (user.Username.Equals(AdminUsername) && user.password.Equals(AdminPassword))
                {
                    return View();
                }
                return RedirectToAction("../Home/Index");
            }

            else
            {
                return RedirectToAction("../Home/Index");
            }
        }
        /// <summary>
        /// Renders the fee entry form. Add_Fee posts to it and re-renders it when the username is
        /// unknown.
        /// </summary>
        public ActionResult Add_Stdfee()
        {



            if (Session["User"] != null)
            {
                Management_Entity.Models.Admin user = Session["User"] as Management_Entity.Models.Admin;
                if (user.Username.Equals(AdminUsername) && user.password.Equals(AdminPassword))
                {
                    return View();
                }
                return RedirectToAction("../Home/Index");
            }

            else
            {
                return RedirectToAction("../Home/Index");
            }
        }
        public ActionResult Add_Fee()
        {
            // Created before the session check, so it is simply discarded when the check fails.
            Management_Entity.Models.Fee fee = new Management_Entity.Models.Fee();
            if (Session["User"] != null)
            {
                Management_Entity.Models.Admin user = Session["User"] as Management_Entity.Models.Admin;
                if (user.Username.Equals(AdminUsername) && user.password.Equals(AdminPassword))
                {
                    try
                    {
                        // The value posted under "rb" is stored unchanged as the fee's Fee1 text.
                        string s = Request["rb"];
                    
                        string username = Request["Username"];
                        string date = Request["datepicker"];
                        // A null string gives DateTime.MinValue and an unparsable one throws
                        // FormatException. Parsing follows the server's current culture, so the
                        // day and month order depends on it.
                        DateTime d = Convert.ToDateTime(date);
                    
                        // Refuses a fee for a username that no student has. The view is returned
                        // directly, not redirected, so the message in ViewBag reaches the
                        // Add_Stdfee form.
                        if (db.Students.Where(a => a.Username.Equals(username)).ToList().Count == 0)
                        {
                            ViewBag.Message = "No student has this user name";
                            return View("Add_Stdfee");
                        }

                        fee.Student_Username = username;
                        fee.Date = d;
                        fee.Fee1 = s;
                        db.Fees.Add(fee);

                        // The new Fee row is written only here. Any database error surfaces in the
                        // catch below.
                        db.SaveChanges();
 




                        // Renders the Student view under this action's URL instead of redirecting.
                        return View("Student");
                    }

                    catch (Exception ex)
                    {
                        // Rethrows the caught exception. Written as throw ex, the reported stack
                        // trace starts at this line.
                        throw ex;
                    }


                }
                else
                {
                    return RedirectToAction("../Home/Index");
                }
            }

            else
            {
                return RedirectToAction("../Home/Index");
            }
        }
        /// <summary>
        /// Lists one student's fees for a month number. The filter ignores the year, so Month=3
        /// with Username=s1 returns s1's fee rows for March of every year.
        /// </summary>
        public ActionResult View_Fee()
        {
            if (Session["User"] != null)
            {
                Management_Entity.Models.Admin user = Session["User"] as Management_Entity.Models.Admin;
                if (user.Username.Equals(AdminUsername) && user.password.Equals(AdminPassword))
                {
                    string username = Request["Username"];
                    string month = Request["Month"];

                    // Convert.ToInt32 of a missing value gives 0, which no DateTime month (1 to
                    // 12) equals, so the list is empty. A non-numeric value throws
                    // FormatException, and nothing here catches it.
                    int m = Convert.ToInt32(month);
                    var f = db.Fees.Where(x => x.Date.Month == m && x.Student_Username == username).ToList();

                    return View(f);
                }
                return RedirectToAction("../Home/Index");
            }
            else
            {
                return RedirectToAction("../Home/Index");
            }
        }
        public ActionResult ViewStd_Fee()
        {
            if (Session["User"] != null)
            {
                Management_Entity.Models.Admin user = Session["User"] as Management_Entity.Models.Admin;
                if (user.Username.Equals(AdminUsername) && user.password.Equals(AdminPassword))
                {
                    return View();
                }
                return RedirectToAction("../Home/Index");
            }
            else
            {
                return RedirectToAction("../Home/Index");
            }
        }
        public ActionResult All_Students()
        {
            if (Session["User"] != null)
            {
                Management_Entity.Models.Admin user = Session["User"] as Management_Entity.Models.Admin;
                if (user.Username.Equals(AdminUsername) && user.password.Equals(AdminPassword))
                {
                  
                    // The view reads the student list from ViewBag.student, not from a model.
                    ViewBag.student= Idata.All_Std();
                    return View();
                }
                return RedirectToAction("../Home/Index");
            }
            else
            {
                return RedirectToAction("../Home/Index");
            }
        }
        public ActionResult View_All_Std()
        {
            if (Session["User"] != null)
            {
                Management_Entity.Models.Admin user = Session["User"] as Management_Entity.Models.Admin;
                if (user.Username.Equals(AdminUsername) && user.password.Equals(AdminPassword))
                {
                    // Despite the action's name, this loads every fee row into ViewBag.fees.
                    ViewBag.fees = db.Fees.ToList();
                    return View();
                }
                return RedirectToAction("../Home/Index");
            }
            else
            {
                return RedirectToAction("../Home/Index");
            }
        }
        public ActionResult Std_Attendence()
        {


            if (Session["User"] != null)
            {
                Management_Entity.Models.Admin user = Session["User"] as Management_Entity.Models.Admin;
                if (user.Username.Equals(AdminUsername) && user.password.Equals(AdminPassword))
                {
                    return View();
                }
                return RedirectToAction("../Home/Index");
            }

            else
            {
                return RedirectToAction("../Home/Index");
            }
        }
        /// <summary>
        /// The whole body, including the session check, sits inside the try, so any exception from
        /// parsing or querying is rethrown unchanged in type.
        /// </summary>
        public ActionResult View_Attendence()
        {
                try
                {
                    if (Session["User"] != null)
                    {
                        Management_Entity.Models.Admin user = Session["User"] as Management_Entity.Models.Admin;
                        if (user.Username.Equals(AdminUsername) && user.password.Equals(AdminPassword))
                        {
                            string username = Request["Username"];
                            string date = Request["datepicker"];
                            DateTime d = Convert.ToDateTime(date);
                            // The filter joins its two conditions with OR. A date D and username
                            // s1 return every student's rows on D plus all of s1's rows on any
                            // date. The date must equal the stored value exactly, time of day
                            // included.
                            var list = db.Attendences.Where(x => x.Date == d || x.Std_username == username).ToList();
                            return View(list);


                        }
                        return RedirectToAction("../Home/Index");
                    }

                    else
                    {
                        return RedirectToAction("../Home/Index");
                    }

                }

                catch (Exception ex)
                {
                    throw ex;
                }

        }
        // Teacher Works goes down here :)
        
        public ActionResult Teacher()
        {
            if (Session["User"] != null)
            {
                Management_Entity.Models.Admin user = Session["User"] as Management_Entity.Models.Admin;
                if (user.Username.Equals(AdminUsername) && user.password.Equals(AdminPassword))
                {
                    return View();
                }
                return RedirectToAction("../Home/Index");
            }

            else
            {
                return RedirectToAction("../Home/Index");
            }
            
        }
        public ActionResult Teacher_Account()
        {

            if (Session["User"] != null)
            {
                Management_Entity.Models.Admin user = Session["User"] as Management_Entity.Models.Admin;
                if (user.Username.Equals(AdminUsername) && user.password.Equals(AdminPassword))
                {
                    return View();
                }
                return RedirectToAction("../Home/Index");
            }

            else
            {
                return RedirectToAction("../Home/Index");
            }


        }
        /// <summary>
        /// Reads the teacher's fields from lowercase keys (username, fname, lname, teacherpass)
        /// before the session check. The Teacher is only saved once the check passes.
        /// </summary>
        public ActionResult Add_Teacher()
        {
            Management_Entity.Models.Teacher teacher = new Management_Entity.Models.Teacher();
            teacher.Username = Request["username"];
            teacher.Fname = Request["fname"];
            teacher.Lname = Request["lname"];



           
            teacher.Password = Request["teacherpass"];

            if (Session["User"] != null)
            {
                Management_Entity.Models.Admin user = Session["User"] as Management_Entity.Models.Admin;
                if (user.Username.Equals(AdminUsername) && user.password.Equals(AdminPassword))
                {
                    
                    // Saving is delegated to ADD_Teacher. The Teacher view is then rendered
                    // directly, so a browser refresh would post the form again.
                    Idata.ADD_Teacher(teacher);

                    return View("Teacher");
                }
                else
                {
                    return RedirectToAction("../Home/Index");
                }
            }

            else
            {
                return RedirectToAction("../Home/Index");
            }
        }
        public ActionResult Add_Salary()
        {
            if (Session["User"] != null)
            {
                Management_Entity.Models.Admin user = Session["User"] as Management_Entity.Models.Admin;
                if (user.Username.Equals(AdminUsername) && user.password.Equals(AdminPassword))
                {
                    return View();
                }
                return RedirectToAction("../Home/Index");
            }

            else
            {
                return RedirectToAction("../Home/Index");
            }
        }
        /// <summary>
        /// Works like Add_Fee for teachers. It verifies the username in Teachers, stores "rb" as
        /// Salary1, stamps the parsed date and renders the Salary view.
        /// </summary>
        public ActionResult Save_Salary()
        {
           

            if (Session["User"] != null)
            {
                Management_Entity.Models.Admin user = Session["User"] as Management_Entity.Models.Admin;
                if (user.Username.Equals(AdminUsername) && user.password.Equals(AdminPassword))
                {
                    try
                    {
                        Management_Entity.Models.Salary salary = new Management_Entity.Models.Salary();
                        string s = Request["rb"];


                        string username = Request["Username"];
                        string date = Request["datepicker"];
                        DateTime d = Convert.ToDateTime(date);


                        // An unknown teacher re-renders the Add_Salary form with ViewBag.Message.
                        // No row is added.
                        if (db.Teachers.Where(a => a.Username.Equals(username)).ToList().Count == 0)
                        {
                            ViewBag.Message = "No teacher has this user name";
                            return View("Add_Salary");
                        }

                        salary.T_Username = username;
                        salary.Date = d;
                        salary.Salary1 = s;
                        db.Salaries.Add(salary);

                        // The Salary row is only written here, after the teacher check has passed.
                        db.SaveChanges();




                        return View("Salary");
                    }

                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                else
                {
                    return RedirectToAction("../Home/Index");
                }
            }

            else
            {
                return RedirectToAction("../Home/Index");
            }
        }

        public ActionResult View_Salary()
        {
            if (Session["User"] != null)
            {
                Management_Entity.Models.Admin user = Session["User"] as Management_Entity.Models.Admin;
                if (user.Username.Equals(AdminUsername) && user.password.Equals(AdminPassword))
                {
                    
                    return View();
                }
                return RedirectToAction("../Home/Index");
            }

            else
            {
                return RedirectToAction("../Home/Index");
            }

        }
        /// <summary>
        /// Lists one teacher's salary rows for a month number across every year, like View_Fee.
        /// </summary>
        public ActionResult Salary_View()
        {
            if (Session["User"] != null)
            {
                Management_Entity.Models.Admin user = Session["User"] as Management_Entity.Models.Admin;
                if (user.Username.Equals(AdminUsername) && user.password.Equals(AdminPassword))
                {
                    string username = Request["Username"];
                    string month = Request["Month"];

                    
                    // The month is parsed outside the try, so a non-numeric Month throws before
                    // the query runs. A missing Month gives 0 and an empty list.
                    int m = Convert.ToInt32(month);
                    try
                    {
                        var s = db.Salaries.Where(x => x.Date.Month == m && x.T_Username == username).ToList();
                        return View(s);
                        
                       
                        
                    }

                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
               
                else
                {
                    return RedirectToAction("../Home/Index");
                }
            }
            

            else
            {
                return RedirectToAction("../Home/Index");
            }    
        }
        public ActionResult All_Teachers()
        {
            if (Session["User"] != null)
            {
                Management_Entity.Models.Admin user = Session["User"] as Management_Entity.Models.Admin;
                if (user.Username.Equals(AdminUsername) && user.password.Equals(AdminPassword))
                {
                    // The view reads the teacher list from ViewBag.teachers.
                    ViewBag.teachers = Idata.All_Teachers();
                    return View();
                }
                return RedirectToAction("../Home/Index");
            }
            else
            {
                return RedirectToAction("../Home/Index");
            }
        }
        public ActionResult View_All_Salaries()
        {
            if (Session["User"] != null)
            {
                Management_Entity.Models.Admin user = Session["User"] as Management_Entity.Models.Admin;
                if (user.Username.Equals(AdminUsername) && user.password.Equals(AdminPassword))
                {
                    try
                    {

                        // Loads every salary row into ViewBag.salaries with no filter.
                        ViewBag.salaries = db.Salaries.ToList();
                        return View();
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                   
                }
                return RedirectToAction("../Home/Index");
            }
            else
            {
                return RedirectToAction("../Home/Index");
            }



        }
        /// <summary>
        /// The only page action with no session or credential check, so it renders for any visitor.
        /// </summary>
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult Admin_Page()
        {
            if (Session["User"] != null)
            {
                Management_Entity.Models.Admin user = Session["User"] as Management_Entity.Models.Admin;
                if (user.Username.Equals(AdminUsername) && user.password.Equals(AdminPassword))
                {
                    return View();
                }
                return RedirectToAction("../Home/Index");
            }

            else
            {
                return RedirectToAction("../Home/Index");
            }
        }
        public ActionResult Salary()
        {
            if (Session["User"] != null)
            {
                Management_Entity.Models.Admin user = Session["User"] as Management_Entity.Models.Admin;
                if (user.Username.Equals(AdminUsername) && user.password.Equals(AdminPassword))
                {
                    return View();
                }
                return RedirectToAction("../Home/Index");
            }

            else
            {
                return RedirectToAction("../Home/Index");
            }
        }

        public ActionResult T_Attendence()
        {
            if (Session["User"] != null)
            {
                Management_Entity.Models.Admin user = Session["User"] as Management_Entity.Models.Admin;
                if (user.Username.Equals(AdminUsername) && user.password.Equals(AdminPassword))
                {
                    return View();
                }
                return RedirectToAction("../Home/Index");
            }

            else
            {
                return RedirectToAction("../Home/Index");
            }
        }
        /// <summary>
        /// Same OR filter as View_Attendence, applied to T_Attendence. It returns rows that match
        /// the date or the teacher username.
        /// </summary>
        public ActionResult View_TAttendence()
        {
            if (Session["User"] != null)
            {
                Management_Entity.Models.Admin user = Session["User"] as Management_Entity.Models.Admin;
                if (user.Username.Equals(AdminUsername) && user.password.Equals(AdminPassword))
                {
                    string username = Request["Username"];
                    string date = Request["datepicker"];
                    // Parsed outside the try, so a bad date string throws from here rather than
                    // from the guarded block.
                    DateTime d = Convert.ToDateTime(date);


                    try
                    {
                        var s = db.T_Attendence.Where(x => x.Date == d || x.T_Username == username).ToList();
                        return View(s);
                    }

                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                return RedirectToAction("../Home/Index");
            }

            else
            {
                return RedirectToAction("../Home/Index");
            }
        }

        /// <summary>
        /// Disposes the context only on the managed path, when disposing is true, and then lets the
        /// base Controller dispose its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                db.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
