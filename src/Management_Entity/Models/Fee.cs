/*
 * One fee payment: the fee value, its date and the student's username, with a navigation property
 * to that Student.
 */
using System;

namespace Management_Entity.Models
{
    public class Fee
    {
        public int Id { get; set; }
        public string Fee1 { get; set; }
        public System.DateTime Date { get; set; }
        public string Student_Username { get; set; }

        public virtual Student Student { get; set; }
    }
}
