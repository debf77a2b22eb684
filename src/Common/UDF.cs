using System;
using System.Data;

namespace Common
{
	/// <summary>
	/// Row-by-row calculations over report DataSets.
	/// </summary>
	public class UDF
	{
		/// <summary>
		/// Fills a running balance down the rows of the first table, in their order: each row's
		/// balance is the one before it plus Cr minus Dr (a null amount counts as 0), starting from
		/// openingBalance. Balances are credit-positive like the ledgers, so a loan runs negative;
		/// drCrColumn gets "CR" for a balance above 0 and "DR" otherwise. Example: opening -1000,
		/// rows Cr 300 and Dr 200 give -700 DR and -900 DR.
		/// </summary>
		public void runningBal(DataSet ds, string balanceColumn, string drCrColumn, decimal openingBalance)
		{
			decimal balance = openingBalance;
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				if (row.RowState == DataRowState.Deleted)
					continue;
				decimal dr = row["Dr"] == DBNull.Value ? 0 : Convert.ToDecimal(row["Dr"]);
				decimal cr = row["Cr"] == DBNull.Value ? 0 : Convert.ToDecimal(row["Cr"]);
				balance = balance + cr - dr;
				row[balanceColumn] = balance;
				row[drCrColumn] = balance > 0 ? "CR" : "DR";
			}
		}
	}
}
