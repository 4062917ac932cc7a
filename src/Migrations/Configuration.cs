/*
 * Migration settings for ApplicationDbContext: schema changes apply only through explicit
 * migrations, SQLite connections get their SQL from SQLiteMigrationSqlGenerator, and Seed adds no
 * data.
 */
namespace DrameNo.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    using DrameNo.Models;

    internal sealed class Configuration : DbMigrationsConfiguration<DrameNo.Models.ApplicationDbContext>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = false;
            SetSqlGenerator("System.Data.SQLite", new SQLiteMigrationSqlGenerator());
        }

        protected override void Seed(DrameNo.Models.ApplicationDbContext context)
        {
        }
    }
}
