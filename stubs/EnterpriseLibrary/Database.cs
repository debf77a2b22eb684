// Stands in for Microsoft.Practices.EnterpriseLibrary.Data.Database, the Enterprise Library data
// block's database class, which no package feed serves. It keeps only the member the library
// calls, ExecuteReader(CommandType, string), built on an ADO.NET DbProviderFactory.
using System.Data;
using System.Data.Common;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
	/// <summary>
	/// A database reached through a provider factory and a connection string.
	/// </summary>
	public class Database
	{
		private readonly string connectionString;
		private readonly DbProviderFactory dbProviderFactory;

		public Database(string connectionString, DbProviderFactory dbProviderFactory)
		{
			this.connectionString = connectionString;
			this.dbProviderFactory = dbProviderFactory;
		}

		/// <summary>
		/// Runs the command on a connection of its own and returns its reader; closing the reader
		/// closes the connection.
		/// </summary>
		public IDataReader ExecuteReader(CommandType commandType, string commandText)
		{
			DbConnection conn = dbProviderFactory.CreateConnection();
			conn.ConnectionString = connectionString;
			conn.Open();
			try
			{
				DbCommand cmd = conn.CreateCommand();
				cmd.CommandType = commandType;
				cmd.CommandText = commandText;
				return cmd.ExecuteReader(CommandBehavior.CloseConnection);
			}
			catch
			{
				conn.Close();
				throw;
			}
		}
	}
}
