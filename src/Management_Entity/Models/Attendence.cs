/*
 * One attendance entry: a student's username, an attendance value and a date, with a navigation
 * property to that Student.
 */
using System;

namespace Management_Entity.Models
{
    public class Attendence
    {
        public int Id { get; set; }
        public string Std_username { get; set; }
        public string Attendence1 { get; set; }
        public System.DateTime Date { get; set; }

        public virtual Student Student { get; set; }
    }
}
