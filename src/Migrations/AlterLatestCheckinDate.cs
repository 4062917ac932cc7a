/*
 * EF migration that makes DiaDiems.NgayCheckinGanNhat nullable; Down restores the NOT NULL rule.
 */
namespace DrameNo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AlterLatestCheckinDate : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.DiaDiems", "NgayCheckinGanNhat", c => c.DateTime());
        }
        
        public override void Down()
        {
            // Rows holding a null date would violate the restored NOT NULL rule.
            AlterColumn("dbo.DiaDiems", "NgayCheckinGanNhat", c => c.DateTime(nullable: false));
        }
    }
}
