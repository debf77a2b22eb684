using System;
using System.Data;
using Common;
using Common.Model;

namespace DataAccess
{
	/// <summary>
	/// New numbers from the number master (Nomast). A series (NomastId) holds its entry type
	/// (0 automatic, 1 manual), prefix (Pfix), width of the running number (NoWidth), suffix (Sfix)
	/// and the last number it gave (LastNo). A number reads Pfix + Pzero + VcNo + Sfix, Pzero being
	/// the zeros that pad VcNo to NoWidth digits: Pfix "LN", NoWidth 5, VcNo 12 give "LN00012".
	/// An automatic number takes LastNo + 1 in the caller's transaction; a manual one keeps the
	/// Pfix, VcNo and Sfix typed on the entry and is only padded. The series has no periods, so
	/// the entry's date does not change the number.
	/// </summary>
	public class NomastDB
	{
		private const string payOrgNomastID = "#PAYORGMAST";

		/// <summary>Numbers a new account (Acmast row) from its series NomastId: Pfix, Pzero, Vcno, Sfix and Account.</summary>
		public void createNewAccountNumber(DataRow drAcMast, IDbTransaction tran, DataBase dataBase)
		{
			Number number = newNumber(drAcMast, "NomastId", tran);
			setNumber(drAcMast, number);
			drAcMast["Account"] = number.no;
		}

		/// <summary>Numbers a new transaction (a Billmast row, series NoMastId): Pfix, Pzero, Vcno, Sfix and numberColumn.</summary>
		public void createNewTransactionNumber(DataRow drMast, string numberColumn, string dateColumn, IDbTransaction tran, DataBase dataBase)
		{
			Number number = newNumber(drMast, "NoMastId", tran);
			setNumber(drMast, number);
			drMast[numberColumn] = number.no;
		}

		/// <summary>
		/// False when another live account under the same head (AcParentId) and series (NomastId)
		/// has the account number. A deletion and an account without a number are not checked.
		/// </summary>
		public bool validateDuplicateAccountNumber(DataRow drAcMast, EntryEnum entry, IDbTransaction tran, DataBase dataBase)
		{
			if (entry == EntryEnum.Delete || drAcMast["Account"].ToString() == string.Empty)
				return true;
			IDbCommand cmd = ParameterQuery.command(tran.Connection, tran, "SELECT COUNT(*) FROM Acmast WHERE R = 0"
				+ " AND AcParentId = @acParentId AND isnull(NomastId, '') = @nomastId AND Account = @account AND AcmastId <> @acmastId",
				"@acParentId", drAcMast["AcParentId"].ToString(), "@nomastId", drAcMast["NomastId"].ToString(),
				"@account", drAcMast["Account"].ToString(), "@acmastId", drAcMast["AcmastId"].ToString());
			return Convert.ToInt32(cmd.ExecuteScalar()) == 0;
		}

		/// <summary>
		/// The next number of a pay organisation's series, with the unit's branch prefix in front
		/// of the number as shown (no): the section's prefix, else the location's. The series is
		/// the same for every location and section.
		/// </summary>
		public Number newPayOrgNo(string noMastID, string locID, string secID, string brPfixOfLoc, string brPfixOfSec, IDbTransaction tran, DataBase dataBase)
		{
			Number number = new Number();
			return compose(number, takeNumber(number, noMastID, tran), brPfix(brPfixOfLoc, brPfixOfSec));
		}

		/// <summary>A pay organisation's number as typed, padded to the width of the pay-organisation series (#PAYORGMAST) if there is one.</summary>
		public Number newPayOrgNoByMannual(string brPfixOfLoc, string brPfixOfSec, string pfix, int vcNo, string sfix, IDbTransaction tran, DataBase dataBase)
		{
			Number number = new Number();
			number.noEntryType = 1;
			number.pPfix = pfix;
			number.vcNo = vcNo;
			number.sPfix = sfix;
			return compose(number, findSeries(payOrgNomastID, tran), brPfix(brPfixOfLoc, brPfixOfSec));
		}

		/// <summary>The key of a new pay organisation: its number as shown, which no other pay organisation has.</summary>
		public string getIdForOrgMast(Number pNumber)
		{
			return pNumber.no;
		}

		private Number newNumber(DataRow row, string nomastColumn, IDbTransaction tran)
		{
			string nomastID = row[nomastColumn].ToString();
			Number number = new Number();
			number.noEntryType = Convert.ToInt32(row["NoEntryType"]);
			if (number.noEntryType == 0)
				return compose(number, takeNumber(number, nomastID, tran), string.Empty);
			number.pPfix = row["Pfix"].ToString().Trim();
			number.vcNo = Convert.ToInt32(row["Vcno"]);
			number.sPfix = row["Sfix"].ToString().Trim();
			return compose(number, findSeries(nomastID, tran), string.Empty);
		}

		/// <summary>Gives the number the series' prefix, next running number and suffix; returns the series.</summary>
		private static DataRow takeNumber(Number number, string nomastID, IDbTransaction tran)
		{
			DataRow series = getSeries(nomastID, tran);
			number.pPfix = series["Pfix"].ToString().Trim();
			number.vcNo = takeNextNo(nomastID, tran);
			number.sPfix = series["Sfix"].ToString().Trim();
			return series;
		}

		private static void setNumber(DataRow row, Number number)
		{
			row["Pfix"] = number.pPfix;
			row["Pzero"] = number.pZero;
			row["Vcno"] = number.vcNo;
			row["Sfix"] = number.sPfix;
		}

		/// <summary>Pads the running number to the series' width and makes the number as shown.</summary>
		private static Number compose(Number number, DataRow series, string brPfix)
		{
			int width = series == null ? 0 : Convert.ToInt32(series["NoWidth"]);
			string vcNo = number.vcNo.ToString();
			number.pZero = vcNo.Length < width ? new string('0', width - vcNo.Length) : string.Empty;
			number.no = brPfix + number.pPfix + number.pZero + vcNo + number.sPfix;
			return number;
		}

		private static string brPfix(string brPfixOfLoc, string brPfixOfSec)
		{
			return string.IsNullOrEmpty(brPfixOfSec) ? (brPfixOfLoc ?? string.Empty) : brPfixOfSec;
		}

		private static DataRow getSeries(string nomastID, IDbTransaction tran)
		{
			DataRow series = findSeries(nomastID, tran);
			if (series == null)
				throw new Exception("NUMBER SERIES NOT FOUND: " + nomastID);
			return series;
		}

		private static DataRow findSeries(string nomastID, IDbTransaction tran)
		{
			DataTable table = ParameterQuery.rows(ParameterQuery.command(tran.Connection, tran,
				"SELECT * FROM Nomast WHERE NomastId = @nomastId", "@nomastId", nomastID));
			return table.Rows.Count == 0 ? null : table.Rows[0];
		}

		/// <summary>Raises the series' LastNo by one in the transaction (which holds the row till it ends) and returns it.</summary>
		private static int takeNextNo(string nomastID, IDbTransaction tran)
		{
			IDbCommand cmd = ParameterQuery.command(tran.Connection, tran,
				"UPDATE Nomast SET LastNo = LastNo + 1 WHERE NomastId = @nomastId", "@nomastId", nomastID);
			cmd.ExecuteNonQuery();
			cmd.CommandText = "SELECT LastNo FROM Nomast WHERE NomastId = @nomastId";
			return Convert.ToInt32(cmd.ExecuteScalar());
		}
	}
}
