using System.Data;

namespace SmUtils
{
	/// <summary>Helpers on DataTables.</summary>
	public class TableHelper
	{
		/// <summary>
		/// Deletes every row of the table: a row added since the table was loaded goes at once, a
		/// loaded row stays as deleted, so that posting removes it (as R = 5) and a DataView no
		/// longer shows it.
		/// </summary>
		public static void deleteRows(DataTable table)
		{
			for (int i = table.Rows.Count - 1; i >= 0; i--)
				if (table.Rows[i].RowState != DataRowState.Deleted)
					table.Rows[i].Delete();
		}

		/// <summary>Deletes the rows as deleteRows(DataTable) deletes a table's rows.</summary>
		public static void deleteRows(DataRow[] rows)
		{
			foreach (DataRow row in rows)
				if (row.RowState != DataRowState.Deleted && row.RowState != DataRowState.Detached)
					row.Delete();
		}
	}
}
