/*
 * Entity Framework context whose DbSets expose the tables of a database-first model. Throwing from
 * OnModelCreating stops Code First from building a model by convention, so the mapping must come
 * from the metadata in the named connection string.
 */
namespace Management_Entity.Models
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;

    public class StudentsEntities17 : DbContext
    {
        /// <summary>
        /// With the name= prefix, the entry must exist in configuration; otherwise construction
        /// fails instead of using a default database.
        /// </summary>
        public StudentsEntities17()
            : base("name=StudentsEntities17")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }

        public DbSet<Admin> Admins { get; set; }
        public DbSet<Attendence> Attendences { get; set; }
        public DbSet<Fee> Fees { get; set; }
        public DbSet<Gellery> Gelleries { get; set; }
        public DbSet<Salary> Salaries { get; set; }
        public DbSet<Student> Students { get; set; }
        public DbSet<T_Attendence> T_Attendence { get; set; }
        public DbSet<Teacher> Teachers { get; set; }
    }
}
