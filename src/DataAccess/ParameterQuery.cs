using System;
using System.Data;

namespace DataAccess
{
	/// <summary>
	/// The lookups of the master classes (number master, locations, places, ...): one statement
	/// whose values go as parameters, given as name, value pairs:
	/// text("SELECT ActId FROM AllMast WHERE AllMastId = @allMastId", "@allMastId", id).
	/// </summary>
	internal static class ParameterQuery
	{
		/// <summary>A command on the connection, in the transaction when one is given.</summary>
		public static IDbCommand command(IDbConnection conn, IDbTransaction tran, string sql, params object[] parameters)
		{
			IDbCommand cmd = DataBase.command(conn, tran, CommandType.Text, sql);
			for (int i = 0; i < parameters.Length; i += 2)
				DataBase.addParameter(cmd, (string)parameters[i], parameters[i + 1]);
			return cmd;
		}

		/// <summary>The first value of the first row, on a connection of its own: null without a row.</summary>
		public static object value(string sql, params object[] parameters)
		{
			DataBase dataBase = new DataBase();
			using (IDbConnection conn = dataBase.GetConnection())
				return command(conn, null, sql, parameters).ExecuteScalar();
		}

		/// <summary>The first value of the first row as text: empty without a row or for a null.</summary>
		public static string text(string sql, params object[] parameters)
		{
			return Convert.ToString(value(sql, parameters));
		}

		/// <summary>The rows the command reads.</summary>
		public static DataTable rows(IDbCommand cmd)
		{
			DataTable table = new DataTable();
			using (IDataReader reader = cmd.ExecuteReader())
				table.Load(reader);
			return table;
		}
	}
}
