using System;
using System.Data;
using Common.Model;

namespace BusinessRules
{
	/// <summary>The number series (Nomast) that number accounts and transactions.</summary>
	public class Nomast
	{
		/// <summary>
		/// The settings of a series: its entry type (0 automatic, 1 manual), prefix and suffix,
		/// and the last running number it gave. A series has no periods (as NomastDB numbers
		/// it), so they are the same on every date. An unknown series reads automatic and empty.
		/// </summary>
		public Number getNoConfig(string nomastID, DateTime dt)
		{
			Number number = new Number();
			DataSet ds = BusinessHelper.readDataSet("SELECT NoEntryType, Pfix, Sfix, LastNo FROM Nomast WHERE NomastId = @nomastId", "@nomastId", nomastID);
			if (ds.Tables[0].Rows.Count == 0)
				return number;
			DataRow row = ds.Tables[0].Rows[0];
			number.noEntryType = Convert.ToInt32(row["NoEntryType"]);
			number.pPfix = row["Pfix"].ToString().Trim();
			number.sPfix = row["Sfix"].ToString().Trim();
			number.vcNo = Convert.ToInt32(row["LastNo"]);
			return number;
		}
	}
}
