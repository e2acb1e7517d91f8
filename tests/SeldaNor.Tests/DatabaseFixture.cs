using System;
using System.Configuration;
using System.Data.Entity.Core.EntityClient;
using System.Data.SQLite;
using System.IO;
using Xunit;

namespace SeldaNor.Tests
{
    /// <summary>
    /// A fresh SQLite database made from the shipped schema (SelbeVan/src/SeldaNorModel.sql),
    /// at the place the SeldaNorEntities connection string of App.config names. All tests that use
    /// the database join the collection "db", so they share it and never run in parallel.
    /// </summary>
    public class DatabaseFixture
    {
        public DatabaseFixture()
        {
            var entity = new EntityConnectionStringBuilder(ConfigurationManager.ConnectionStrings["SeldaNorEntities"].ConnectionString);
            var store = new SQLiteConnectionStringBuilder(entity.ProviderConnectionString);
            File.Delete(store.DataSource.Replace("|DataDirectory|", AppContext.BaseDirectory));
            using (var conn = new SQLiteConnection(store.ConnectionString))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "SeldaNorModel.sql")), conn))
                    cmd.ExecuteNonQuery();
            }
        }
    }

    [CollectionDefinition("db")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture> { }
}
