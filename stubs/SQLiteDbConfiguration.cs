// Stand-in for the provider registration that System.Data.SQLite brings on the .NET Framework: its netstandard
// build gives EF no provider factory, so here SQLiteConnection is resolved to SQLiteFactory.Instance.
using System;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Data.SQLite.EF6;

namespace DrameNo
{
    public class SQLiteDbConfiguration : DbConfiguration, IDbProviderFactoryResolver
    {
        public static readonly DbProviderServices ProviderServices =
            (DbProviderServices)((IServiceProvider)SQLiteProviderFactory.Instance).GetService(typeof(DbProviderServices));

        public SQLiteDbConfiguration()
        {
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderServices("System.Data.SQLite", ProviderServices);
            SetProviderFactoryResolver(this);
        }

        public DbProviderFactory ResolveProviderFactory(DbConnection connection)
        {
            return connection is SQLiteConnection ? SQLiteFactory.Instance : DbProviderFactories.GetFactory(connection);
        }
    }
}
