/*
 * EF migration that swaps CheckIns' foreign-key column DiaDiem_ID for a non-nullable DiaDiemID
 * with no constraint or index, copying ids across; Down reverses it.
 */
namespace DrameNo.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class ReplaceCheckinDiaDiemKey : DbMigration
    {
        public override void Up()
        {
            // Dropped first, since the column they cover is removed below.
            DropForeignKey("dbo.CheckIns", "DiaDiem_ID", "dbo.DiaDiems");
            DropIndex("dbo.CheckIns", new[] { "DiaDiem_ID" });
            AddColumn("dbo.CheckIns", "DiaDiemID", c => c.Int(nullable: false));
            Sql("UPDATE CheckIns SET DiaDiemID = DiaDiem_ID WHERE DiaDiem_ID IS NOT NULL");
            DropColumn("dbo.CheckIns", "DiaDiem_ID");
        }
        
        public override void Down()
        {
            AddColumn("dbo.CheckIns", "DiaDiem_ID", c => c.Int());
            // Copies back only ids still present in DiaDiems, so the foreign key added at the end
            // accepts every row.
            Sql("UPDATE CheckIns SET DiaDiem_ID = DiaDiemID WHERE DiaDiemID IN (SELECT ID FROM DiaDiems)");
            DropColumn("dbo.CheckIns", "DiaDiemID");
            CreateIndex("dbo.CheckIns", "DiaDiem_ID");
            AddForeignKey("dbo.CheckIns", "DiaDiem_ID", "dbo.DiaDiems", "ID");
        }
    }
}
