using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Management_Entity.Models
{
    public class StudentData : IStudentData<Student>
    {
        private StudentsEntities17 Std = new StudentsEntities17();

        public void ADD_Std(object obj)
        {
            try
            {
                Std.Students.Add((Student)obj);
                Std.SaveChanges();
            }
            catch (Exception m)
            {

                throw m;
            }
        }

        public List<Student> All_Std()
        {
            return Std.Students.ToList();
        }

        public void ADD_Teacher(object obj)
        {
            Std.Teachers.Add((Teacher)obj);
            Std.SaveChanges();
        }

        public List<Teacher> All_Teachers()
        {
            return Std.Teachers.ToList();
        }
    }
}
