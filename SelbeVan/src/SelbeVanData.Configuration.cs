// SQLite stands in for SQL Server here: Entity Framework finds this configuration beside
// SeldaNorEntities and takes the store provider from it (System.Data.SQLite.EF6).
namespace SelbeVan
{
    using System.Data.Common;
    using System.Data.Entity;
    using System.Data.Entity.Core.Common;
    using System.Data.SQLite;
    using System.Data.SQLite.EF6;

    public class SeldaNorConfiguration : DbConfiguration
    {
        public SeldaNorConfiguration()
        {
            DbProviderFactories.RegisterFactory("System.Data.SQLite", SQLiteFactory.Instance);
            DbProviderFactories.RegisterFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            var services = (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices));
            SetProviderServices("System.Data.SQLite", services);
            SetProviderServices("System.Data.SQLite.EF6", services);
            // LOWER and UPPER for every letter, as SQL Server has them (SQLite's own change A-Z
            // only), so that name checks such as ExistsBarvaNazev also match "Á" with "á".
            SQLiteFunction.RegisterFunction(typeof(Lower));
            SQLiteFunction.RegisterFunction(typeof(Upper));
        }

        [SQLiteFunction(Name = "lower", Arguments = 1, FuncType = FunctionType.Scalar)]
        class Lower : SQLiteFunction
        {
            public override object Invoke(object[] args) { return args[0] is string s ? s.ToLowerInvariant() : args[0]; }
        }

        [SQLiteFunction(Name = "upper", Arguments = 1, FuncType = FunctionType.Scalar)]
        class Upper : SQLiteFunction
        {
            public override object Invoke(object[] args) { return args[0] is string s ? s.ToUpperInvariant() : args[0]; }
        }
    }
}
