/*
 * A teacher attendance row holding an attendance string, a date, a username and its Teacher
 * navigation.
 */
using System;

namespace Management_Entity.Models
{
    public class T_Attendence
    {
        public int Id { get; set; }
        public string T_Username { get; set; }
        public string Attendence { get; set; }
        public System.DateTime Date { get; set; }

        public virtual Teacher Teacher { get; set; }
    }
}
