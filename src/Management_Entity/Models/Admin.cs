/*
 * Sign-in record for an admin; HomeController matches both properties against the posted form.
 */
namespace Management_Entity.Models
{
    public class Admin
    {
        public string Username { get; set; }
        public string password { get; set; }
    }
}
