/*
 * Creates the first schema and can remove it again. Up creates CheckIns, DiaDiems and Users with
 * identity primary keys. CheckIns links to the other two tables through indexed foreign-key
 * columns. Down removes the foreign keys and indexes first, then the three tables.
 */
namespace DrameNo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class InitialCreate : DbMigration
    {
        public override void Up()
        {
            // DiaDiem_ID and NguoiThucHien_ID are nullable, so a check-in row may have no place or
            // no user. The other audit and status columns are required.
            CreateTable(
                "dbo.CheckIns",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        NguoiCapNhat = c.Int(nullable: false),
                        NgayCapNhat = c.DateTime(nullable: false),
                        TrangThai = c.Int(nullable: false),
                        NgayThucHien = c.DateTime(nullable: false),
                        Detail = c.String(),
                        DiaDiem_ID = c.Int(),
                        NguoiThucHien_ID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.DiaDiems", t => t.DiaDiem_ID)
                .ForeignKey("dbo.Users", t => t.NguoiThucHien_ID)
                .Index(t => t.DiaDiem_ID)
                .Index(t => t.NguoiThucHien_ID);
            
            // Lat and Long are required doubles, read later as degrees for the distance search.
            CreateTable(
                "dbo.DiaDiems",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Name = c.String(),
                        Lat = c.Double(nullable: false),
                        Long = c.Double(nullable: false),
                        TrangThai = c.Int(nullable: false),
                        NguoiCapNhat = c.Int(nullable: false),
                        NgayCapNhat = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
            // UserName and Password are unbounded nullable strings. Password holds the text that
            // the authentication handler compares with the hashed input.
            CreateTable(
                "dbo.Users",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        UserName = c.String(),
                        Password = c.String(),
                    })
                .PrimaryKey(t => t.ID);
        }
        
        public override void Down()
        {
            // The foreign keys go before the tables, so no constraint still points at Users or
            // DiaDiems when they are dropped.
            DropForeignKey("dbo.CheckIns", "NguoiThucHien_ID", "dbo.Users");
            DropForeignKey("dbo.CheckIns", "DiaDiem_ID", "dbo.DiaDiems");
            DropIndex("dbo.CheckIns", new[] { "NguoiThucHien_ID" });
            DropIndex("dbo.CheckIns", new[] { "DiaDiem_ID" });
            DropTable("dbo.Users");
            DropTable("dbo.DiaDiems");
            DropTable("dbo.CheckIns");
        }
    }
}
