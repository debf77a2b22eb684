using System;
using System.Data.Common;
using System.IO;
using Npgsql;
using Xunit;

namespace Loan.Tests
{
  /// <summary>
  /// A fresh PostgreSQL database for the test run (compat.sql + db/schema.sql), the SQL Server
  /// replacement registered under System.Data.SqlClient, and Common.Settings as a logged-in
  /// session sets them.
  /// </summary>
  public class DbFixture : IDisposable
  {
    public const string Location = "LOC1";
    readonly string adminConn;
    readonly string dbName;

    public DbFixture()
    {
      adminConn = Environment.GetEnvironmentVariable("LOAN_PG") ?? "Host=localhost;Username=loan;Password=loan;Database=postgres";
      dbName = "loan_test_" + Guid.NewGuid().ToString("N").Substring(0, 12);
      Exec(adminConn, "CREATE DATABASE " + dbName);
      string conn = new NpgsqlConnectionStringBuilder(adminConn) { Database = dbName }.ConnectionString;
      string root = AppContext.BaseDirectory;
      while (!File.Exists(Path.Combine(root, "Loan.sln")))
        root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
      Exec(conn, File.ReadAllText(Path.Combine(root, "stubs", "SqlServer", "compat.sql")));
      Exec(conn, File.ReadAllText(Path.Combine(root, "db", "schema.sql")));
      DbProviderFactories.RegisterFactory("System.Data.SqlClient", new SqlServer.SqlServerFactory(conn));
      Sql("INSERT INTO LocSec (LocSecId, BrName, BookBeginDt) VALUES (@p0, 'Main', '2020-04-01')", Location);
      Common.Settings.companyInfo.ActivePHID = Location;
      Common.Settings.companyInfo.aiscustomerID = "1";
      Common.Settings.locationInfo.locationID = Location;
      Common.Settings.locationInfo.yearStartDt = "2024-04-01";
      Common.Settings.locationInfo.bookBeginDT = "2020-04-01";
      Common.Settings.userInfo.today = "2024-04-01";
    }

    /// <summary>Runs SQL on the test database through the registered replacement; values go
    /// in as @p0, @p1, ...</summary>
    public void Sql(string sql, params object[] values)
    {
      Value(sql, values);
    }

    /// <summary>The first value a query gives on the test database; values go in as @p0, @p1, ...</summary>
    public static object Value(string sql, params object[] values)
    {
      using (DbConnection conn = DbProviderFactories.GetFactory("System.Data.SqlClient").CreateConnection())
      {
        conn.Open();
        DbCommand cmd = conn.CreateCommand();
        cmd.CommandText = sql;
        for (int i = 0; i < values.Length; i++)
        {
          DbParameter p = cmd.CreateParameter();
          p.ParameterName = "@p" + i;
          p.Value = values[i];
          cmd.Parameters.Add(p);
        }
        return cmd.ExecuteScalar();
      }
    }

    static void Exec(string connString, string sql)
    {
      using (NpgsqlConnection conn = new NpgsqlConnection(connString))
      {
        conn.Open();
        using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn)) cmd.ExecuteNonQuery();
      }
    }

    public void Dispose()
    {
      NpgsqlConnection.ClearAllPools();
      Exec(adminConn, "DROP DATABASE IF EXISTS " + dbName + " WITH (FORCE)");
    }
  }

  [CollectionDefinition("db")]
  public class DbCollection : ICollectionFixture<DbFixture> { }
}
