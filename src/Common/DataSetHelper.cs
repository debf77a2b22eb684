using System;
using System.Collections.Generic;
using System.Data;

namespace Common
{
	/// <summary>
	/// GROUP BY over a DataTable, which DataTable.Select cannot do.
	/// </summary>
	public class DataSetHelper
	{
		/// <summary>
		/// Groups the rows of sourceTable that pass rowFilter by the groupBy columns and returns a
		/// new table named tableName with one row per group. fieldList is a comma list of
		/// "column [alias]" and "SUM(column) [alias]". A plain column takes its value from the
		/// first row of the group; SUM skips DBNull. Groups come out in the order of the groupBy
		/// columns, e.g. ("S", t, "SUM(Cr) Cr,AcmastId", "Cr <> 0", "AcmastId").
		/// </summary>
		public DataTable SelectGroupByInto(string tableName, DataTable sourceTable, string fieldList, string rowFilter, string groupBy)
		{
			List<bool> isSum = new List<bool>();
			List<string> sourceColumns = new List<string>();
			DataTable result = new DataTable(tableName);
			foreach (string field in fieldList.Split(','))
			{
				string expression = field.Trim();
				string alias = null;
				int space = expression.LastIndexOf(' ');
				if (space > 0 && expression.IndexOf(')', space) < 0)
				{
					alias = expression.Substring(space + 1).Trim();
					expression = expression.Substring(0, space).Trim();
				}
				bool sum = expression.StartsWith("SUM(", StringComparison.OrdinalIgnoreCase);
				string column = sum ? expression.Substring(4, expression.LastIndexOf(')') - 4).Trim() : expression;
				DataColumn source = sourceTable.Columns[column];
				result.Columns.Add(alias ?? source.ColumnName, source.DataType);
				isSum.Add(sum);
				sourceColumns.Add(source.ColumnName);
			}

			string[] groupColumns = groupBy.Split(',');
			for (int i = 0; i < groupColumns.Length; i++)
				groupColumns[i] = groupColumns[i].Trim();

			DataRow groupRow = null;
			DataRow lastRow = null;
			foreach (DataRow row in sourceTable.Select(rowFilter, groupBy))
			{
				if (lastRow == null || !sameGroup(row, lastRow, groupColumns))
				{
					groupRow = result.NewRow();
					for (int i = 0; i < isSum.Count; i++)
						groupRow[i] = isSum[i] ? Convert.ChangeType(0, result.Columns[i].DataType) : row[sourceColumns[i]];
					result.Rows.Add(groupRow);
				}
				for (int i = 0; i < isSum.Count; i++)
				{
					object value = row[sourceColumns[i]];
					if (isSum[i] && value != DBNull.Value)
						groupRow[i] = Convert.ChangeType(Convert.ToDecimal(groupRow[i]) + Convert.ToDecimal(value), result.Columns[i].DataType);
				}
				lastRow = row;
			}
			result.AcceptChanges();
			return result;
		}

		private static bool sameGroup(DataRow row, DataRow lastRow, string[] groupColumns)
		{
			foreach (string column in groupColumns)
			{
				if (!row[column].Equals(lastRow[column]))
					return false;
			}
			return true;
		}
	}
}
