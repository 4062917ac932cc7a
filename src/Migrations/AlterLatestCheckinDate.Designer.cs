namespace DrameNo.Migrations {
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class AlterLatestCheckinDate : IMigrationMetadata {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AlterLatestCheckinDate));
        
        string IMigrationMetadata.Id {
            get { return "202210270731290_v5"; }
        }
        
        string IMigrationMetadata.Source {
            get { return null; }
        }
        
        string IMigrationMetadata.Target {
            get { return Resources.GetString("Target"); }
        }
    }
}
