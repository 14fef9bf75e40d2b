/*
 * Teacher entity with name and password strings and, unlike Student, no validation attributes. The
 * constructor seeds empty Salaries and T_Attendence sets so related rows can be added immediately.
 */
using System.Collections.Generic;
using System.Web;

namespace Management_Entity.Models
{
    public class Teacher
    {
        public Teacher()
        {
            this.Salaries = new HashSet<Salary>();
            this.T_Attendence = new HashSet<T_Attendence>();
        }

        public string Username { get; set; }
        public string Fname { get; set; }
        public string Lname { get; set; }
        public string Password { get; set; }

        public virtual ICollection<Salary> Salaries { get; set; }
        public virtual ICollection<T_Attendence> T_Attendence { get; set; }
    }
}
