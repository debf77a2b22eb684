using System;
using System.Data;
using DataAccess;

namespace BusinessRules
{
	/// <summary>
	/// The account heads (table Account): their properties, names and number series, and the
	/// balance of an account from its vouchers.
	/// </summary>
	public class Account
	{
		/// <summary>The properties of an account head; an unknown head gives an empty model.</summary>
		public Common.Model.Account getAcProperties(string acmastID)
		{
			Common.Model.Account account = new Common.Model.Account();
			DataSet ds = BusinessHelper.readDataSet("SELECT * FROM Account WHERE AcMastId = @acmastId", "@acmastId", acmastID);
			if (ds.Tables[0].Rows.Count == 0)
				return account;
			DataRow row = ds.Tables[0].Rows[0];
			account.account = row["Account"].ToString();
			account.acactid = row["AcActId"].ToString();
			account.acsuperid = row["AcSuperId"].ToString();
			account.balsheet = Convert.ToInt32(row["BalSheet"]);
			account.hassubac = Convert.ToInt32(row["HasSubAc"]);
			account.linksub = Convert.ToInt32(row["LinkSub"]);
			account.inveffect = Convert.ToInt32(row["Inveffect"]);
			account.intToPr = Convert.ToInt32(row["IntToPr"]);
			account.intTrPrdType = Convert.ToInt32(row["IntTrPrdType"]);
			account.intwlPrd = Convert.ToInt32(row["IntwlPrd"]);
			account.intwlPrdtype = Convert.ToInt32(row["IntwlPrdtype"]);
			account.npaLnCode = row["NpaLnCode"].ToString();
			account.paySalDmdMastID = row["PaySalDmdMastId"].ToString();
			return account;
		}

		/// <summary>
		/// The balance (Cr - Dr) of the account acmastID in the vouchers of head acHeadID and
		/// sub-account acSubID, over every date; "#ALL" (or none) for locID or secID takes every
		/// location or section. A loan that is owed comes back negative.
		/// </summary>
		public decimal getTotAcBalance(string acmastID, object acHeadID, object acSubID, string locID, string secID)
		{
			return SubAccount.voucherTotal("Cr - Dr", "Voucher.AcMastId = @acmastId AND Voucher.AcHeadId = @acHeadId AND Voucher.AcSubId = @acSubId",
				locID, secID, "@acmastId", acmastID, "@acHeadId", Convert.ToString(acHeadID), "@acSubId", Convert.ToString(acSubID));
		}

		/// <summary>The account type (AcActId) of a head, such as "#LTL" or "#LCCL".</summary>
		public string getAcActIdByID(string acmastID)
		{
			return headValue("AcActId", acmastID);
		}

		/// <summary>The group (AcSuperId) of a head, such as "#ACMASLOANSASSET".</summary>
		public string getAcSuperIDByID(string acmastID)
		{
			return headValue("AcSuperId", acmastID);
		}

		/// <summary>The name of a head (Account).</summary>
		public string getAcNameByID(string acmastID)
		{
			return headValue("Account", acmastID);
		}

		/// <summary>The number series (Nomast) of the head's accounts at a location and section; empty when it has none.</summary>
		public string getNomastid(string acParentID, string locID, string secID)
		{
			return ParameterQuery.text("SELECT NomastId FROM Nomast WHERE AcMastId = @acmastId AND LocID = @locId AND SecID = @secId",
				"@acmastId", acParentID, "@locId", locID, "@secId", secID);
		}

		private static string headValue(string column, string acmastID)
		{
			return ParameterQuery.text("SELECT " + column + " FROM Account WHERE AcMastId = @acmastId", "@acmastId", acmastID);
		}
	}
}
