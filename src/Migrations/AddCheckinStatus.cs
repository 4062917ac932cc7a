/*
 * EF migration that adds a nullable string column TrangThaiCheckin to CheckIns and drops it again
 * on rollback.
 */
namespace DrameNo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddCheckinStatus : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.CheckIns", "TrangThaiCheckin", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.CheckIns", "TrangThaiCheckin");
        }
    }
}
