/*
 * EF migration that adds a nullable string DiaChi column to DiaDiems; Down drops it, losing any
 * values stored in it.
 */
namespace DrameNo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddDiaDiemAddress : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DiaDiems", "DiaChi", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.DiaDiems", "DiaChi");
        }
    }
}
