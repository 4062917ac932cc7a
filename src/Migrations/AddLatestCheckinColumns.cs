/*
 * EF migration that adds three columns to DiaDiems: two nullable strings and a non-nullable date,
 * NgayCheckinGanNhat. Down drops them in reverse order.
 */
namespace DrameNo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddLatestCheckinColumns : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DiaDiems", "NguoiCheckinGanNhat", c => c.String());
            // Created non-nullable here; AlterLatestCheckinDate later relaxes it to nullable.
            AddColumn("dbo.DiaDiems", "NgayCheckinGanNhat", c => c.DateTime(nullable: false));
            AddColumn("dbo.DiaDiems", "TrangThaiCheckinGanNhat", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.DiaDiems", "TrangThaiCheckinGanNhat");
            DropColumn("dbo.DiaDiems", "NgayCheckinGanNhat");
            DropColumn("dbo.DiaDiems", "NguoiCheckinGanNhat");
        }
    }
}
