using System;
using System.Data;
using DataAccess;

namespace Common
{
	/// <summary>The vouchers of a bill (Billmast): the checks every bill takes, and what a bill has posted.</summary>
	public class Voucher
	{
		/// <summary>
		/// The checks common to every bill: it has a date, not past today (Settings.userInfo.today,
		/// when set), and at least one live voucher line, each with its account. Every failed check
		/// logs its message, on a new bill and a changed one alike. The BillExtra row holds only links here, so nothing in it is checked.
		/// </summary>
		public bool commonValidateBillmast(DataRow billmastRow, DataTable voucherTable, DataRow billExtraRow, ErrorData errorData, EntryEnum entry)
		{
			bool isValid = true;
			if (billmastRow["Dt"].ToString() == string.Empty)
				isValid &= logError(errorData, "Date is Blank, Enter the Date");
			else if (!string.IsNullOrEmpty(Settings.userInfo.today) && DateTime.Parse(billmastRow["Dt"].ToString()).Date > DateTime.Parse(Settings.userInfo.today).Date)
				isValid &= logError(errorData, "Future Date Entry is not allowed");
			DataRow[] lines = voucherTable.Select("R IS NULL OR R <> 5");
			if (lines.Length == 0)
				isValid &= logError(errorData, "No Voucher Entry, Enter the Amount");
			foreach (DataRow line in lines)
				if (line["AcMastId"].ToString() == string.Empty)
				{
					isValid &= logError(errorData, "Account is Blank in Voucher Entry");
					break;
				}
			return isValid;
		}

		/// <summary>
		/// What the bill has posted on the account so far (live voucher lines, Cr - Dr, the sign of
		/// the account balances): the amount a modified bill takes back before it posts again.
		/// </summary>
		public decimal getCurVoucherBalance(string billMastID, string acMastID, string acHeadID, string acSubID)
		{
			object balance = ParameterQuery.value("SELECT SUM(Cr - Dr) FROM Voucher WHERE R = 0 AND BillMastId = @billMastId"
				+ " AND AcMastId = @acMastId AND AcHeadId = @acHeadId AND AcSubId = @acSubId",
				"@billMastId", billMastID, "@acMastId", acMastID, "@acHeadId", acHeadID, "@acSubId", acSubID);
			return balance == null || balance == DBNull.Value ? 0 : Convert.ToDecimal(balance);
		}

		private static bool logError(ErrorData errorData, string message)
		{
			errorData.addError(string.Empty, message);
			return false;
		}
	}
}
