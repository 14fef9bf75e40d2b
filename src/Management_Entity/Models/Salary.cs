/*
 * A salary row with a string value, a date, a teacher username and its Teacher navigation.
 */
using System;

namespace Management_Entity.Models
{
    public class Salary
    {
        public int Id { get; set; }
        public string Salary1 { get; set; }
        public System.DateTime Date { get; set; }
        public string T_Username { get; set; }

        public virtual Teacher Teacher { get; set; }
    }
}
