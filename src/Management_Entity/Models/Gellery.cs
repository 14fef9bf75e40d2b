/*
 * Entity that holds only an integer Id and no other data.
 */
namespace Management_Entity.Models
{
    public class Gellery
    {
        public int Id { get; set; }
    }
}
