using System;
using System.Data;
using System.Globalization;

namespace Common
{
	/// <summary>
	/// Date, string and link helpers shared by the business and data classes. A date goes into the
	/// SQL text (and into DataTable.Select filters) as Settings.queryDateFormat text; a date read
	/// from a row or typed by the user is parsed in the current culture first.
	/// </summary>
	public class Utility
	{
		#region dates as text

		/// <summary>
		/// The date part of a date text, in Settings.queryDateFormat. A null or empty text is
		/// given back as it is, so callers can test it with IsNullOrEmpty afterwards.
		/// </summary>
		public static string CleanDate(string date)
		{
			if (string.IsNullOrEmpty(date))
				return date;
			return CleanDate(DateTime.Parse(date));
		}

		public static string CleanDate(DateTime date)
		{
			return date.ToString(Settings.queryDateFormat, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// A date with its time (to the second), for entry timestamps such as EDt.
		/// </summary>
		public static string CleanDateTime(string dateTime)
		{
			if (string.IsNullOrEmpty(dateTime))
				return dateTime;
			return DateTime.Parse(dateTime).ToString(Settings.queryDateFormat + " HH:mm:ss", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// A date as a message shows it, day first: 31/03/2024.
		/// </summary>
		public static string setDMYdtFormat(string date)
		{
			if (string.IsNullOrEmpty(date))
				return date;
			return DateTime.Parse(date).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
		}

		#endregion

		#region date arithmetic

		/// <summary>
		/// Days from fromDate to toDate, negative when toDate is earlier. Times of day are ignored.
		/// </summary>
		public static int dayDifference(DateTime fromDate, DateTime toDate)
		{
			return (toDate.Date - fromDate.Date).Days;
		}

		/// <summary>
		/// Whole months from fromDate to toDate: the largest n for which fromDate.AddMonths(n) is
		/// not past toDate. 15 Jan to 14 Mar is 1; 31 Jan to 29 Feb is 1.
		/// </summary>
		public static int monthDifference(DateTime fromDate, DateTime toDate)
		{
			fromDate = fromDate.Date;
			toDate = toDate.Date;
			if (toDate < fromDate)
				return -monthDifference(toDate, fromDate);
			int months = (toDate.Year - fromDate.Year) * 12 + toDate.Month - fromDate.Month;
			if (fromDate.AddMonths(months) > toDate)
				months--;
			return months;
		}

		/// <summary>
		/// Months from fromDate to toDate with a part month counted as a whole one: 15 Jan to
		/// 16 Mar is 3, 15 Jan to 15 Mar is 2.
		/// </summary>
		public static int monthDifferenceDayRoundToMonth(DateTime fromDate, DateTime toDate)
		{
			int months = monthDifference(fromDate, toDate);
			if (fromDate.Date.AddMonths(months) < toDate.Date)
				months++;
			return months;
		}

		/// <summary>
		/// Whole years from fromDate to toDate, counted as monthDifference counts months.
		/// </summary>
		public static int yearDifference(DateTime fromDate, DateTime toDate)
		{
			fromDate = fromDate.Date;
			toDate = toDate.Date;
			if (toDate < fromDate)
				return -yearDifference(toDate, fromDate);
			int years = toDate.Year - fromDate.Year;
			if (fromDate.AddYears(years) > toDate)
				years--;
			return years;
		}

		public static DateTime getMonthStartDt(DateTime date)
		{
			return new DateTime(date.Year, date.Month, 1);
		}

		public static DateTime getMonthEndDt(DateTime date)
		{
			return new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
		}

		public static bool isMonthEndDate(DateTime date)
		{
			return date.Day == DateTime.DaysInMonth(date.Year, date.Month);
		}

		/// <summary>
		/// The first day of the calendar quarter after the date's quarter (1 Jan, 1 Apr, 1 Jul,
		/// 1 Oct). A quarter's first day moves on to the next quarter: 1 Apr gives 1 Jul.
		/// </summary>
		public static DateTime getNextCalendarQuarter(DateTime date)
		{
			int quarterStartMonth = ((date.Month - 1) / 3) * 3 + 1;
			return new DateTime(date.Year, quarterStartMonth, 1).AddMonths(3);
		}

		/// <summary>
		/// The date count intervals after startDate. The interval type is the one the loan
		/// layouts keep in IntwlPrdtype: 1 months, 2 days, any other value years.
		/// </summary>
		public static DateTime getNextInterwalDate(DateTime startDate, int count, int interwalPeriodType)
		{
			switch (interwalPeriodType)
			{
				case 1:
					return startDate.AddMonths(count);
				case 2:
					return startDate.AddDays(count);
				default:
					return startDate.AddYears(count);
			}
		}

		#endregion

		#region numbers and SQL text

		/// <summary>
		/// The amount rounded to the given decimals, halves away from zero (0.50 rounds to 1).
		/// </summary>
		public static decimal roundToNearest(decimal amount, int decimals)
		{
			return Math.Round(amount, decimals, MidpointRounding.AwayFromZero);
		}

		/// <summary>
		/// A text for use inside a quoted SQL literal: each quote is doubled.
		/// </summary>
		public static string CleanString(string value)
		{
			if (value == null)
				return null;
			return value.Replace("'", "''");
		}

		/// <summary>
		/// A value as a SQL literal: 'text' with its quotes doubled, or NULL for null and DBNull.
		/// </summary>
		public static string dbNullCheck(object value)
		{
			if (value == null || value == DBNull.Value)
				return "NULL";
			return "'" + value.ToString().Replace("'", "''") + "'";
		}

		/// <summary>
		/// A value read back from the database as the given kind of text. QueryEnum.DateStr gives
		/// the date in Settings.queryDateFormat, unquoted, which DateTime.Parse and the SQL text
		/// both take; null and DBNull give NULL.
		/// </summary>
		public static string dbNullCheck(object value, QueryEnum queryType)
		{
			if (value == null || value == DBNull.Value)
				return "NULL";
			DateTime date = value is DateTime ? (DateTime)value : DateTime.Parse(value.ToString());
			return CleanDate(date);
		}

		#endregion

		#region links

		/// <summary>
		/// Links the rows of an entry to its master row before posting. The master row (the first
		/// row of masterTableName) gets the entry date in EDt. In every other table, each new row
		/// gets the master's key in masterKeyColumn and the master's LocID and PhID, and each new
		/// or changed row the entry date in EDt, where the table has those columns. Rows loaded
		/// with the entry keep their links; unchanged and deleted rows are left alone.
		/// </summary>
		public static void FillLink(DataSet ds, string masterTableName, string masterKeyColumn, DateTime entryDt)
		{
			DataTable masterTable = ds.Tables[masterTableName];
			DataRow masterRow = null;
			foreach (DataRow row in masterTable.Rows)
			{
				if (row.RowState == DataRowState.Deleted)
					continue;
				if (masterRow == null)
					masterRow = row;
				setLinkValue(row, "EDt", entryDt);
			}
			if (masterRow == null)
				return;

			foreach (DataTable table in ds.Tables)
			{
				if (table == masterTable)
					continue;
				foreach (DataRow row in table.Rows)
				{
					if (row.RowState == DataRowState.Added)
					{
						copyLinkValue(row, masterRow, masterKeyColumn);
						copyLinkValue(row, masterRow, "LocID");
						copyLinkValue(row, masterRow, "PhID");
					}
					if (row.RowState == DataRowState.Added || row.RowState == DataRowState.Modified)
						setLinkValue(row, "EDt", entryDt);
				}
			}
		}

		/// <summary>
		/// Links one detail row to its master row: linkColumn gets linkValue, LocID, EDt, PhID and
		/// TNo are copied from the master row (where both rows have the column) and SlNo gets
		/// slNo. The row may still be detached (from NewRow); every non-null link column is then
		/// set before it is added.
		/// </summary>
		public static void FillLink(DataRow row, DataRow masterRow, string linkColumn, string linkValue, int slNo)
		{
			setLinkValue(row, linkColumn, linkValue);
			copyLinkValue(row, masterRow, "LocID");
			copyLinkValue(row, masterRow, "EDt");
			copyLinkValue(row, masterRow, "PhID");
			copyLinkValue(row, masterRow, "TNo");
			setLinkValue(row, "SlNo", slNo);
		}

		/// <summary>
		/// Marks every row of the entry that has the flag column with the entry mode the loan was
		/// posted in (postEntryMode: billTypeSecurity, 1 by default).
		/// </summary>
		public static void fillEntryModeFlag(DataSet ds, int billTypeSecurity)
		{
			foreach (DataTable table in ds.Tables)
			{
				if (!table.Columns.Contains("flag"))
					continue;
				foreach (DataRow row in table.Rows)
				{
					if (row.RowState == DataRowState.Deleted)
						continue;
					setLinkValue(row, "flag", billTypeSecurity);
				}
			}
		}

		private static void copyLinkValue(DataRow row, DataRow masterRow, string column)
		{
			if (masterRow.Table.Columns.Contains(column))
				setLinkValue(row, column, masterRow[column]);
		}

		private static void setLinkValue(DataRow row, string column, object value)
		{
			if (!row.Table.Columns.Contains(column))
				return;
			if (value == null)
				value = DBNull.Value;
			object current = row[column];
			// Writing an equal value would still mark an unchanged row as modified.
			if (current.Equals(value) || (current != DBNull.Value && value != DBNull.Value
				&& current.ToString() == value.ToString()))
				return;
			row[column] = value;
		}

		#endregion
	}
}
