/*
 * Entity Framework context on the "DefaultConnection" connection string. It exposes users,
 * check-ins and places; Create returns a new context, which the caller must dispose.
 */
using System.Data.Entity;

namespace DrameNo.Models
{
    public class ApplicationDbContext : DbContext
    {
        public ApplicationDbContext() : base("DefaultConnection")
        {
        }

        public static ApplicationDbContext Create()
        {
            return new ApplicationDbContext();
        }

        public DbSet<User> Users { get; set; }
        public DbSet<CheckIn> Checkins { get; set; }
        public DbSet<DiaDiem> Diadiems { get; set; }
    }
}
