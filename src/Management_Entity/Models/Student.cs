/*
 * Student entity whose data annotations drive validation: every string but Class is required and
 * capped at 50 characters, and CPassword must match Password. Virtual navigation collections let
 * Entity Framework substitute proxies for related rows.
 */
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;
namespace Management_Entity.Models
{
    public class Student
    {
        public Student()
        {
            // Starting with empty sets lets related attendance and fee rows be added without a
            // null check.
            this.Attendences = new HashSet<Attendence>();
            this.Fees = new HashSet<Fee>();
        }
        [Required]
        [MaxLength(50)]
        public string Username { get; set; }
        [MaxLength(50)]
        [Required]
        public string F_name { get; set; }
        [Required]
        [MaxLength(50)]
        public string L_name { get; set; }
        [Required]
        [MaxLength(50)]
        public string Password { get; set; }
        [Required]
        [MaxLength(50)]
        [Compare(nameof(Password), ErrorMessage = "Enter same PAssword as confirm password")]
        public string CPassword { get; set; }

        public string Class { get; set; }

        public virtual ICollection<Attendence> Attendences { get; set; }
        public virtual ICollection<Fee> Fees { get; set; }
    }
}
