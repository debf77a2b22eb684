using System;
using System.Collections.Generic;
using System.Data;
using Common;
using DataAccess;

namespace BusinessRules
{
	/// <summary>
	/// The sub-accounts (Acmast rows under their head AcParentId) and their balances. A balance is
	/// Cr - Dr of the live vouchers with the head as AcMastId and the sub-account as AcSubId, so a
	/// loan that is owed comes back negative. "#ALL" (or none) for a location or section takes every one.
	/// </summary>
	public class SubAccount
	{
		private const string subAcVouchers = "Voucher.AcMastId = @acParentId AND Voucher.AcSubId = @acmastId";

		/// <summary>The closing balance of the sub-account on the date.</summary>
		public decimal getAcSubClbal(string acmastID, string acParentID, string date, string locID, string secID)
		{
			return voucherTotal("Cr - Dr", subAcVouchers + " AND Voucher.Dt <= @dt", locID, secID,
				"@acParentId", acParentID, "@acmastId", acmastID, "@dt", DateTime.Parse(date));
		}

		/// <summary>The opening balance of the sub-account on the date: its vouchers before it.</summary>
		public decimal getAcSubOpbal(string acmastID, string acParentID, string fromDate, string locID, string secID)
		{
			return voucherTotal("Cr - Dr", subAcVouchers + " AND Voucher.Dt < @dt", locID, secID,
				"@acParentId", acParentID, "@acmastId", acmastID, "@dt", DateTime.Parse(fromDate));
		}

		/// <summary>The credits of the sub-account up to the date; every credit when date is null.</summary>
		public decimal getTotCr(string acParentID, string acmastID, string date)
		{
			if (date == null)
				return voucherTotal("Cr", subAcVouchers, null, null, "@acParentId", acParentID, "@acmastId", acmastID);
			return voucherTotal("Cr", subAcVouchers + " AND Voucher.Dt <= @dt", null, null,
				"@acParentId", acParentID, "@acmastId", acmastID, "@dt", DateTime.Parse(date));
		}

		/// <summary>
		/// The live sub-accounts of the condition (on AcSub.*) with their balance on the date as
		/// BAL, and AcmastId, AcParentId, Account.
		/// </summary>
		public DataSet getTotBalanceList(string condition, string date)
		{
			return BusinessHelper.readDataSet("SELECT AcSub.AcmastId, AcSub.AcParentId, AcSub.Account, ISNULL((SELECT SUM(Voucher.Cr - Voucher.Dr) FROM Voucher"
				+ " WHERE Voucher.AcMastId = AcSub.AcParentId AND Voucher.AcSubId = AcSub.AcmastId AND Voucher.R = 0 AND Voucher.Dt <= @dt), 0) AS BAL"
				+ " FROM Acmast AcSub WHERE AcSub.R = 0 AND " + condition, "@dt", DateTime.Parse(date));
		}

		/// <summary>
		/// The ledger from fromDate to toDate: the live voucher lines of the condition (on voucher.*
		/// and billmast.*) with their bill, one row a line, in orderBy order. ledgerType "2" is the
		/// line-wise ledger.
		/// </summary>
		public DataSet getAcSubLedger(string fromDate, string toDate, string locID, string secID, string condition, string orderBy, string ledgerType)
		{
			List<object> parameters = new List<object>(new object[] { "@fromDt", DateTime.Parse(fromDate), "@toDt", DateTime.Parse(toDate) });
			return BusinessHelper.readDataSet("SELECT billmast.BillMastId, billmast.BillNo, billmast.Dt, voucher.VoucherId, voucher.AcMastId, voucher.AcHeadId,"
				+ " voucher.AcSubId, voucher.Dr, voucher.Cr, voucher.Remark FROM voucher INNER JOIN billmast ON voucher.BillMastId = billmast.BillMastId"
				+ " WHERE voucher.R = 0 AND billmast.R = 0 AND billmast.Dt >= @fromDt AND billmast.Dt <= @toDt"
				+ unitFilter(locID, secID, parameters) + " AND " + condition + " ORDER BY " + orderBy, parameters.ToArray());
		}

		/// <summary>The account number (Account) of the sub-account.</summary>
		public string getAccountNo(string acmastID)
		{
			return subAcValue("Account", acmastID);
		}

		public string getLocID(string acmastID)
		{
			return subAcValue("LocID", acmastID);
		}

		public string getSecID(string acmastID)
		{
			return subAcValue("SecID", acmastID);
		}

		/// <summary>The customer (PartyMastId) of the sub-account; empty when it has none.</summary>
		public string getPartyMastID(string acmastID)
		{
			return new SubAccountDB().getPartyMastID(acmastID);
		}

		/// <summary>True when the customer of the account is a live party (PartyMast); else strError says why.</summary>
		public bool isValidParty(string partyMastID, DataRow acMastRow, EntryEnum entry, ref string strError)
		{
			object count = ParameterQuery.value("SELECT COUNT(*) FROM PartyMast WHERE PartyMastId = @partyMastId AND R = 0", "@partyMastId", partyMastID);
			if (Convert.ToInt32(count) > 0)
				return true;
			strError = "Customer not found, Select/Enter proper customer number";
			return false;
		}

		private static string subAcValue(string column, string acmastID)
		{
			return ParameterQuery.text("SELECT " + column + " FROM Acmast WHERE AcmastId = @acmastId", "@acmastId", acmastID);
		}

		/// <summary>The sum of amount over the live vouchers of the condition, at the location and section; 0 without any.</summary>
		internal static decimal voucherTotal(string amount, string condition, string locID, string secID, params object[] parameters)
		{
			List<object> values = new List<object>(parameters);
			object total = ParameterQuery.value("SELECT SUM(" + amount + ") FROM Voucher WHERE Voucher.R = 0 AND " + condition
				+ unitFilter(locID, secID, values), values.ToArray());
			return total == null || total == DBNull.Value ? 0 : Convert.ToDecimal(total);
		}

		private static string unitFilter(string locID, string secID, List<object> parameters)
		{
			string filter = string.Empty;
			if (!string.IsNullOrEmpty(locID) && locID != Constants.ALL_CONST)
			{
				filter += " AND Voucher.LocID = @locId";
				parameters.AddRange(new object[] { "@locId", locID });
			}
			if (!string.IsNullOrEmpty(secID) && secID != Constants.ALL_CONST)
			{
				filter += " AND Voucher.SecID = @secId";
				parameters.AddRange(new object[] { "@secId", secID });
			}
			return filter;
		}
	}
}
