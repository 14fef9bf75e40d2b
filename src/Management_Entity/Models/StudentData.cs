/*
 * Implements the add and list operations against one context created per instance, so every call
 * on an instance shares that context and its change tracking. Each add casts its argument to the
 * entity type and saves at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Management_Entity.Models
{
    public class StudentData : IStudentData<Student>
    {
        private StudentsEntities17 db = new StudentsEntities17();

        public void ADD_Std(object obj)
        {
            try
            {
                // A non-Student argument throws InvalidCastException here, before anything is
                // tracked.
                db.Students.Add((Student)obj);
                db.SaveChanges();
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        public List<Student> All_Std()
        {
            // ToList runs the query and loads every row into memory.
            return db.Students.ToList();
        }

        public void ADD_Teacher(object obj)
        {
            db.Teachers.Add((Teacher)obj);
            db.SaveChanges();
        }

        public List<Teacher> All_Teachers()
        {
            return db.Teachers.ToList();
        }
    }
}
