/*
 * Declares adding students and teachers from an untyped object, and listing each kind.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace Management_Entity.Models
{
    public interface IStudentData<T>
    {
        void ADD_Std(Object o);
        List<Student> All_Std();

        void ADD_Teacher(Object o);
        List<Teacher> All_Teachers();
    }
}
