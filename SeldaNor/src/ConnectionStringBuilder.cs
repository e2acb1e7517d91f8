using System.Data.Entity.Core.EntityClient;
using System.Data.SQLite;

namespace SeldaNor
{
  class ConnectionStringBuilder
  {
    /// <summary>
    /// Build an Entity Framework connection string for use with the SQLite database (it stands in for SQL Server).
    /// Allows you to use a non-standard Entity Framework connection string and just dynamically replace the SQL part with your runtime generated SQL part.
    /// </summary>
    /// <param name="connectionString">SQL connection string, 
    ///   e.g. "data source=SeldaNor.db;BinaryGUID=False;foreign keys=True"</param>
    /// <param name="modelName">Name of the Entity Framework model, 
    ///   e.g. "EntityModel" for an entity file called "EntityModel.edmx" with an entity context called "EntityModel"</param>
    /// <returns>Complete Entity Framework connection string</returns>
    public static string GetSqlConnectionString(string connectionString, string modelName = "EntityFrameworkModel")
    {
      // Parsing through SQLiteConnectionStringBuilder throws on malformed text before any Entity
      // string is built.
      SQLiteConnectionStringBuilder sqlCsb = new SQLiteConnectionStringBuilder(connectionString);
      EntityConnectionStringBuilder entityCsb = new EntityConnectionStringBuilder()
      {
        //Set the provider name.
        Provider = "System.Data.SQLite.EF6",
        //Set the provider-specific connection string.
        ProviderConnectionString = sqlCsb.ToString(),
        //Set the Metadata location.
        Metadata = string.Format("res://*/{0}.csdl|res://*/{0}.ssdl|res://*/{0}.msl", modelName)
      };

      return entityCsb.ToString();
    }

    public static string GetPureConnectionString(string cStr)
    {
      string res;
      string shortCs;
      // Uses the last "connection string" key, then skips the key and one character (the '=') plus
      // the opening quote; the final character (closing quote) is dropped. Example: connection
      // string="X" gives X.
      int index = cStr.LastIndexOf(conn_str);
      if (index > -1)
      {
        shortCs = cStr.Substring(index + conn_str.Length + 1);
        shortCs = shortCs.Substring(1, shortCs.Length - 2);
      }
      else
      {
        // Input without the key is returned unchanged, so plain SQL strings pass through.
        shortCs = cStr; // string is already pure connection string
      }

      res = shortCs;
      return res;
    }
    private const string conn_str = "connection string";
  }
}
