/*
 * Builds SQL text for loan status, balance, surety, pledge, address and ledger reports, runs it
 * through a new DataBase object on each call, and returns a DataSet, a decimal or a date string,
 * or fills a DataSet the caller passes in. Each query joins fixed views and tables to filter,
 * balance-condition and order fragments that callers supply. Those fragments must already be valid
 * SQL text, because only id arguments pass through sqlValue. Balances come from database scalar
 * functions whose names carry the Settings.dbFuncPfix prefix, mainly SubAcClBal. Many methods
 * accept the sentinel "#ALL" to skip a balance condition, or rewrite the placeholder
 * LEDGBALANCE.BAL in a caller's condition into that same SubAcClBal call. The class holds no
 * fields, so calls share nothing except the static Settings values they read.
 */
using System;
using System.Data;
using System.Data.Common;

using DataAccess;
using BusinessRules;
using Common;


namespace Loan.DAL
{
	/// <summary>
	/// Has no fields and no constructor logic, so each call stands alone and instances can be
	/// created freely. Every method creates its own DataBase object, and most open and dispose
	/// their own connection around a single ExecuteScalar or ExecuteDataset call.
	/// </summary>
	public class LoanStatusDB
	{

        #region "Helpers"

        /// <summary>
        /// Doubles every single quote so that an id can sit inside a quoted SQL literal: a'b
        /// becomes a''b, and a string with no quotes comes back unchanged. A null argument returns
        /// null, and C# turns that null into nothing when it is concatenated, so the query compares
        /// against the empty literal ''.
        /// </summary>
        private static string sqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion

		#region "Methods"
        #region "getTotDispAmount"

		/// <summary>
		/// Returns the total FulfillAmount in DispTrack for one AcmastId, counting only rows with R
		/// = 0 and T = 0. The result is a single decimal, or 0 when nothing matches.
		/// </summary>
		public decimal getTotDispAmount(string acmastID)
		{
			string strSql;
			object scalarValue;
			DataBase db = new DataBase();
			// The connection is taken before the SQL text is built. The using block below disposes
			// it after the scalar call, and it does so even if that call throws, because using
			// disposes in a finally.
			IDbConnection dbConnection = db.GetConnection();
            strSql = "SELECT Sum(FulfillAmount) AS FulfillAmount FROM DispTrack " + Settings.dbNoLockString + " WHERE AcmastId ='" + sqlValue(acmastID) + "' AND R = 0 And T =  0";
            using (dbConnection)
            {
                scalarValue = db.ExecuteScalar(dbConnection, CommandType.Text, strSql);
            }
            // SQL SUM over zero matching rows yields NULL rather than 0, so the DBNull.Value check
            // turns an account with no rows into 0. Any other value goes through ToString and
            // decimal.Parse, so a sum of 1250.50 comes back as 1250.50m.
            return (scalarValue == System.DBNull.Value ? new decimal(0) : decimal.Parse(scalarValue.ToString()));
		}


		#endregion

        #region "getTotIntTrtoprinceAmount"

		/// <summary>
		/// Sums Dr in VoLoanDetPr for one AcSubID, counting only rows with R = 0, TrIntPrince = 1
		/// and VoTrTypeID '#LNINTTOPRINCE'. It uses the same connect, scalar and DBNull-to-zero
		/// pattern as getTotDispAmount.
		/// </summary>
		public decimal getTotIntTrToPrinceAmount(string acsubID)
		{
			string strSql;
			object scalarValue;
			DataBase db = new DataBase();
			IDbConnection dbConnection = db.GetConnection();
			// The id is escaped through sqlValue, but the two flag tests and the type code are
			// fixed literals, so the caller has no way to change which transaction kind is summed.
			strSql = "SELECT Sum(Dr) AS Amount FROM VoLoanDetPr " + Settings.dbNoLockString + " WHERE AcSubID ='" + sqlValue(acsubID) + "' AND R = 0 " +
				" AND TrIntPrince = 1 AND VoTrTypeID ='#LNINTTOPRINCE'";
            using (dbConnection)
            {
                scalarValue = db.ExecuteScalar(dbConnection, CommandType.Text, strSql);
            }
            return (scalarValue == System.DBNull.Value ? new decimal(0) : decimal.Parse(scalarValue.ToString()));
		}

		#endregion

        #region "getTotRecoveryCharge trti princeAmount"

		/// <summary>
		/// Works like getTotIntTrToPrinceAmount, but it sums Dr for rows with TrIntPrince = 2 and
		/// VoTrTypeID '#V252'. An account with no such rows returns 0 through the same DBNull
		/// check.
		/// </summary>
		public decimal getTotRecoveryChargeTrToPrinceAmount(string acsubID)
		{
			string strSql;
			object scalarValue;
			DataBase db = new DataBase();
			IDbConnection dbConnection = db.GetConnection();
			strSql = "SELECT Sum(Dr) AS Amount FROM VoLoanDetPr " + Settings.dbNoLockString + " WHERE AcSubID ='" + sqlValue(acsubID) + "' AND R = 0 " +
				" AND TrIntPrince = 2 AND VoTrTypeID ='#V252'";
            using (dbConnection)
            {
                scalarValue = db.ExecuteScalar(dbConnection, CommandType.Text, strSql);
            }
            return (scalarValue == System.DBNull.Value ? new decimal(0) : decimal.Parse(scalarValue.ToString()));
		}

		#endregion
        #region "getLoanIssueDate"

		/// <summary>
		/// Returns the loan issue date from the database function LnIssueDt for one Loan row,
		/// called with that row's SancDt and the caller's statusDate, and passed through
		/// Common.Utility.CleanDate. It returns string.Empty when there is no result.
		/// </summary>
		public string getLoanIssueDate(string paraAcMastID, string statusDate)
		{
			string strSql;
			DataBase db;
			object scalarValue;
			IDbConnection dbConnection;

            // paraAcMastID is escaped, but statusDate goes into the quoted literal exactly as
            // given, so it must already be in a form the function accepts. The function name is
            // built by prefixing Settings.dbFuncPfix to LnIssueDt.
            strSql = "SELECT " + Settings.dbFuncPfix + "LnIssueDt(Loan.AcmastId,Loan.SancDt,'" + statusDate + "') AS LnIssueDt" +
                        "  FROM Loan WHERE Loan.AcmastId ='" + sqlValue(paraAcMastID) + "'";
			
			db = new DataBase();
			using (dbConnection = db.GetConnection())
			{
				scalarValue = db.ExecuteScalar(dbConnection, CommandType.Text, strSql);
			}
			// Both a null result and a DBNull result (the function returned NULL) map to
			// string.Empty, so callers test for an empty string and not for null. Any other value
			// is normalised by CleanDate before it is returned.
			return ((scalarValue == null || scalarValue == System.DBNull.Value) ? string.Empty : Common.Utility.CleanDate(scalarValue.ToString()));
		}

		#endregion

		#region "getVoLoanDetPrByCondi"


		/// <summary>
		/// Returns every VoLoanDetPr column for the rows that match filterString. filterString must
		/// be a complete predicate; "1=1" returns all rows.
		/// </summary>
		public DataSet getVoLoanDetPrByCondi(string filterString, string orderString)
		{
			string strSql;
            DataSet ds;
			DataBase db = new DataBase();
			IDbConnection dbConnection = db.GetConnection();
            // ORDER BY EffectDT is fixed, so effect date is always the first sort key, and
            // orderString can only add tie-breakers after it.
            strSql = " SELECT  VoLoanDetPr.* FROM VoLoanDetPr " + Settings.dbNoLockString + "" +
                " WHERE " + filterString + " ORDER BY EffectDT";
			// A null or empty orderString leaves the fixed sort alone; otherwise it follows a
			// comma. For example, "Tno" gives "ORDER BY EffectDT,Tno".
			if (orderString != null && orderString != string.Empty)
			{
				strSql = strSql + "," + orderString;
			}
            using (dbConnection)
            {
                ds = db.ExecuteDataset(dbConnection, CommandType.Text, strSql);
            }
			return ds;
		}


		#endregion

        #region "getSummerisedVoLoanDetPrByCondi"


        /// <summary>
        /// Collapses the VoLoanDetPr rows that match filterString into one row per EffectDt, with
        /// the Dr and Cr columns summed. For example, two rows on the same date with Dr 100 and Dr
        /// 50 give a single row with Dr 150.
        /// </summary>
        public DataSet getSummerisedVoLoanDetPrByCondi(string filterString, string orderString)
        {
            string strSql;
            DataSet ds;
            DataBase db = new DataBase();
            IDbConnection dbConnection = db.GetConnection();
            strSql = "SELECT EffectDt,SUM(VoLoanDetPr.Dr) As Dr, SUM(VoLoanDetPr.Cr) As Cr " +
                " FROM VoLoanDetPr " + Settings.dbNoLockString + "" +
                " WHERE " + filterString + " GROUP BY EffectDT ORDER BY EffectDT";
             // Any column appended here sorts grouped output, so it must be EffectDT itself or an
             // aggregate; under SQL grouping rules a plain column outside the GROUP BY makes the
             // query fail.
             if (orderString != null && orderString != string.Empty)
            {
                strSql = strSql + "," + orderString;
            }
            using (dbConnection)
            {
                ds = db.ExecuteDataset(dbConnection, CommandType.Text, strSql);
            }
            return ds;
        }


        #endregion
        #region "getLoanSurityLiabiltyBalanceStatusByCondi"

        /// <summary>
        /// Lists surety rows from SurityWithBaseLoan together with each one's negated closing
        /// balance, its instalment amount and its localised AcSubK name and address. The rows are
        /// filtered by paraCondition and, optionally, by a balance condition.
        /// </summary>
        public DataSet getLoanSurityHolderLiabiltyBalanceStatusByCondi(string paraCondition, string paraClBalDate, string paraBalCondi, string paraOrderString, string yrStartDt)
        {
            // A null, empty or "1=1" order string falls back to print order followed by the Pfix,
            // Vcno and Sfix number parts. "1=1" is accepted here because callers also use it as
            // the neutral filter.
            if (paraOrderString == null || paraOrderString == string.Empty || paraOrderString == "" || paraOrderString == "1=1")
            {
                paraOrderString = "SurityWithBaseLoan.PrintOrder,SurityWithBaseLoan.Pfix,SurityWithBaseLoan.Vcno,SurityWithBaseLoan.Sfix";
            }

            string strSql, strFinalSql;
            DataSet dataset;

            DataBase db;
            IDbConnection dbConnection;

            // The BAL column is ISNULL(SubAcClBal(...), 0) * -1, called with the row's AcmastId
            // and AcParentId, the closing date, the year start date and '#ALL' twice. A function
            // result of -800 therefore shows as BAL 800, and a NULL shows as 0.
            strSql = "SELECT SurityWithBaseLoan.*, ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(SurityWithBaseLoan.AcmastId, SurityWithBaseLoan.AcParentId,'";
            // AcSubK is left-joined on the language from Settings.generalSetting.lang (trimmed),
            // and PartyLang may be NULL or that same language. A surety with no translated row is
            // kept and gets NULL in the K columns.
            strSql = strSql + paraClBalDate + "','" + yrStartDt + "','#ALL','#ALL'),0)*-1 AS BAL, " +
                " ISNULL(" + Settings.dbFuncPfix + "LnInstAmt(SurityWithBaseLoan.AcmastId,'" + paraClBalDate + "'),0) AS LnInStAmt" +
                ", AcSubK.SaluteK, AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK " +
                " FROM SurityWithBaseLoan " + Settings.dbNoLockString + " LEFT OUTER JOIN AcSubK " + Settings.dbNoLockString +
                " ON SurityWithBaseLoan.AcMastId = AcSubK.AcMastId " +
                " AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() + "'" +
                " AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Settings.generalSetting.lang.Trim() + "') WHERE " + paraCondition;
            // The '#ALL' test is exact and case-sensitive and runs before any upper-casing, so
            // '#all' goes to the else branch and is treated as a condition.
            if (paraBalCondi == "#ALL")
            {
                strFinalSql = strSql + " ORDER BY " + paraOrderString;
            }
            else
            {
                // Upper-casing first lets callers write ledgbalance.bal in any case, but it also
                // upper-cases any quoted values inside the condition. The placeholder is then
                // swapped for the un-negated SubAcClBal call. For example, "LedgBalance.Bal < 0"
                // becomes "ISNULL(...SubAcClBal(...),0) < 0", which tests the raw function value
                // even though the BAL column shows it negated.
                paraBalCondi = paraBalCondi.ToUpper();
                paraBalCondi = paraBalCondi.Replace("LEDGBALANCE.BAL", "ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(SurityWithBaseLoan.AcmastId," +
                    "SurityWithBaseLoan.AcParentId,'" + paraClBalDate + "','" + yrStartDt + "','#ALL','#ALL'),0)");
                // The balance condition is joined to paraCondition with AND, so paraCondition must
                // be a bare predicate with no ORDER BY of its own.
                strFinalSql = strSql + " AND " + paraBalCondi + " ORDER BY " + paraOrderString;
            }

            db = new DataBase();
            using (dbConnection = db.GetConnection())
            {
                dataset = db.ExecuteDataset(dbConnection, CommandType.Text, strFinalSql);
            }
            return dataset;
        }


        /// <summary>
        /// Same shape as getLoanSurityHolderLiabiltyBalanceStatusByCondi, but it reads
        /// SurityNonMemViewAll and joins PartyMastK on PartyMastId for the localised names. BAL is
        /// again the negated SubAcClBal, and LnInStAmt comes from LnInstAmt at the closing date.
        /// </summary>
        public DataSet getLoanSurityHolderNonMemLiabiltyBalanceStatusByCondi(string paraCondition, string paraClBalDate, string paraBalCondi, string paraOrderString, string yrStartDt)
        {
            if (paraOrderString == null || paraOrderString == string.Empty || paraOrderString == "" || paraOrderString == "1=1")
            {
                paraOrderString = "SurityNonMemViewAll.Pfix,SurityNonMemViewAll.Vcno,SurityNonMemViewAll.Sfix";
            }

            string strSql, strFinalSql;
            DataSet dataset;

            DataBase db;
            IDbConnection dbConnection;

            strSql = "SELECT SurityNonMemViewAll.*, ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(SurityNonMemViewAll.AcmastId, SurityNonMemViewAll.AcParentId,'";
            // Because the SELECT has no SaluteK, the localised columns here are only the name and
            // address fields of PartyMastK. A surety without a PartyMastK row in the current
            // language still appears, with those columns NULL.
            strSql = strSql + paraClBalDate + "','" + yrStartDt + "','#ALL','#ALL'),0)*-1 AS BAL, " +
                " ISNULL(" + Settings.dbFuncPfix + "LnInstAmt(SurityNonMemViewAll.AcmastId,'" + paraClBalDate + "'),0) AS LnInStAmt" +
                ", PartyMastK.NameK, PartyMastK.PNameK, PartyMastK.Add1K, PartyMastK.Add2K, PartyMastK.Add3K, PartyMastK.PostK " +
                " FROM SurityNonMemViewAll " + Settings.dbNoLockString + " LEFT OUTER JOIN PartyMastK " + Settings.dbNoLockString +
                " ON SurityNonMemViewAll.PartyMastId = PartyMastK.PartyMastId " +
                " AND PartyMastK.Lang ='" + Settings.generalSetting.lang.Trim() + "'" +
                " AND (PartyMastK.Lang IS NULL OR PartyMastK.Lang ='" + Settings.generalSetting.lang.Trim() + "') WHERE " + paraCondition;
            if (paraBalCondi == "#ALL")
            {
                strFinalSql = strSql + " ORDER BY " + paraOrderString;
            }
            else
            {
                // As in the base-loan version, the condition is upper-cased and the placeholder
                // becomes the un-negated balance expression, this time built on
                // SurityNonMemViewAll's AcmastId and AcParentId.
                paraBalCondi = paraBalCondi.ToUpper();
                paraBalCondi = paraBalCondi.Replace("LEDGBALANCE.BAL", "ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(SurityNonMemViewAll.AcmastId," +
                    "SurityNonMemViewAll.AcParentId,'" + paraClBalDate + "','" + yrStartDt + "','#ALL','#ALL'),0)");
                strFinalSql = strSql + " AND " + paraBalCondi + " ORDER BY " + paraOrderString;
            }

            db = new DataBase();
            using (dbConnection = db.GetConnection())
            {
                dataset = db.ExecuteDataset(dbConnection, CommandType.Text, strFinalSql);
            }
            return dataset;
        }

        /// <summary>
        /// Lists sureties from SurityViewAll, each with its own account balance (SubAcClBal on
        /// AcSubId and AcHeadId, not negated), PartyMastK localised fields and AcSub details of the
        /// account the surety is attached to.
        /// </summary>
        public DataSet getNonLoanSurityHolderBalanceStatusByCondi(
            string paraCondition, string paraClBalDate, string paraBalCondi, string paraOrderString, string yrStartDt)
        {
            if (paraOrderString == null || paraOrderString == string.Empty || paraOrderString == "" || paraOrderString == "1=1")
            {
                paraOrderString = "SurityViewAll.Pfix,SurityViewAll.Vcno,SurityViewAll.Sfix";
            }

            string strSql, strFinalSql;
            DataSet dataset;

            DataBase db;
            IDbConnection dbConnection;

            // The columns are listed one by one instead of SurityViewAll.*, and AcParentName is
            // renamed MemAcParentName so that it does not clash with the AcSub.AcParentName
            // selected later.
            strSql = "SELECT SurityViewAll.SurityId, SurityViewAll.AcmastId, SurityViewAll.PartyMastId, SurityViewAll.AcHeadId, SurityViewAll.AcSubId, SurityViewAll.LocId, SurityViewAll.Account, " +
                " SurityViewAll.Prelation, SurityViewAll.Pname, SurityViewAll.DoorNo, SurityViewAll.Add1, SurityViewAll.Add2, SurityViewAll.Add3, SurityViewAll.post, SurityViewAll.PinCode," +
                " SurityViewAll.AcOpenDt, SurityViewAll.SecId, SurityViewAll.MobileNo, SurityViewAll.ResPhoneCode, SurityViewAll.ResPhoneNo, " +
                " SurityViewAll.sex, SurityViewAll.OfficePhoneCode, SurityViewAll.OfficePhoneNo, " +
                " SurityViewAll.AreaName, SurityViewAll.OccupationName, SurityViewAll.DesignationName, " +
                " SurityViewAll.BirthDt, SurityViewAll.CategoryName, " +
                " SurityViewAll.salute, " +
                " SurityViewAll.IsClosed, SurityViewAll.AcParentName AS MemAcParentName, " +
                " SurityViewAll.AcParentNameK, SurityViewAll.AcPfix, " +
                " SurityViewAll.PlaceName, SurityViewAll.Talukname, SurityViewAll.DistrictName," +
                " SurityViewAll.StateName, SurityViewAll.CountryName, SurityViewAll.PlaceNameK," +
                " SurityViewAll.TaluknameK, SurityViewAll.DistrictNameK, SurityViewAll.StateNameK," +
                " SurityViewAll.CountryNameK, SurityViewAll.PartyNo,  SurityViewAll.AreaNameK " +
                ",ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(SurityViewAll.AcSubId, SurityViewAll.AcHeadId,'";
            // The INNER JOIN to AcSub keeps only sureties whose AcmastId has an AcSub row with an
            // AcSuperId other than '#ACMASLOANSASSET'. A surety with several such AcSub rows
            // appears once for each of them.
            strSql = strSql + paraClBalDate + "','" + yrStartDt + "','#ALL','#ALL'),0) AS BAL, " +
                " PartyMastK.NameK, PartyMastK.PNameK, PartyMastK.Add1K, PartyMastK.Add2K, PartyMastK.Add3K, PartyMastK.PostK " +
            ", AcSub.ShortAc,AcSub.Account AS ParentAccount,AcSub.AcParentName, AcSub.MemShortAc,AcSub.Name "+
                " FROM SurityViewAll " + Settings.dbNoLockString + " LEFT OUTER JOIN PartyMastK " + Settings.dbNoLockString +
                " ON SurityViewAll.PartyMastId = PartyMastK.PartyMastId " +
                " AND PartyMastK.Lang ='" + Settings.generalSetting.lang.Trim() + "'" +
                " AND (PartyMastK.Lang IS NULL OR PartyMastK.Lang ='" + Settings.generalSetting.lang.Trim() + "')"+
            " INNER JOIN AcSub ON SurityViewAll.AcmastId = AcSub.AcMastId AND AcSub.AcSuperId <>'#ACMASLOANSASSET' "+
            " WHERE " + paraCondition;
            if (paraBalCondi == "#ALL")
            {
                strFinalSql = strSql + " ORDER BY " + paraOrderString;
            }
            else
            {
                // The placeholder is replaced by the un-negated balance on AcSubId and AcHeadId,
                // which is the same expression that feeds the BAL column, so here the condition
                // and the displayed BAL match in sign.
                paraBalCondi = paraBalCondi.ToUpper();
                paraBalCondi = paraBalCondi.Replace("LEDGBALANCE.BAL", "ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(SurityViewAll.AcSubId," +
                    "SurityViewAll.AcHeadId,'" + paraClBalDate + "','" + yrStartDt + "','#ALL','#ALL'),0)");
                strFinalSql = strSql + " AND " + paraBalCondi + " ORDER BY " + paraOrderString;
            }

            db = new DataBase();
            using (dbConnection = db.GetConnection())
            {
                dataset = db.ExecuteDataset(dbConnection, CommandType.Text, strFinalSql);
            }
            return dataset;
        }
        #endregion

        #region "getLoanPrincipleSummerisedTransaction"
        /// <summary>
        /// Returns one row per bill (Billmast) with the Dr and Cr of its VoLoanDetPr lines summed,
        /// along with voucher remark, cheque leaf number, description account names, bill type name
        /// and prefix, and narration. Rows are ordered by bill date and Tno.
        /// </summary>
        public DataSet getLoanPrincipleSummerisedTransaction(string paraCondition)
        {
            string strSql;
            DataSet dataset;
            DataBase db;
            IDbConnection dbConnection;
            string aliasSql;
            // aliasSql holds the Settings.dbNoLockString suffix and is appended after each table
            // name that takes it. VoucherBillType is the one table left without it.
            aliasSql = Settings.dbNoLockString;

            // Voucher is joined with R = 0 inside the ON clause, and Billmast is filtered to R = 0
            // and T = 0. The HAVING clause drops bills whose summed Dr and Cr are both 0; a bill
            // with Dr 0 and Cr 150 stays. Every non-aggregated column also appears in the GROUP
            // BY, so a bill that has two narration rows forms two groups.
            strSql = "SELECT Billmast.BillmastId, Billmast.Dt,BillMast.Tno, Billmast.BillNo, Billmast.LocId, Billmast.SecId, Billmast.UN,Billmast.UC, Billmast.mid, " +
                " ISNULL(SUM(VoLoanDetPr.Dr),0) As Dr, ISNULL(SUM(VoLoanDetPr.Cr),0) As Cr, Voucher.remark, Voucher.CqLeafNo, Account.Account, AcSub.ShortAc, " +
                " VoucherBillType.Name AS VcSubTypeName, VoucherBillType.Pfix AS VcSubTypePfix, " +
                " ISNULL(Narration.Narration,'') AS Narration " +
                " FROM  Billmast " + aliasSql + " INNER JOIN " +
                " VoLoanDetPr " + aliasSql + " ON Billmast.BillmastId = VoLoanDetPr.BillMastID INNER JOIN " +
                " Voucher " + aliasSql + " ON VoLoanDetPr.VoucherID = Voucher.VoucherId AND Voucher.R = 0 LEFT OUTER JOIN " +
                " AcSub " + aliasSql + " ON Voucher.descAcSubId = AcSub.AcMastId LEFT OUTER JOIN " +
                " Account " + aliasSql + " ON Voucher.DescAcMastId = Account.AcMastId INNER JOIN " +
                " VoucherBillType ON Billmast.VcTypeSubId = VoucherBillType.VoucherbilltypeId " +
                " LEFT OUTER JOIN Narration " + aliasSql + " ON Billmast.BillmastId = Narration.BillmastId" +
                " WHERE Billmast.R = 0 AND Billmast.T = 0 AND " + paraCondition +
                " GROUP BY Billmast.BillmastId, Billmast.Dt,BillMast.Tno,Billmast.BillNo, Billmast.LocId, Billmast.SecId, Billmast.UN,Billmast.UC, Billmast.mid, Voucher.remark, Voucher.CqLeafNo, Account.Account, AcSub.ShortAc, " +
                " VoucherBillType.Name,VoucherBillType.Pfix,Narration.Narration " +
                " HAVING ((ISNULL(SUM(VoLoanDetPr.Cr),0) <> 0 OR ISNULL(SUM(VoLoanDetPr.Dr),0) <> 0))" +
                " Order By Billmast.Dt,BillMast.Tno";

            db = new DataBase();
            using (dbConnection = db.GetConnection())
            {
                dataset = db.ExecuteDataset(dbConnection, CommandType.Text, strSql);
            }
            return dataset;
        }


        #endregion

        #region "getLoanMastStatusByCondi"

        /// <summary>
        /// Main loan status query. It selects LoanViewAll with balance, instalment, highest EMI,
        /// caste, security type, localised name, note and bank branch columns, wraps that in a
        /// derived table named LnMastAllWithBal, and then adds issue date and issue amount columns
        /// that depend on the computed Bal. The rows are sorted by the caller's order string.
        /// </summary>
        public DataSet getLoanMastStatusByCondi(string filterCondiString, string balCondiString, string statusDate, string orderString, LnStatusConfig lnStatusConfig, int into1PM, string yrStartDt)
        {
            // Unlike the surety methods this does not test for "", but "" already equals
            // string.Empty, so the same three cases fall back to the default order.
            if (orderString == null || orderString == string.Empty || orderString == "1=1")
            {
                orderString = "LoanViewAll.AcParentid,LoanViewAll.BrPfix,LoanViewAll.PrintOrder,LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }

            // The outer query can see only the derived table, so every LoanViewAll prefix in the
            // order string is renamed after upper-casing. For example, "LoanViewAll.Pfix" becomes
            // "LOANVIEWALL.PFIX" and then "LnMastAllWithBal.PFIX". A key qualified with any other
            // table cannot resolve outside the derived table.
            orderString = orderString.ToUpper();
            orderString = orderString.Replace("LOANVIEWALL", "LnMastAllWithBal");

            string strSql, loanBalSql;

            DataSet ds;
            DataBase db;
            IDbConnection dbConnection;

            // into1PM is concatenated as a plain integer multiplier on the SubAcClBal result. With
            // into1PM = -1 and a function result of -500, BAL is 500; with 1 it stays -500.
            // LnInstAmt and getMaxEMIAmt are each wrapped in ISNULL so that missing values read as
            // 0.
            strSql = "SELECT LoanViewAll.*,LoanViewAll.Eccno as refNo,plcodemast.plcodename  as lnSequrityType,allmast.name as CastName, " +
                " ISNULL(" + Settings.dbFuncPfix + "LnInstAmt(LoanViewAll.AcmastId,'" + statusDate + "'),0) AS LnInStAmt, " +
                          " ISNULL(" + Settings.dbFuncPfix + "getMaxEMIAmt(LoanViewAll.AcmastId,'" + statusDate + "','#ALL','#All'),0) AS MAxEMIAmt, " +
                          " ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + statusDate + "','" + yrStartDt + "','#ALL','#ALL') " +
                " ,0) * " + into1PM + " AS BAL, " +
                " AcSubK.SaluteK, AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK,AcNote.Note ";

            // lnStatusConfig must not be null here. The helper adds the real loan action columns
            // when showLnAction is set, and otherwise adds placeholder columns in their place, so
            // the result set has the same shape either way.
            if (lnStatusConfig.showLnAction)
            {
                strSql = strSql + "," + LoanDALHelper.addLoanActionColsToSqlString("LoanViewAll.AcmastId", null, null);
            }
            else
            {
                strSql = strSql + "," + LoanDALHelper.addDummyLoanActionColsToSqlString();
            }
            strSql = strSql + ",OrgBrMastAll.BRName AS BankBranchName,OrgBrMastAll.OrgName As BankName ";
            // When aiscustomerID is "5", three extra columns are added. They name the aliases
            // shgCircle, shgcentre and ShgAnimator, which are joined only by the matching block
            // further down, so the two blocks must change together.
            if (Common.Settings.companyInfo.aiscustomerID == "5")
            {
                strSql = strSql + ",shgCircle.Code as CircleCode, shgcentre.Name as ShgCentreName," +
                                " ShgAnimator.Name as ShgAnimatorName  ";
            }

               // Every join here is a LEFT join, so a loan with no security code, caste,
               // translation, bank branch or note is still returned, with NULL in those columns.
               // AcNote is limited to r = 0 and T = 0, and more than one live note per loan
               // repeats the loan row.
               strSql +=  " FROM LoanViewAll " + Settings.dbNoLockString +
                " left join plcodemast " + Settings.dbNoLockString +
                " on loanviewAll.securitytype = plcodemast.intcode " +
                " and PLEntityId ='#LOANSECURITY' and plcodemast.type = 2 " +
                " Left join allmast  " + Settings.dbNoLockString +
                " on loanviewAll.CasteId = allmast.allmastid " +
                " LEFT OUTER JOIN AcSubK " + Settings.dbNoLockString +
                " ON LoanViewAll.AcMastId = AcSubK.AcMastId " +
                " AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() + "'" +
    " AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Settings.generalSetting.lang.Trim() + "')" +
          " LEFT OUTER JOIN  OrgBrMastAll " +
               "ON LoanViewAll.OrgBrMastId = OrgBrMastAll.OrgBrMastId " +
                           "LEFT OUTER JOIN AcNote"+
            "  on LoanViewAll.Acmastid = AcNote.AcMastId  and acnote.r =0 and AcNote.T= 0 ";
            // This join block is added under the same aiscustomerID test as the extra columns
            // above, because without it the SELECT would refer to tables that are not in the FROM
            // clause.
            if (Common.Settings.companyInfo.aiscustomerID == "5")
            {
                strSql = strSql + " LEFT JOIN ShgCircle on loanviewall.ShgCircleID = shgCircle.ShgCircleID " +
                    " left join  shgCentre on shgCirCle.ShgCentreid = shgCentre.ShgCentreID " +
                     " left join acmast as ShgAnimator on shgcircle.AnimatorAcSubid = ShgAnimator.acmastid ";
            }
            strSql = strSql + " WHERE " + filterCondiString;

            // Unlike the surety methods, the condition is not upper-cased here, so only the exact
            // upper-case text LEDGBALANCE.BAL is replaced. The replacement multiplies by -1, so
            // "LEDGBALANCE.BAL > 0" keeps loans whose function value is negative.
            if (balCondiString != "#ALL")
            {
                balCondiString = balCondiString.Replace("LEDGBALANCE.BAL", "ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" +
                    statusDate + "','" + yrStartDt + "','#ALL','#ALL'),0) * -1");

                strSql = strSql + " AND " + balCondiString;
            }


            // Wrapping the filtered select as a derived table is what lets the outer query pass
            // each row's already computed Bal into GetIssuedtForBal and GetIssueAmtForBal, without
            // calling SubAcClBal a second time.
            strSql = "(" + strSql + ") AS LnMastAllWithBal";

            // For rows with ACACTID '#LCCL', the issue date comes from GetIssuedtForBal using Bal
            // and LocSec.bookbegindt, and CCLIssueAmt from GetIssueAmtForBal. Every other row uses
            // LnIssueDt and gets CCLIssueAmt 0. The INNER JOIN to LocSec with R = 0 drops any loan
            // whose LocId has no live LocSec row.
            loanBalSql = "SELECT LnMastAllWithBal.*, (CASE WHEN LnMastAllWithBal.ACACTID = '#LCCL' THEN " +
                    Settings.dbFuncPfix + "GetIssuedtForBal(LnMastAllWithBal.acmastid,'" + statusDate + "',LnMastAllWithBal.Bal,LocSec.bookbegindt) ELSE " +
                    Settings.dbFuncPfix + "LnIssueDt(LnMastAllWithBal.AcmastId,LnMastAllWithBal.SancDt,'" + statusDate + "') END) AS LnIssueDt" +
                 ",  (CASE WHEN LnMastAllWithBal.ACACTID = '#LCCL' THEN " +
                    Settings.dbFuncPfix + "GetIssueAmtForBal(LnMastAllWithBal.acmastid,'" + statusDate + "',LnMastAllWithBal.Bal) ELSE 0 END) AS CCLIssueAmt" +
                    "  FROM " + strSql + " INNER JOIN LocSec " +
                    Settings.dbNoLockString + " ON LnMastAllWithBal.LocId = LocSec.LocSecId AND LocSec.R = 0 " +
                    " ORDER BY " + orderString; 


            db = new DataBase();
            using (dbConnection = db.GetConnection())
            {
                ds = db.ExecuteDataset(dbConnection, CommandType.Text, loanBalSql);
            }
            return ds;
        }
        #endregion
        #region "getCIBILMastWithBaseLoanReport"

        /// <summary>
        /// Builds a per-loan extract with fixed column names for a credit-bureau style report.
        /// Identity, contact, address and account fields come from LoanViewAll, and several fields
        /// are constants or empty strings. Like getLoanMastStatusByCondi, it wraps the query in
        /// LnMastAllWithBal and adds the issue date and issue amount columns.
        /// </summary>
        public DataSet getLoanMastStatusByCondiCIBIL(string filterCondiString, 
            string balCondiString, string statusDate, string orderString, LnStatusConfig lnStatusConfig, int into1PM, string yrStartDt)
        {
            if (orderString == null || orderString == string.Empty || orderString == "1=1")
            {
                orderString = "LoanViewAll.AcParentid,LoanViewAll.BrPfix,LoanViewAll.PrintOrder,LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }

            orderString = orderString.ToUpper();
            orderString = orderString.Replace("LOANVIEWALL", "LnMastAllWithBal");
            string strSql, loanBalSql;

            DataSet ds;
            DataBase db;
            IDbConnection dbConnection;

            // Columns such as passPortIssueDate, EmailID2 and the second address set are emitted
            // as empty strings, and StateCode1, AddressCategory1, AccountType and
            // OwnershipIndicator are the same constants on every row. The phone columns join code
            // and number with +, which in T-SQL yields NULL when either part is NULL. MemberNO is
            // the trimmed member account prefix followed by the trimmed member number.
            strSql = "SELECT LoanViewAll.Name,LoanViewAll.BirthDt,LoanViewAll.Sex,LoanViewAll.Panno, "+
                "LoanViewAll.PassPortNo,'' as passPortIssueDate,'' as PassportExpiryDate, "+
                "LoanViewAll.VoterIdNo,LoanViewAll.DLNo,''DrivingLicenceExpDt,LoanViewAll.RationCrdNo, "+
                "'' as UniversalIdNumber,LoanViewAll.MobileNo,LoanViewAll.ResPhoneCode+LoanViewAll.ResPhoneNo as TelephoneNoResidence,"+
                "LoanViewAll.officePhoneCode+LoanViewAll.OfficePhoneNo as TelephoneNoOffice,'' as ExtensionOffice," +
                "'' as TelephoneNoPther,'' as ExtensionOther,Email as EmailID1,''as EmailID2, "+
                "isnull(LoanViewAll.DoorNo,'') address1,isnull(LoanViewAll.add1,'') as Address2 "+
                ",isnull(LoanViewAll.add2,'')as Address3,isnull(LoanViewAll.add3,'') as Address4,isnull(LoanViewAll.Post ,'') as Address5, "+
                "29 as StateCode1,+isnull(LoanViewAll.pincode,'') as PinCode1,1 as AddressCategory1,'' as ResidenceCode1, " +
            "'' as StateCode2,'' as PinCode2,''As AddressCategory2,'' as ResidenceCode2, LoanViewAll.PartyNo,"+
                "ltrim(rtrim(isnull(LoanViewAll.memacpfix,''))) + ltrim(rtrim(isnull(LoanViewAll.memberno,''))) AS MemberNO, "+
                "LoanViewAll.Account as CurrNewAccountNo,2 as AccountType,1 AS OwnershipIndicator,"+
                "LoanViewAll.AcOpenDt as DateOpened, LoanViewAll.Dt as DateofLastPayment,'' as DateClosed,'' as DateReported," +
                "LoanViewAll.SancAmt,LoanViewAll.Eccno as refNo, plcodemast.plcodename  as lnSequrityType, " +
                " ISNULL(" + Settings.dbFuncPfix + "LnInstAmt(LoanViewAll.AcmastId,'" + statusDate + "'),0) AS LnInStAmt, " +
                          " ISNULL(" + Settings.dbFuncPfix + "getMaxEMIAmt(LoanViewAll.AcmastId,'" + statusDate + "','#ALL','#All'),0) AS MAxEMIAmt, " +
             " ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + statusDate + "','" + yrStartDt + "','#ALL','#ALL') " +
                " ,0) * " + into1PM + " AS BAL,  " +
             "LoanViewAll.LocID ,LoanViewAll.AcActID,loanViewall.AcMastID,loanviewall.SancDt,loanviewall.AcParentid, " +
             " LoanViewAll.BrPfix,LoanViewAll.PrintOrder,LoanViewAll.Pfix,LoanViewAll.VcNo,LoanViewAll.Sfix,LoanViewAll.AcSuperId ";


            // The loan action columns are always added here, whatever lnStatusConfig says, so this
            // extract has a fixed column set.
            strSql = strSql + "," + LoanDALHelper.addLoanActionColsToSqlString("LoanViewAll.AcmastId", null, null);


            // Only the security-type code table is joined. This extract has no caste, translation,
            // note or branch columns.
            strSql = strSql + " FROM LoanViewAll " + Settings.dbNoLockString +
                " left join plcodemast " + Settings.dbNoLockString +
                " on loanviewAll.securitytype = plcodemast.intcode " +
                " and PLEntityId ='#LOANSECURITY' and plcodemast.type = 2 " ;                        

            strSql = strSql + " WHERE " + filterCondiString;

            // The balance placeholder is handled the same way as in getLoanMastStatusByCondi: it
            // is case-sensitive, uses the negated SubAcClBal expression, and is skipped for
            // "#ALL".
            if (balCondiString != "#ALL")
            {
                balCondiString = balCondiString.Replace("LEDGBALANCE.BAL", "ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" +
                    statusDate + "','" + yrStartDt + "','#ALL','#ALL'),0) * -1");

                strSql = strSql + " AND " + balCondiString;
            }


            // The outer query needs LocId, AcActID, AcMastID, SancDt and Bal from the derived
            // table, which is why the inner SELECT lists those columns explicitly, together with
            // the numbering columns used by the default sort.
            strSql = "(" + strSql + ") AS LnMastAllWithBal";

            loanBalSql = "SELECT LnMastAllWithBal.*, (CASE WHEN LnMastAllWithBal.ACACTID = '#LCCL' THEN " +
                    Settings.dbFuncPfix + "GetIssuedtForBal(LnMastAllWithBal.acmastid,'" + statusDate + "',LnMastAllWithBal.Bal,LocSec.bookbegindt) ELSE " +
                    Settings.dbFuncPfix + "LnIssueDt(LnMastAllWithBal.AcmastId,LnMastAllWithBal.SancDt,'" + statusDate + "') END) AS LnIssueDt" +
                 ",  (CASE WHEN LnMastAllWithBal.ACACTID = '#LCCL' THEN " +
                    Settings.dbFuncPfix + "GetIssueAmtForBal(LnMastAllWithBal.acmastid,'" + statusDate + "',LnMastAllWithBal.Bal) ELSE 0 END) AS CCLIssueAmt" +
                    "  FROM " + strSql + " INNER JOIN LocSec " +
                    Settings.dbNoLockString + " ON LnMastAllWithBal.LocId = LocSec.LocSecId AND LocSec.R = 0 " +
                    " ORDER BY " + orderString; 


            db = new DataBase();
            using (dbConnection = db.GetConnection())
            {
                ds = db.ExecuteDataset(dbConnection, CommandType.Text, loanBalSql);
            }
            return ds;
        }

        #endregion
        #region "getCIBILClosedMastWithBaseLoanReport"

        /// <summary>
        /// Same extract as getLoanMastStatusByCondiCIBIL, limited to loans whose linked Billmast
        /// date falls between strCloseFromDt and strCloseToDt inclusive. That Billmast date is
        /// returned under the alias DateClosed.
        /// </summary>
        public DataSet getClosedLoanMastStatusByCondiCIBIL(string filterCondiString, string balCondiString, string statusDate, string orderString, LnStatusConfig lnStatusConfig, int into1PM, string yrStartDt, string strCloseFromDt, string strCloseToDt)
        {
            if (orderString == null || orderString == string.Empty || orderString == "1=1")
            {
                orderString = "LoanViewAll.AcParentid,LoanViewAll.BrPfix,LoanViewAll.PrintOrder,LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }

            orderString = orderString.ToUpper();
            orderString = orderString.Replace("LOANVIEWALL", "LnMastAllWithBal");
            string strSql, loanBalSql;

            DataSet ds;
            DataBase db;
            IDbConnection dbConnection;

            strSql = "SELECT LoanViewAll.Name,LoanViewAll.BirthDt,LoanViewAll.Sex,LoanViewAll.Panno, " +
                "LoanViewAll.PassPortNo,'' as passPortIssueDate,'' as PassportExpiryDate, " +
                "LoanViewAll.VoterIdNo,LoanViewAll.DLNo,''DrivingLicenceExpDt,LoanViewAll.RationCrdNo, " +
                "'' as UniversalIdNumber,LoanViewAll.MobileNo,LoanViewAll.ResPhoneCode+LoanViewAll.ResPhoneNo as TelephoneNoResidence," +
                "LoanViewAll.officePhoneCode+LoanViewAll.OfficePhoneNo as TelephoneNoOffice,'' as ExtensionOffice," +
                "'' as TelephoneNoPther,'' as ExtensionOther,Email as EmailID1,''as EmailID2, " +
                "isnull(LoanViewAll.DoorNo,'') address1,isnull(LoanViewAll.add1,'') as Address2 " +
                ",isnull(LoanViewAll.add2,'')as Address3,isnull(LoanViewAll.add3,'') as Address4,isnull(LoanViewAll.Post ,'') as Address5, " +
                "29 as StateCode1,+isnull(LoanViewAll.pincode,'') as PinCode1,1 as AddressCategory1,'' as ResidenceCode1, " +
            "'' as StateCode2,'' as PinCode2,''As AddressCategory2,'' as ResidenceCode2, LoanViewAll.PartyNo," +
                "ltrim(rtrim(isnull(LoanViewAll.memacpfix,''))) + ltrim(rtrim(isnull(LoanViewAll.memberno,''))) AS MemberNO, " +
                "LoanViewAll.Account as CurrNewAccountNo,2 as AccountType,1 AS OwnershipIndicator," +
                "LoanViewAll.AcOpenDt as DateOpened, LoanViewAll.Dt as DateofLastPayment,BillMAst.Dt as DateClosed,'' as DateReported," +
                "LoanViewAll.SancAmt,LoanViewAll.Eccno as refNo, plcodemast.plcodename  as lnSequrityType, " +
                " ISNULL(" + Settings.dbFuncPfix + "LnInstAmt(LoanViewAll.AcmastId,'" + statusDate + "'),0) AS LnInStAmt, " +
                          " ISNULL(" + Settings.dbFuncPfix + "getMaxEMIAmt(LoanViewAll.AcmastId,'" + statusDate + "','#ALL','#All'),0) AS MAxEMIAmt, " +
             " ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + statusDate + "','" + yrStartDt + "','#ALL','#ALL') " +
                " ,0) * " + into1PM + " AS BAL,  " +
             "LoanViewAll.LocID ,LoanViewAll.AcActID,loanViewall.AcMastID,loanviewall.SancDt,loanviewall.AcParentid, " +
             " LoanViewAll.BrPfix,LoanViewAll.PrintOrder,LoanViewAll.Pfix,LoanViewAll.VcNo,LoanViewAll.Sfix,LoanViewAll.AcSuperId ";


            strSql = strSql + "," + LoanDALHelper.addLoanActionColsToSqlString("LoanViewAll.AcmastId", null, null);


            // The INNER JOIN to billmast on LoanViewAll.billmastid drops any loan without a linked
            // bill, so only loans that have a bill row can appear.
            strSql = strSql + " FROM LoanViewAll " + Settings.dbNoLockString +
                " left join plcodemast " + Settings.dbNoLockString +
                " on loanviewAll.securitytype = plcodemast.intcode " +
                " and PLEntityId ='#LOANSECURITY' and plcodemast.type = 2 " +

                " inner join billmast on loanviewall.billmastid = billmast.billmastid" ;

            // Both range dates are inserted into quoted literals without being cleaned, and the
            // comparisons are >= and <=, so bills dated exactly on either end date are included.
            strSql = strSql + " WHERE " + filterCondiString + " and " +                
                " BillMast.Dt>='" + strCloseFromDt + "' and BillMAst.Dt<= '" + strCloseToDt + "'";

            // The balance condition is not applied in this variant. After filterCondiString and
            // the date range, the query goes straight into the LnMastAllWithBal wrapper.
            strSql = "(" + strSql + ") AS LnMastAllWithBal";

            loanBalSql = "SELECT LnMastAllWithBal.*, (CASE WHEN LnMastAllWithBal.ACACTID = '#LCCL' THEN " +
                    Settings.dbFuncPfix + "GetIssuedtForBal(LnMastAllWithBal.acmastid,'" + statusDate + "',LnMastAllWithBal.Bal,LocSec.bookbegindt) ELSE " +
                    Settings.dbFuncPfix + "LnIssueDt(LnMastAllWithBal.AcmastId,LnMastAllWithBal.SancDt,'" + statusDate + "') END) AS LnIssueDt" +
                 ",  (CASE WHEN LnMastAllWithBal.ACACTID = '#LCCL' THEN " +
                    Settings.dbFuncPfix + "GetIssueAmtForBal(LnMastAllWithBal.acmastid,'" + statusDate + "',LnMastAllWithBal.Bal) ELSE 0 END) AS CCLIssueAmt" +
                    "  FROM " + strSql + " INNER JOIN LocSec " +
                    Settings.dbNoLockString + " ON LnMastAllWithBal.LocId = LocSec.LocSecId AND LocSec.R = 0 " +
                    " ORDER BY " + orderString; 

            db = new DataBase();
            using (dbConnection = db.GetConnection())
            {
                ds = db.ExecuteDataset(dbConnection, CommandType.Text, loanBalSql);
            }
            return ds;
        }

        #endregion
        #region "getLoanMastStatusWithMemDetailsByCondi"

        /// <summary>
        /// Loan status rows joined to PartyMem so that each row carries a member name (MemName).
        /// The query is not wrapped in a derived table, so the caller's order string is used with
        /// its original LoanViewAll prefixes.
        /// </summary>
        public DataSet getLoanMastStatusWithMemDetailsByCondi(string filterCondiString, string balCondiString, string statusDate, string orderString, LnStatusConfig lnStatusConfig, int into1PM, string yrStartDt)
        {
            if (orderString == null || orderString == string.Empty || orderString == "" || orderString == "1=1")
            {
                orderString = "LoanViewAll.BrPfix,LoanViewAll.PrintOrder,LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }

            string strSql;

            DataSet ds;
            DataBase db;
            IDbConnection dbConnection;

            // In this method LnIssueDt is always the plain LnIssueDt function, with no '#LCCL'
            // branch. BAL uses into1PM as its multiplier, the same as in getLoanMastStatusByCondi.
            strSql = "SELECT LoanViewAll.*,LoanViewAll.Eccno as refNo,plcodemast.plcodename  as lnSequrityType,allmast.name as CastName, " + Settings.dbFuncPfix + "LnIssueDt(LoanViewAll.AcmastId,LoanViewAll.SancDt,'" + statusDate + "') AS LnIssueDt" +
                " ,ISNULL(" + Settings.dbFuncPfix + "LnInstAmt(LoanViewAll.AcmastId,'" + statusDate + "'),0) AS LnInStAmt, ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + statusDate + "','" + yrStartDt + "','#ALL','#ALL')" +
                " ,0) * " + into1PM + " AS BAL, " +
                " AcSubK.SaluteK, AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK"+
            " ,PartyMem.Name As MemName ";


            if (lnStatusConfig.showLnAction)
            {
                strSql = strSql + "," + LoanDALHelper.addLoanActionColsToSqlString("LoanViewAll.AcmastId", null, null);
            }
            else
            {
                strSql = strSql + "," + LoanDALHelper.addDummyLoanActionColsToSqlString();
            }

            // PartyMem is left-joined on PartyMastId with r = 0, so a party with several live
            // member rows returns the loan once per member, and a party with none returns it once
            // with MemName NULL.
            strSql = strSql + " FROM LoanViewAll " + Settings.dbNoLockString + " " +
                 " left join plcodemast " + Settings.dbNoLockString +
                        " on loanviewAll.securitytype = plcodemast.intcode " +
                        " and PLEntityId ='#LOANSECURITY' and plcodemast.type = 2 " +
                                    " Left join allmast  " + Settings.dbNoLockString +
                        " on loanviewAll.CasteId = allmast.allmastid " +
                " LEFT OUTER JOIN AcSubK " + Settings.dbNoLockString +
                " ON LoanViewAll.AcMastId = AcSubK.AcMastId " +
                " AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() + "'" +
      " AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Settings.generalSetting.lang.Trim() + "') " +
      " Left Join PartyMem  on LoanViewAll.PartyMastId = PartyMem.PartyMastId and PartyMem.r = 0 " +
      " WHERE " + filterCondiString;

            // When the balance condition is "#ALL", the ORDER BY goes straight after the filter.
            // Otherwise the placeholder becomes the negated SubAcClBal expression, is ANDed in,
            // and only then is the ORDER BY appended.
            if (balCondiString == "#ALL")
            {
                strSql = strSql + " ORDER BY " + orderString;
            }
            else
            {
                balCondiString = balCondiString.Replace("LEDGBALANCE.BAL", "ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" +
                    statusDate + "','" + yrStartDt + "','#ALL','#ALL'),0) * -1");

                strSql = strSql + " AND " + balCondiString + " ORDER BY " + orderString;
            }

            db = new DataBase();
            using (dbConnection = db.GetConnection())
            {
                ds = db.ExecuteDataset(dbConnection, CommandType.Text, strSql);
            }
            return ds;
        }
        #endregion

        #region "getLoanMastStatusByPartMastId"

        /// <summary>
        /// Returns the loans of one party whose balance at statusDate is not zero, with BAL shown
        /// negated. strExtraFilterString is optional, and the caller's order string falls back to
        /// the branch and numbering sort.
        /// </summary>
        public DataSet getLoanMastStatusByPartMastId(string strPartyMastId, string statusDate, string orderString, string yrStartDt, string strExtraFilterString)
        {
            if (orderString == null || orderString == string.Empty || orderString == "1=1")
            {
                orderString = "LoanViewAll.BrPfix,LoanViewAll.PrintOrder,LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }

            string strSql;
            DataSet ds;
            DataBase db;
            IDbConnection dbConnection;

            // The same SubAcClBal call appears twice, once negated for display and once in the
            // WHERE clause, where only non-zero results are kept. A loan whose balance is 0 at
            // statusDate is left out whatever the other filters are.
            strSql = "SELECT LoanViewAll.*, ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + statusDate + "','" + yrStartDt + "','#ALL','#ALL')" +
                " ,0) * -1 AS BAL" +
                " FROM LoanViewAll " + Settings.dbNoLockString + " WHERE PartymastId ='" + sqlValue(strPartyMastId) + "'" +
                " AND ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + statusDate + "','" + yrStartDt + "','#ALL','#ALL')" +
                " ,0) <> 0 ";
            // Null and empty both skip the extra filter, so callers can pass either one to mean no
            // extra condition.
            if (!string.IsNullOrEmpty(strExtraFilterString))
            {
                strSql += " AND " + strExtraFilterString;
            }
            // The ORDER BY is appended only after the optional filter, because an AND placed after
            // ORDER BY would not be valid SQL.
            strSql += " ORDER BY " + orderString;
            db = new DataBase();
            using (dbConnection = db.GetConnection())
            {
                ds = db.ExecuteDataset(dbConnection, CommandType.Text, strSql);
            }
            return ds;
        }


        #endregion

        #region "getMemberLoanMastStatusByCondi"

        /// <summary>
        /// Loan status rows for members, each paired with the member's share account balance
        /// (ShareBAL). A loan balance condition and a share balance condition can each be applied
        /// separately, and "#ALL" skips either one.
        /// </summary>
        public DataSet getMemberLoanMastStatusByCondi(
            string filterCondiString, string balCondiString, string shareBalCondiString, string statusDate, string orderString, LnStatusConfig lnStatusConfig, string yrStartDt)
        {
            if (orderString == null || orderString == string.Empty || orderString == "1=1")
            {
                orderString = "LoanViewAll.BrPfix,LoanViewAll.PrintOrder,LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }

            string strSql;
            DataSet ds;
            DataBase db;
            IDbConnection dbConnection;

            // BAL is the loan balance negated, while ShareBAL is the share account's SubAcClBal
            // with no sign change. Both are computed at statusDate from yrStartDt.
            strSql = "SELECT LoanViewAll.*,LoanViewAll.Eccno as refNo,plcodemast.plcodename  as lnSequrityType,allmast.name as CastName, " + Settings.dbFuncPfix + "LnIssueDt(LoanViewAll.AcmastId,LoanViewAll.SancDt,'" + statusDate + "') AS LnIssueDt" +
                " ,ISNULL(" + Settings.dbFuncPfix + "LnInstAmt(LoanViewAll.AcmastId,'" + statusDate + "'),0) AS LnInStAmt, ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + statusDate + "','" + yrStartDt + "','#ALL','#ALL')" +
                " ,0) * -1 AS BAL, " +
                " AcSubK.SaluteK, AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK, " +
                " ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(ShareViewAll.AcmastId,ShareViewAll.AcParentId,'" +
                statusDate + "','" + yrStartDt + "','#ALL','#ALL'),0) AS ShareBAL ";

            // This is the only method that allows a null lnStatusConfig; a null config takes the
            // placeholder-column branch.
            if (lnStatusConfig != null && lnStatusConfig.showLnAction)
            {
                strSql = strSql + "," + LoanDALHelper.addLoanActionColsToSqlString("LoanViewAll.AcmastId", null, null);
            }
            else
            {
                strSql = strSql + "," + LoanDALHelper.addDummyLoanActionColsToSqlString();
            }



            // The INNER JOIN matches LoanViewAll.MemId to ShareViewAll.AcmastID, so a loan whose
            // MemId has no share row is dropped.
            strSql = strSql +
                "  FROM LoanViewAll " + Settings.dbNoLockString +

                  " left join plcodemast " + Settings.dbNoLockString +
                        " on loanviewAll.securitytype = plcodemast.intcode " +
                        " and PLEntityId ='#LOANSECURITY' and plcodemast.type = 2 " +
                    " Left join allmast  " + Settings.dbNoLockString +
                        " on loanviewAll.CasteId = allmast.allmastid " +
                        " LEFT OUTER JOIN AcSubK " + Settings.dbNoLockString +
                " ON LoanViewAll.AcMastId = AcSubK.AcMastId " +
                " AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() + "'" +
                " AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Settings.generalSetting.lang.Trim() + "')" +
                " INNER JOIN ShareViewAll ON LoanViewAll.MemId = ShareViewAll.AcmastID " +
                " WHERE " + filterCondiString;

            // The loan condition is case-sensitive and negated, just as in
            // getLoanMastStatusByCondi. For example, "LEDGBALANCE.BAL > 1000" keeps loans whose
            // function value is below -1000.
            if (balCondiString != "#ALL")
            {
                balCondiString = balCondiString.Replace("LEDGBALANCE.BAL", "ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" +
                    statusDate + "','" + yrStartDt + "','#ALL','#ALL'),0) * -1");
                strSql = strSql + " AND " + balCondiString;
            }

            // The same placeholder text means the share balance here, and it is not negated.
            // "LEDGBALANCE.BAL >= 500" keeps members whose share function value is at least 500.
            if (shareBalCondiString != "#ALL")
            {
                shareBalCondiString = shareBalCondiString.Replace("LEDGBALANCE.BAL", "ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(ShareViewAll.AcmastId,ShareViewAll.AcParentId,'" +
                    statusDate + "','" + yrStartDt + "','#ALL','#ALL'),0) ");
                strSql = strSql + " AND " + shareBalCondiString;
            }

            strSql = strSql + " ORDER BY " + orderString;

            db = new DataBase();
            using (dbConnection = db.GetConnection())
            {
                ds = db.ExecuteDataset(dbConnection, CommandType.Text, strSql);
            }
            return ds;

        }

        #endregion

        #region "getAllMemberWithLoanStatusByCondi"

        /// <summary>
        /// Lists share accounts from ShareViewAll with their balance, left-joined to a derived
        /// table of the matching loans (LoanList) on PartyMastId. A member with two loans returns
        /// two rows, and a member with no loan returns one row with NULL in the loan columns.
        /// </summary>
        public DataSet getAllMemberWithLoanStatusByCondi(
            string shareFiltreString, string loanFilterString, string shareBalCondiString, string loanBalCondiString, string statusDate, string orderString, LnStatusConfig lnStatusConfig, string yrStartDt)
        {
            if (orderString == null || orderString == string.Empty || orderString == "1=1")
            {
                orderString = "ShareViewViewAll.BrPfix,ShareViewViewAll.PrintOrder,ShareViewViewAll.Pfix,ShareViewViewAll.Vcno,ShareViewViewAll.Sfix";
            }

            string strSql, fromSql;

            DataSet ds;
            DataBase db;
            IDbConnection dbConnection;

            // LoanList selects only the loan key, rate and amount columns from LoanViewAll.
            // PartyMastId is renamed LnPartyMastId so that LoanList.* does not clash with
            // ShareViewAll.PartyMastId in the outer select.
            fromSql = "(SELECT LoanViewAll.PartyMastId As LnPartyMastId, LoanViewAll.AcMastId, LoanViewAll.AcParentId, LoanViewAll.AcSuperId, LoanViewAll.AcActId, " +
                " LoanViewAll.SancDt, LoanViewAll.Dt, LoanViewAll.IntRate, LoanViewAll.PintRate, LoanViewAll.SancAmt, LoanViewAll.IsMultiRepay, LoanViewAll.IntType, LoanViewAll.LoanType, LoanViewAll.RIntRate, LoanViewAll.TotSancAmt" +
                " FROM LoanViewAll " +
                " WHERE " + loanFilterString;

            // The loan balance condition is applied inside LoanList, so a loan that fails it only
            // drops out of the loan columns and never removes the share row. The placeholder
            // becomes the un-negated loan SubAcClBal.
            if (loanBalCondiString != "#ALL")
            {
                loanBalCondiString = loanBalCondiString.Replace("LEDGBALANCE.BAL", "ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" +
                    statusDate + "','" + yrStartDt + "','#ALL','#ALL'),0) ");
                fromSql = fromSql + " AND " + loanBalCondiString;
            }
            // The derived table is closed and aliased only after the optional condition, because
            // that condition belongs inside its WHERE clause.
            fromSql = fromSql + ") AS LoanList";

            // The outer BAL is the share account's SubAcClBal, not negated. AcSubK supplies
            // localised fields for the share account in the configured language.
            strSql = "SELECT ShareViewAll.Account, ShareViewAll.AcParentId AS ShareAcParentId, ShareViewAll.Pfix, ShareViewAll.Pzero, " +
                " ShareViewAll.Vcno, ShareViewAll.Sfix, ShareViewAll.PartyMastId, ShareViewAll.Name, ShareViewAll.Prelation, " +
                " ShareViewAll.Pname, ShareViewAll.DoorNo, ShareViewAll.Add1, ShareViewAll.Add2, ShareViewAll.Add3, ShareViewAll.POST, " +
                " ShareViewAll.PinCode, ShareViewAll.LocId, ShareViewAll.AcOpenDt, ShareViewAll.TinNo, ShareViewAll.CstNo, ShareViewAll.EccNo, ShareViewAll.Contactperson, ShareViewAll.TaxNo, ShareViewAll.FaxNo, ShareViewAll.Email, " +
                " ShareViewAll.MobileNo, ShareViewAll.ResPhoneCode, ShareViewAll.ResPhoneNo, ShareViewAll.sex, ShareViewAll.OfficePhoneCode, ShareViewAll.OfficePhoneNo, " +
                " ShareViewAll.AreaName, ShareViewAll.OccupationName, ShareViewAll.DesignationName, ShareViewAll.BirthDt, ShareViewAll.CategoryName, " +
                " ShareViewAll.salute, ShareViewAll.ShortAc, ShareViewAll.BmrNo, ShareViewAll.BmrDt, ShareViewAll.IntroName, ShareViewAll.IsClosed, ShareViewAll.AcParentName, " +
                " ShareViewAll.AcPfix, ShareViewAll.AcParentNameK, ShareViewAll.IsExpired, ShareViewAll.OrgTypeName, ShareViewAll.PlaceName, ShareViewAll.Talukname, ShareViewAll.DistrictName, " +
                " ShareViewAll.StateName, ShareViewAll.CountryName, ShareViewAll.PlaceNameK,  ShareViewAll.TaluknameK, ShareViewAll.DistrictNameK, ShareViewAll.StateNameK, ShareViewAll.CountryNameK, ShareViewAll.PartyNo, " +
                " ShareViewAll.AreaNameK, ShareViewAll.OrgSaluteName, ShareViewAll.BrPfix, " +
                " ShareViewAll.BrName, ShareViewAll.RationCrdNo, " +
                " ShareViewAll.VoterIdNo, ShareViewAll.PanNo, ShareViewAll.MobileCode, ShareViewAll.PassportNo, ShareViewAll.DLNo, ShareViewAll.AadharIdNo, " +
                " AcSubK.SaluteK, AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK, " +
                " LoanList.*, " +
                " ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(ShareViewAll.AcmastId,ShareViewAll.AcParentId,'" +
                statusDate + "','" + yrStartDt + "','#ALL','#ALL'),0) AS BAL" +
                " FROM ShareViewAll " + Settings.dbNoLockString + " LEFT OUTER JOIN AcSubK " + Settings.dbNoLockString +
                " ON ShareViewAll.AcMastId = AcSubK.AcMastId " +
                " AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() + "'" +
                " AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Settings.generalSetting.lang.Trim() + "')" +
                " LEFT OUTER JOIN " + fromSql +
                " ON ShareViewAll.Partymastid = LoanList.LnPartyMastId" +
                " WHERE " + shareFiltreString;


            // The share condition filters the outer rows. With a balance condition such as
            // "LEDGBALANCE.BAL > 0", a member whose share balance fails it is removed along with
            // all of that member's loan rows.
            if (shareBalCondiString != "#ALL")
            {
                shareBalCondiString = shareBalCondiString.Replace("LEDGBALANCE.BAL", "ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(ShareViewAll.AcmastId,ShareViewAll.AcParentId,'" +
                    statusDate + "','" + yrStartDt + "','#ALL','#ALL'),0) ");
                strSql = strSql + " AND " + shareBalCondiString;
            }

            // The final sort is fixed to the share Pfix, Vcno and Sfix columns, and orderString is
            // not part of the query text.
            strSql = strSql + " ORDER BY SHAREVIEWALL.PFIX,SHAREVIEWALL.VCNO,SHAREVIEWALL.SFIX";

            db = new DataBase();
            using (dbConnection = db.GetConnection())
            {
                ds = db.ExecuteDataset(dbConnection, CommandType.Text, strSql);
            }
            return ds;

        }

        #endregion

        #region "getLoanMastStatusForDCBWithNPAByCondi"

        /// <summary>
        /// Loan rows for a DCB report. Each row carries issue date, instalment amount, negated
        /// balance, security type and localised fields at statusDate. Only loans with no linked
        /// bill, or with a bill dated on or after dcbFromDate, are kept.
        /// </summary>
        public DataSet getLoanMastStatusForDCBWithNPAByCondi(string filterCondiString, string statusDate, string orderString, string dcbFromDate, bool showLnAction,
            string yrStartDt)
        {
            if (orderString == null || orderString == string.Empty || orderString == "" || orderString == "1=1")
            {
                orderString = "LoanViewAll.BrPfix,LoanViewAll.PrintOrder,LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }

            string strSql;
            DataSet ds;
            DataBase db;
            IDbConnection dbConnection;

            // Here the issue date is always LnIssueDt, with no '#LCCL' branch, and BAL is always
            // multiplied by -1, since this method has no into1PM argument.
            strSql = "SELECT LoanViewAll.*," + Settings.dbFuncPfix + "LnIssueDt(LoanViewAll.AcmastId,LoanViewAll.SancDt,'" + statusDate + "') AS LnIssueDt" +
                " ,ISNULL(" + Settings.dbFuncPfix + "LnInstAmt(LoanViewAll.AcmastId,'" + statusDate + "'),0) AS LnInStAmt, ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + statusDate + "','" + yrStartDt + "','#ALL','#ALL')" +
                " ,0) * -1 AS BAL, " +
                " plcodemast.plcodename  as lnSequrityType, " +
                " AcSubK.SaluteK, AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK ";

            // showLnAction arrives as a plain bool instead of a LnStatusConfig, but it picks the
            // real or the placeholder action columns in the same way.
            if (showLnAction)
            {
                strSql = strSql + "," + LoanDALHelper.addLoanActionColsToSqlString("LoanViewAll.AcmastId", null, null);
            }
            else
            {
                strSql = strSql + "," + LoanDALHelper.addDummyLoanActionColsToSqlString();
            }

            // Billmast is left-joined with R = 0 inside the ON clause, so a loan whose bill row
            // has R other than 0 gets NULL bill columns instead of being dropped.
            strSql = strSql + " FROM LoanViewAll " + Settings.dbNoLockString + " LEFT OUTER JOIN AcSubK " + Settings.dbNoLockString +
                " ON LoanViewAll.AcMastId = AcSubK.AcMastId " +
                    " AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() + "'" +
                " AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Settings.generalSetting.lang.Trim() + "')" +
                 " LEFT OUTER JOIN Billmast " + Settings.dbNoLockString +
                " ON LoanViewAll.Billmastid = Billmast.BillmastId AND Billmast.R = 0 " +
                 " LEFT OUTER JOIN plcodemast " + Settings.dbNoLockString +
                            " on loanviewAll.securitytype = plcodemast.intcode " +
                            " and PLEntityId ='#LOANSECURITY' and plcodemast.type = 2 " +
                " WHERE " + filterCondiString;

            // The OR keeps loans with no BillmastId, and loans whose live bill date is on or after
            // dcbFromDate. A loan that has a BillmastId but no live bill gets a NULL Dt, fails the
            // comparison, and is left out.
            strSql = strSql + " AND (LoanViewAll.BillmastId IS NULL OR Billmast.Dt >='" + dcbFromDate + "') ORDER BY " + orderString;

            db = new DataBase();
            using (dbConnection = db.GetConnection())
            {
                ds = db.ExecuteDataset(dbConnection, CommandType.Text, strSql);
            }
            return ds;
        }

        #endregion

        #region "getLoanMastStatusByCondiWithNextRcpt"

        /// <summary>
        /// Same status query as getLoanMastStatusByCondi, without the note, branch and
        /// aiscustomerID columns, plus principal, normal interest and penal interest receipts
        /// between rcptFdt and rcptTdt. Those receipts come from a derived table named LNTRAN that
        /// is left-joined by loan.
        /// </summary>
        public DataSet getLoanMastStatusByCondiWithNextRcpt(string filterCondiString, string balCondiString, 
            string statusDate, string orderString, LnStatusConfig lnStatusConfig, int into1PM, string rcptFdt, string rcptTdt, string yrStartDt)
        {
            if (orderString == null || orderString == string.Empty || orderString == "1=1")
            {
                orderString = "LoanViewAll.AcParentid,LoanViewAll.BrPfix,LoanViewAll.PrintOrder,LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }

            // Order keys are renamed to LnMastAllWithBal for the same reason as in
            // getLoanMastStatusByCondi: the final SELECT sees only the derived table.
            orderString = orderString.ToUpper();
            orderString = orderString.Replace("LOANVIEWALL", "LnMastAllWithBal");
            string strSql, loanBalSql, rcptLoanSql;

            DataSet ds;
            DataBase db;
            IDbConnection dbConnection;

            strSql = "SELECT LoanViewAll.*,LoanViewAll.Eccno as refNo,plcodemast.plcodename  as lnSequrityType,allmast.name as CastName, " +
                " ISNULL(" + Settings.dbFuncPfix + "LnInstAmt(LoanViewAll.AcmastId,'" + statusDate + "'),0) AS LnInStAmt, ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + statusDate + "','" + yrStartDt + "','#ALL','#ALL')" +
                " ,0) * " + into1PM + " AS BAL, " +
                " AcSubK.SaluteK, AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK ";

            if (lnStatusConfig.showLnAction)
            {
                strSql = strSql + "," + LoanDALHelper.addLoanActionColsToSqlString("LoanViewAll.AcmastId", null, null);
            }
            else
            {
                strSql = strSql + "," + LoanDALHelper.addDummyLoanActionColsToSqlString();
            }

            strSql = strSql + " FROM LoanViewAll " + Settings.dbNoLockString +
      " left join plcodemast " + Settings.dbNoLockString +
                        " on loanviewAll.securitytype = plcodemast.intcode " +
                        " and PLEntityId ='#LOANSECURITY' and plcodemast.type = 2 " +
                    " Left join allmast  " + Settings.dbNoLockString +
                        " on loanviewAll.CasteId = allmast.allmastid " +
                " LEFT OUTER JOIN AcSubK " + Settings.dbNoLockString +
                " ON LoanViewAll.AcMastId = AcSubK.AcMastId " +
                " AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() + "'" +
                " AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Settings.generalSetting.lang.Trim() + "')" +
                " WHERE " + filterCondiString;

            if (balCondiString != "#ALL")
            {
                balCondiString = balCondiString.Replace("LEDGBALANCE.BAL", "ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" +
                    statusDate + "','" + yrStartDt + "','#ALL','#ALL'),0) * -1");
                strSql = strSql + " AND " + balCondiString;
            }


            // The filtered loan select becomes LnMastAllWithBal so that the outer query can use
            // each row's Bal in the '#LCCL' branches.
            strSql = "(" + strSql + ") AS LnMastAllWithBal";

            // Only the two receipt dates go through CleanDate. statusDate and yrStartDt are still
            // inserted as given.
            rcptFdt = Common.Utility.CleanDate(rcptFdt);
            rcptTdt = Common.Utility.CleanDate(rcptTdt);

            // Each loan's CR is split by ElementID into principal (CR), normal interest (INTCR)
            // and penal interest (PINTCR). The HAVING clause tests the total CR across all
            // elements, so a loan whose only credit in the range is, for example, 40 of some other
            // element still appears, with all three columns 0.
            rcptLoanSql = "(SELECT VOLOANDETALL.ACSUBID,ISNULL(SUM(CASE ElementID WHEN  '#PRINCIPLE' THEN CR ELSE 0.00 END ),0) AS CR, " +
            " ISNULL(SUM(CASE ElementID WHEN  '#INT-NORMAL' THEN CR ELSE 0.00 END ),0) AS INTCR, " +
            " ISNULL(SUM(CASE ElementID WHEN  '#INT-PENAL' THEN CR ELSE 0.00 END ),0) AS PINTCR " +
            " FROM VOLOANDETALL " + Settings.dbNoLockString + " INNER JOIN LoanViewAll " + Settings.dbNoLockString +
            " ON VOLOANDETALL.ACSUBID = LoanViewAll.AcmastID WHERE " + filterCondiString +
            " AND VOLOANDETALL.VODT >='" + rcptFdt + "' AND VOLOANDETALL.VODT <='" + rcptTdt +
            "' GROUP BY VOLOANDETALL.ACSUBID HAVING ISNULL(SUM(VOLOANDETALL.CR),0) <>0 ) AS LNTRAN";

            // Because LNTRAN is left-joined, a loan with no receipts in the range keeps its row.
            // ISNULL turns its missing CR, INTCR and PINTCR into 0, while LNTRAN.ACSUBID stays
            // NULL.
            loanBalSql = "SELECT LnMastAllWithBal.*, (CASE WHEN LnMastAllWithBal.ACACTID = '#LCCL' THEN " +
                    Settings.dbFuncPfix + "GetIssuedtForBal(LnMastAllWithBal.acmastid,'" + statusDate + "',LnMastAllWithBal.Bal,LocSec.bookbegindt) ELSE " +
                    Settings.dbFuncPfix + "LnIssueDt(LnMastAllWithBal.AcmastId,LnMastAllWithBal.SancDt,'" + statusDate + "') END) AS LnIssueDt" +
                 ",  (CASE WHEN LnMastAllWithBal.ACACTID = '#LCCL' THEN " +
                 Settings.dbFuncPfix + "GetIssueAmtForBal(LnMastAllWithBal.acmastid,'" + statusDate + "',LnMastAllWithBal.Bal) ELSE 0 END) AS CCLIssueAmt " +
                 ",  LNTRAN.ACSUBID,ISNULL(LNTRAN.CR,0) AS CR,ISNULL(LNTRAN.INTCR,0) AS INTCR,ISNULL(PINTCR,0) AS PINTCR " +
                    " FROM " + strSql + " INNER JOIN LocSec" +
                    " ON LnMastAllWithBal.LocId = LocSec.LocSecId AND LocSec.R = 0 " +
                    " LEFT OUTER JOIN " + rcptLoanSql +
                    " ON LnMastAllWithBal.Acmastid = LNTRAN.ACSUBID " +
                    " ORDER BY " + orderString;

             
            db = new DataBase();
            using (dbConnection = db.GetConnection())
            {
                ds = db.ExecuteDataset(dbConnection, CommandType.Text, loanBalSql);
            }
            return ds;
        }

        #endregion

        #region "getDCBLoanMastStatusByCondi"

        /// <summary>
        /// Same DCB selection as getLoanMastStatusForDCBWithNPAByCondi, with every balance, issue
        /// date and instalment computed at dcbToDate instead of a separate status date. It has no
        /// security-type join.
        /// </summary>
        public DataSet getDCBLoanMastStatusByCondi(string filterCondiString, string dcbFromDt, string dcbToDate, string orderString, LnStatusConfig lnstatusConfig,
            string yrStartDt)
        {
            if (orderString == null || orderString == string.Empty || orderString == "" || orderString == "1=1")
            {
                orderString = "LoanViewAll.BrPfix,LoanViewAll.PrintOrder,LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }

            string strSql;
            DataSet ds;
            DataBase db;
            IDbConnection dbConnection;

            // dcbToDate feeds LnIssueDt, LnInstAmt and SubAcClBal. dcbFromDt is used only in the
            // bill-date test at the end.
            strSql = "SELECT LoanViewAll.*," + Settings.dbFuncPfix + "LnIssueDt(LoanViewAll.AcmastId,LoanViewAll.SancDt,'" + dcbToDate + "') AS LnIssueDt" +
                " ,ISNULL(" + Settings.dbFuncPfix + "LnInstAmt(LoanViewAll.AcmastId,'" + dcbToDate + "'),0) AS LnInStAmt, ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + dcbToDate + "','" + yrStartDt + "','#ALL','#ALL')" +
                " ,0) * -1 AS BAL, " +
                " AcSubK.SaluteK, AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK ";

            if (lnstatusConfig.showLnAction)
            {
                strSql = strSql + "," + LoanDALHelper.addLoanActionColsToSqlString("LoanViewAll.AcmastId", null, null);
            }
            else
            {
                strSql = strSql + "," + LoanDALHelper.addDummyLoanActionColsToSqlString();
            }

            strSql = strSql + " FROM LoanViewAll " + Settings.dbNoLockString + " LEFT OUTER JOIN AcSubK " + Settings.dbNoLockString +
                " ON LoanViewAll.AcMastId = AcSubK.AcMastId " +
                " AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() + "'" +
                " AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Settings.generalSetting.lang.Trim() + "')" +
                " LEFT OUTER JOIN Billmast " + Settings.dbNoLockString +
                " ON LoanViewAll.Billmastid = Billmast.BillmastId AND Billmast.R = 0 WHERE " + filterCondiString;


            // The bill-date rule matches the NPA variant: loans with no bill, or with a live bill
            // on or after dcbFromDt, are kept.
            strSql = strSql + " AND (LoanViewAll.BillmastId IS NULL OR Billmast.Dt >='" + dcbFromDt + "') ORDER BY " + orderString;

            db = new DataBase();
            using (dbConnection = db.GetConnection())
            {
                ds = db.ExecuteDataset(dbConnection, CommandType.Text, strSql);
            }
            return ds;
        }

        #endregion

        #region "getLoanMastStatusByShareCondi"

        /// <summary>
        /// Lists loans joined to share accounts by PartyMastId, with negated loan BAL and localised
        /// loan names. A loan is kept only if it passes both the share filter and the loan filter
        /// and its loan balance is not zero.
        /// </summary>
        public DataSet getLoanMastStatusByShareCondi(string filterCondiString, string balCondiString, string loanFilterString, string statusDate, string orderString, string yrStartDt)
        {
            if (orderString == null || orderString == string.Empty || orderString == "" || orderString == "1=1")
            {
                orderString = "ShareViewAll.BrPfix,ShareViewAll.PrintOrder,ShareViewAll.Pfix,ShareViewAll.Vcno,ShareViewAll.Sfix";
            }

            string strSql;
            DataSet ds;
            DataBase db;
            IDbConnection dbConnection;

            // filterCondiString and loanFilterString are ANDed together without parentheses, so a
            // fragment that contains OR must carry its own brackets to keep its meaning.
            strSql = "SELECT LoanViewAll.*, ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + statusDate + "','" + yrStartDt + "','#ALL','#ALL')" +
                " ,0) * -1 AS BAL, " +
                " AcSubK.SaluteK, AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK " +
                " FROM ShareViewAll " + Settings.dbNoLockString + " INNER JOIN " + " LoanViewAll " + Settings.dbNoLockString +
                " ON ShareViewAll.PartyMastId = LoanViewAll.PartyMastId " +
                " LEFT OUTER JOIN " + " AcSubK " + Settings.dbNoLockString + " ON LoanViewAll.AcMastId = AcSubK.AcMastId " +
                " AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() + "'" +
                " AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Settings.generalSetting.lang.Trim() + "')" +
                " WHERE " + filterCondiString +
                " AND " + loanFilterString +
                " AND ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + statusDate + "','" + yrStartDt + "','#ALL','#ALL')" +
                " ,0) <> 0";

            // Here "#ALL" skips the condition. Any other value is tested against the share
            // account's balance, not the loan's.
            if (balCondiString == "#ALL")
            {
                strSql = strSql + " ORDER BY " + orderString;
            }
            else
            {
                // The placeholder becomes the un-negated SubAcClBal of ShareViewAll. For example,
                // "LEDGBALANCE.BAL > 0" keeps loans of members whose share function value is
                // positive, while the BAL column still shows the loan balance.
                balCondiString = balCondiString.Replace("LEDGBALANCE.BAL", "ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(ShareViewAll.AcmastId,ShareViewAll.AcParentId,'" +
                  statusDate + "','" + yrStartDt + "','#ALL','#ALL'),0)");
                strSql = strSql + " AND " + balCondiString + " ORDER BY " + orderString;
            }


            db = new DataBase();
            using (dbConnection = db.GetConnection())
            {
                ds = db.ExecuteDataset(dbConnection, CommandType.Text, strSql);
            }
            return ds;
        }

        #endregion

        #region "fillLoanSurityBalStatusByCondi"
        /// <summary>
        /// Adds surety rows for open base loans to the caller's DataSet under the table name
        /// SURITYALL. Each row carries surety party, address, base account numbering fields and
        /// localised AcSubK fields.
        /// </summary>
        public void fillLoanSurityBalStatusByCondi(DataSet outputDs, string filterCondiString, string balCondiString, string statusDate, string orderString, LnStatusConfig lnStatusConfig)
        {
            if (orderString == null || orderString == string.Empty || orderString == "" || orderString == "1=1")
            {
                orderString = "LoanViewAll.PrintOrder,LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }

            string strSql;
            DataBase db;
            IDbCommand dbCommand;


            // SurityWithSurityMemLoan is left-joined, but the WHERE test LnIsClosed = 0 is false
            // for the NULLs of an unmatched row, so loans without a surety row drop out. AcSubK is
            // matched on the surety's AcSubId, not on the loan's AcMastId.
            strSql = "SELECT SurityWithSurityMemLoan.BaseAcParentId, SurityWithSurityMemLoan.AcMastId As BaseAcmstId, SurityWithSurityMemLoan.BaseAcParentName,SurityWithSurityMemLoan.BaseAcPfix, SurityWithSurityMemLoan.BaseAcParentNameK, " +
                                    " SurityWithSurityMemLoan.BasePrintOrder, SurityWithSurityMemLoan.BasePfix, SurityWithSurityMemLoan.BaseVcno, SurityWithSurityMemLoan.BaseSfix, SurityWithSurityMemLoan.PrintOrder," +
                                    " SurityWithSurityMemLoan.Pfix,SurityWithSurityMemLoan.Vcno,SurityWithSurityMemLoan.Sfix, SurityWithSurityMemLoan.PartyMastId, " +
                                    " SurityWithSurityMemLoan.Name,SurityWithSurityMemLoan.Prelation,SurityWithSurityMemLoan.Pname, SurityWithSurityMemLoan.DoorNo," +
                                    " SurityWithSurityMemLoan.Add1, SurityWithSurityMemLoan.Add2,SurityWithSurityMemLoan.Add3,SurityWithSurityMemLoan.Post, SurityWithSurityMemLoan.PinCode, " +
                                    " SurityWithSurityMemLoan.AreaName, SurityWithSurityMemLoan.salute, SurityWithSurityMemLoan.AcPfix AS MemAcPfix,SurityWithSurityMemLoan.ShortAc AS MemShortAc,"+
                                    " SurityWithSurityMemLoan.PlaceName, SurityWithSurityMemLoan.Talukname,SurityWithSurityMemLoan.DistrictName, SurityWithSurityMemLoan.StateName,SurityWithSurityMemLoan.CountryName, SurityWithSurityMemLoan.PlaceNameK," +
                                    " SurityWithSurityMemLoan.TaluknameK, SurityWithSurityMemLoan.DistrictNameK,SurityWithSurityMemLoan.StateNameK, SurityWithSurityMemLoan.CountryNameK,SurityWithSurityMemLoan.LocId," +
                                    " SurityWithSurityMemLoan.MobileNo, SurityWithSurityMemLoan.ResPhoneCode,SurityWithSurityMemLoan.REsPhoneNo,SurityWithSurityMemLoan.OfficePhoneCode,SurityWithSurityMemLoan.OfficePhoneNo," +
               " AcSubK.SaluteK, AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK" +
                                    " FROM  LoanViewAll " + Settings.dbNoLockString +
                " LEFT OUTER JOIN SurityWithSurityMemLoan " + Settings.dbNoLockString +
                " ON LoanViewAll.AcmastId = SurityWithSurityMemLoan.AcmastId " +
                 " LEFT OUTER JOIN AcSubK " + Settings.dbNoLockString +
                " ON SurityWithSurityMemLoan.AcSubId = AcSubK.AcMastId " +
                " AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() + "'" +
                " AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Settings.generalSetting.lang.Trim() + "')" +
                " WHERE " + " SurityWithSurityMemLoan.LnIsClosed = 0 and " + filterCondiString +
                " ORDER BY " + orderString;


            // No connection is opened here. The command built from the SQL text is handed to
            // FillDataset along with outputDs and the table name SURITYALL, and code that reads
            // outputDs looks the rows up by that name.
            db = new DataBase();
            dbCommand = db.getSqlStringCommand(strSql);
            db.FillDataset(dbCommand, outputDs, "SURITYALL");
        }

        #endregion

        #region "getLoanAddQueryByCondi"

        /// <summary>
        /// Builds a two-statement batch. The first statement copies the loan, party and address
        /// columns into the temporary table #FULLADDRESS, and the second selects from it with each
        /// account's signed ACSUBSUM balance. addCatergory picks which address rows are used, and
        /// dtCondiString controls whether accounts without ACSUBSUM rows are kept.
        /// </summary>
        public DataSet getLoanAddQueryByCondi(string condiString, string balCondition, string dtCondiString, string orderString, string addCatergory)
        {
            string aliasSql;
            aliasSql = Settings.dbNoLockString;

            // "#PA" restricts the caller's condition to address rows of that category. "#CA" adds
            // a join rule further down instead, and any other value adds neither, so every address
            // row of the party is returned.
            if (addCatergory == "#PA")
            {
                condiString = condiString + " AND AddressAll. AddcategoryId ='" + sqlValue(addCatergory) + "'";
            }

            string strSql;
            DataSet ds;
            DataBase db;
            IDbConnection dbConnection;

            // SELECT ... INTO creates #FULLADDRESS within the same batch. That is why the whole
            // text must run as one command: the second SELECT can see the temporary table only in
            // that session. AddressAll is inner-joined, so a party with no address row is left
            // out.
            strSql = " SELECT LoanViewAll.AcPfix,LoanViewAll.DrCr,LoanViewAll.PartyMastId,LoanViewAll.AcMastId, LoanViewAll.Account, LoanViewAll.Pfix,LoanViewAll.Pzero, LoanViewAll.Vcno, LoanViewAll.Sfix,LoanViewAll.ShortAc, " +
                 " LoanViewAll.AcSuperId, LoanViewAll.AcActId, LoanViewAll.AcParentId, LoanViewAll.BalSheet,LoanViewAll.Type, LoanViewAll.AcParentName,LoanViewAll.AcParentNameK,LoanViewAll.PrintOrder, LoanViewAll.LocId,LoanViewAll.BrPfix,LoanViewAll.BrName, LoanViewAll.BmrNo,LoanViewAll.bmrdt,LoanViewAll.SrCitiZen,LoanViewAll.IntroPartyId,LoanViewAll.IntroName,LoanViewAll.OperateType, " +
                 " LoanViewAll.CollectorAcId,LoanViewAll.CollectorSubId,LoanViewAll.OperatePartyId,LoanViewAll.OperateNos, " +
                 " PartyAll.MemNoPfix,PartyAll.MemNoVcno,PartyAll.MemNoSfix,PartyAll.MemHdPfix, " +
                 " PartyAll.Pfix AS PartyNoPfix, PartyAll.Vcno As PartyNoVcno, PartyAll.Sfix As PartyNoSfix, PartyAll.PartyNo, PartyAll.sex, PartyAll.BirthDt, PartyAll.AreaName, PartyAll.Dt, PartyAll.AreaNameK," +
                 " PartyAll.VillageName,PartyAll.PlaceNameK,PartyAll.Talukname, PartyAll.TaluknameK, PartyAll.DistrictName,PartyAll.DistrictNameK,PartyAll.StateName, PartyAll.StateNameK, PartyAll.CountryName, PartyAll.CountryNameK,PartyAll.MemberNo, PartyAll.MemId,   " +
                 " AddressAll.Name, AddressAll.Pname,AddressAll.DoorNo, AddressAll.Add1, AddressAll.Add2, AddressAll.Add3,AddressAll.post, AddressAll.PinCode,  AddressAll.Prelation, AddressAll.salute,AddressAll.OrgSaluteId,AddressAll.OrgSaluteName, AddressAll.OrgSaluteNameK," +
                 " AddressK.saluteK, AddressK.NameK, AddressK.PnameK, AddressK.DoorNoK, AddressK.Add1K, AddressK.Add3K, AddressK.PostK, AddressK.Add2K" +
                 " into #FULLADDRESS " +
                 " FROM LoanViewAll " + aliasSql + " LEFT OUTER JOIN " +
                 " PartyAll " + aliasSql + " ON LoanViewAll.PartyMastId = PartyAll.PartyMastId " +
                 " INNER JOIN AddressAll " + aliasSql + " ON PartyAll.PartyMastId = AddressAll.PartyMastId ";
            // For "#CA", only the address whose category equals the party's ComAddressId is
            // joined, which leaves at most one category of address per party.
            if (addCatergory == "#CA")
            {
                strSql += " AND PartyAll.ComAddressId = AddressAll.AddCategoryId ";
            }
            // AddressK supplies localised address text and is limited to R = 0 and the configured
            // language. A left join keeps addresses that have no translation.
            strSql += " LEFT OUTER JOIN AddressK " + aliasSql + " ON AddressAll.AddressId = AddressK.AddressId " +
                 " AND AddressK.R = 0 " +
                 " AND AddressK.Lang = '" + Settings.generalSetting.lang.Trim() + "'";

            // condiString closes the first statement. The text then continues straight into the
            // second SELECT, whose BAL is ISNULL(bal.bal,0), so accounts without balance rows read
            // 0.
            strSql = strSql + " WHERE " + condiString +
                 " SELECT #FULLADDRESS.*,ISNULL(bal.bal,0) AS BAL from #FULLADDRESS ";
            // With "#ALL" the balance subquery is left-joined, and every address row survives.
            // With a date condition it is inner-joined, and accounts with no ACSUBSUM rows
            // matching that condition are dropped.
            if (dtCondiString == "#ALL")
            {
                strSql += " LEFT JOIN ";
            }
            else
            {
                strSql += " INNER JOIN ";
            }
            // The sign is flipped for rows with DRCR = 1: an ACSUBSUM bal of 200 adds -200 for
            // such an account and +200 otherwise. The rows are summed per acsubid.
            strSql += " (select ACSUBSUM.acsubid,sum(ACSUBSUM.bal * (CASE WHEN #FULLADDRESS.DRCR = 1 THEN -1 ELSE 1 END))  AS bal from #FULLADDRESS " +
                " inner join ACSUBSUM " + aliasSql + " ON #FULLADDRESS.acmastid = ACSUBSUM.acsubid  and #FULLADDRESS.acparentid = ACSUBSUM.acmastid ";
            if (dtCondiString != "#ALL")
            {
                strSql = strSql + " WHERE " + dtCondiString;
            }
            // balCondition is always ANDed into the final WHERE clause, so callers must pass a
            // predicate such as "1=1" and never null or "#ALL". The final sort is fixed to branch,
            // print order and numbering.
            strSql = strSql + " GROUP BY ACSUBSUM.ACsubID) as bal ON #FULLADDRESS.ACMASTID = BAL.ACsubID " +
                " WHERE " + balCondition +
                " ORDER BY #FULLADDRESS.BrPfix,#FULLADDRESS.PrintOrder,#FULLADDRESS.Pfix,#FULLADDRESS.Vcno,#FULLADDRESS.Sfix";


            db = new DataBase();
            using (dbConnection = db.GetConnection())
            {
                ds = db.ExecuteDataset(dbConnection, CommandType.Text, strSql);
            }
            return ds;
        }
        #endregion

        #region "getDpLeanedLoanBalStatus"

        /// <summary>
        /// Returns PledgeDpAll rows that match paraCondition, each with its SubAcClBal computed
        /// against LnAcParentId, keeping only rows whose balance is not zero.
        /// </summary>
        public DataSet getDpLeanedLoanBalStatus(string paraCondition, string paraClBalDate, string yrStartDt)
        {
            string strSql;
            DataSet dataset;

            DataBase db;
            IDbConnection dbConnection;

            // The balance expression is built twice, for the BAL column and for the WHERE test. It
            // is not negated, so BAL keeps the sign the function returns.
            strSql = "SELECT PledgeDpAll.*, ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(PledgeDpAll.AcmastId,PledgeDpAll.LnAcParentId,'";
            strSql = strSql + paraClBalDate + "','" + yrStartDt + "','#ALL','#ALL'),0) AS BAL" +
                " FROM PledgeDpAll " + Settings.dbNoLockString + " WHERE " + paraCondition + 
                " AND ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(PledgeDpAll.AcmastId,PledgeDpAll.LnAcParentId,'";
            strSql = strSql + paraClBalDate + "','" + yrStartDt + "','#ALL','#ALL'),0) <> 0 ";


            db = new DataBase();
            using (dbConnection = db.GetConnection())
            {
                dataset = db.ExecuteDataset(dbConnection, CommandType.Text, strSql);
            }
            return dataset;
        }

        #endregion

        #region "getDpLeanedLoanQuery"

        /// <summary>
        /// Lists loans that have at least one PledgeDpAll row, with account, sanction, closing-bill
        /// date and un-negated balance columns, ordered by loan number parts.
        /// </summary>
        public DataSet getDpLeanedLoanQuery(string filterConditions, string paraClBalDate, string yrStartDt)
        {
            string strSql;
            DataSet ds;
            DataBase db;
            IDbConnection dbConnection;

            // The INNER JOIN to PledgeDpAll repeats a loan once per pledge row, while the LEFT
            // join to Billmast adds the bill date Dt only when a bill exists.
            strSql = "SELECT LoanViewAll.Account, LoanViewAll.AcMastId, LoanViewAll.AcParentName, LoanViewAll.SancDt, " +
                " LoanViewAll.BillMastId, Billmast.Dt, LoanViewAll.IsClosed, LoanViewAll.MemberNo, LoanViewAll.AcSuperId,LoanViewAll.AcActID,LoanViewAll.AcopenDt,LoanViewAll.AcParentId,LoanViewAll.Name, " +
                "ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'";
            strSql = strSql + paraClBalDate + "','" + yrStartDt + "','#ALL','#ALL'),0) AS BAL" +
                " FROM LoanViewAll " + Settings.dbNoLockString +
                " INNER JOIN " + " PledgeDpAll " + Settings.dbNoLockString +
                " ON LoanViewAll.AcMastId = PledgeDpAll.AcmastId " +
                " LEFT OUTER JOIN " + " Billmast " + Settings.dbNoLockString +
                " ON LoanViewAll.BillMastId = Billmast.BillmastId " +
                " WHERE " + filterConditions +
                " ORDER BY LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";

            db = new DataBase();
            using (dbConnection = db.GetConnection())
            {
                ds = db.ExecuteDataset(dbConnection, CommandType.Text, strSql);
            }
            return ds;
        }

        #endregion

        #region "getDpLeanedOtherAcQuery"

        /// <summary>
        /// Lists open AcSub accounts (IsClosed = 0) that appear in PledgeDp, with their un-negated
        /// balance, ordered by account number parts.
        /// </summary>
        public DataSet getDpLeanedOtherAcQuery(string filterConditions, string paraClBalDate, string yrStartDt)
        {
            string strSql;
            DataSet ds;
            DataBase db;
            IDbConnection dbConnection;

            // This reads AcSub and the base PledgeDp table, not LoanViewAll and PledgeDpAll, so it
            // covers any pledged account, not only loan accounts.
            strSql = "SELECT AcSub.Account, AcSub.AcMastId, AcSub.AcParentName, AcSub.MemberNo,AcSub.AcSuperId,AcSub.AcActID,AcSub.IsClosed,AcSub.AcopenDt, " +
                "ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(AcSub.AcmastId,AcSub.AcParentId,'";
            strSql = strSql + paraClBalDate + "','" + yrStartDt + "','#ALL','#ALL'),0) AS BAL" +
                " FROM AcSub " + Settings.dbNoLockString +
                " INNER JOIN " + " PledgeDp " + Settings.dbNoLockString +
                " ON AcSub.AcMastId = PledgeDp.AcmastId " +
                " WHERE AcSub.IsClosed = 0 AND " + filterConditions +
                " ORDER BY AcSub.Pfix,AcSub.Vcno,AcSub.Sfix";

            db = new DataBase();
            using (dbConnection = db.GetConnection())
            {
                ds = db.ExecuteDataset(dbConnection, CommandType.Text, strSql);
            }
            return ds;
        }

        #endregion

        #region "fillPledgeDepositTranList"

        /// <summary>
        /// Adds deposit-pledge details to fillDataSet under PLEDGEDPALL, limited to loans that have
        /// any debit or credit movement matching the transaction and date conditions.
        /// </summary>
        public void fillPledgeDepositTranList(DataSet fillDataSet, string paraCondi, string paraTranCondi, string paraDtCondi, string paraClBalDate, string paraOrderString)
        {
            string aliasSql;
            aliasSql = Settings.dbNoLockString;

            // The account condition is upper-cased, then ACSUBSUM becomes LoanViewAll, and both
            // ACHEADID and ACMASTID become ACPARENTID. For example, "AcSubSum.AcHeadId = 'X'"
            // becomes "LoanViewAll.ACPARENTID = 'X'". Quoted values inside the condition are
            // upper-cased too.
            paraCondi = paraCondi.ToUpper();
            paraCondi = paraCondi.Replace("ACSUBSUM", "LoanViewAll");
            paraCondi = paraCondi.Replace("ACHEADID", "ACPARENTID");
            paraCondi = paraCondi.Replace("ACMASTID", "ACPARENTID");
            // ACSUBSUM becomes VOLOANDETALL first, and then every DT becomes VODT. For example,
            // "AcSubSum.Dt <= '...'" ends as "VOLOANDETALL.VODT <= '...'". The two steps must run
            // in this order, because VOLOANDETALL itself does not contain DT.
            paraDtCondi = paraDtCondi.ToUpper();
            paraDtCondi = paraDtCondi.Replace("ACSUBSUM", "VOLOANDETALL");
            paraDtCondi = paraDtCondi.Replace("DT", "VODT");

            // The default order keeps loans in number order. There is no print order key here,
            // unlike the loan-level registers.
            if (paraOrderString == null || paraOrderString == string.Empty || paraOrderString == "" || paraOrderString == "1=1")
            {
                paraOrderString = "LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }

            string strSql;
            DataBase db;
            IDbCommand dbCommand;

            // The DpTrans subquery sums CR and DR per ACSUBID after applying paraCondi,
            // paraTranCondi and paraDtCondi. The outer WHERE applies paraCondi again and keeps a
            // loan only if DR or CR is non-zero. A loan with two deposit pledges yields two rows.
            strSql = "SELECT LoanViewAll.AcmastId, PledgeDpAll.PledgeDPId, PledgeDpAll.AcParentName AS PledgeAcParentName " +
                ", PledgeDpAll.AcParentNameK AS PledgeAcParentNameK, PledgeDpAll.AcPfix AS PledgeAcPfix, " +
                "PledgeDpAll.ShortAc AS PledgeShortAc ,PledgeDpAll.Name AS PledgeAcSubName, PledgeDpAll.Remark AS PledgeRemark " +
                " FROM LoanViewAll " + aliasSql +
                " INNER JOIN PledgeDpAll " + aliasSql + " ON LoanViewAll.AcmastId = PledgeDpAll.Acmastid " +
                " INNER JOIN  (SELECT VOLOANDETALL.ACSUBID,ISNULL(SUM(VOLOANDETALL.CR),0) AS CR , " +
                "ISNULL(SUM(VOLOANDETALL.DR),0) AS DR FROM VOLOANDETALL " + aliasSql +
                " INNER JOIN LoanViewAll " + aliasSql + " ON VOLOANDETALL.ACSUBID = LoanViewAll.AcmastID WHERE " + paraCondi +
                " AND " + paraTranCondi + " AND " + paraDtCondi +
                " GROUP BY VOLOANDETALL.ACSUBID) AS DpTrans " +
                " ON LoanViewAll.AcmastId = DpTrans.ACSUBID " +
                " WHERE " + paraCondi + " AND (DpTrans.DR <>0 OR DpTrans.CR <>0) ORDER BY " + paraOrderString;

            // Like the other fill methods, this passes the command and the target table name
            // PLEDGEDPALL to FillDataset. Report code reads the rows from fillDataSet under that
            // name.
            db = new DataBase();
            dbCommand = db.getSqlStringCommand(strSql);
            db.FillDataset(dbCommand, fillDataSet, "PLEDGEDPALL");
        }

        #endregion

        #region "dlBalanceRegister"

        /// <summary>
        /// Balance register of loans with their negated balance, localised names and deposit-pledge
        /// columns. The pledge join becomes mandatory when pledgedlcondi is given. The balance
        /// condition is upper-cased and may be "#ALL".
        /// </summary>
        public DataSet dlBalanceRegister(string paraCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, 
            LnStatusConfig lnStatusConfig, string pledgedlcondi, string yrStartDt)
        {
            string aliasSql;
            aliasSql = Settings.dbNoLockString;

            // The same column-name rewrite as in the pledge transaction lists, so a condition
            // written against ACSUBSUM fields also runs against LoanViewAll here.
            paraCondi = paraCondi.ToUpper();
            paraCondi = paraCondi.Replace("ACSUBSUM", "LoanViewAll");
            paraCondi = paraCondi.Replace("ACHEADID", "ACPARENTID");
            paraCondi = paraCondi.Replace("ACMASTID", "ACPARENTID");

            if (paraOrderString == null || paraOrderString == string.Empty || paraOrderString == "" || paraOrderString == "1=1")
            {
                paraOrderString = "LoanViewAll.PrintOrder,LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }

            string strSql, strFinalSql;
            DataSet dataset;

            DataBase db;
            IDbConnection dbConnection;

            // BAL is the negated SubAcClBal at paraClBalDate. The PledgeDpAll columns are renamed
            // with a Pledge prefix so they do not collide with the LoanViewAll.* names.
            strSql = "SELECT LoanViewAll.*, ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'";
            strSql = strSql + paraClBalDate + "','" + yrStartDt + "','#ALL','#ALL'),0) * -1 AS BAL" +
                ",  AcSubK.SaluteK,AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK" +
                 ", PledgeDpAll.PledgeDPId, PledgeDpAll.AcParentName AS PledgeAcParentName " +
                ", PledgeDpAll.AcParentNameK AS PledgeAcParentNameK, PledgeDpAll.AcPfix AS PledgeAcPfix, " +
                "PledgeDpAll.ShortAc AS PledgeShortAc " +
                ", PledgeDpAll.Name AS PledgeAcSubName" +
                ",PledgeDpAll.Remark AS PledgeRemark";


            if (lnStatusConfig.showLnAction)
            {
                strSql = strSql + "," + LoanDALHelper.addLoanActionColsToSqlString("LoanViewAll.AcmastId", null, null);
            }
            else
            {
                strSql = strSql + "," + LoanDALHelper.addDummyLoanActionColsToSqlString();
            }


            strSql = strSql + " FROM LoanViewAll " + aliasSql +
                " LEFT OUTER JOIN AcSubK " + aliasSql +
                " ON LoanViewAll.AcMastId = AcSubK.AcMastId " +
                " AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() + "'" +
                " AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Settings.generalSetting.lang.Trim() + "')";
            // A null or empty pledgedlcondi leaves the pledge join optional, so loans without
            // pledges keep NULL pledge columns. Any other value makes the join INNER and adds the
            // condition below, so only pledged loans remain.
            if (pledgedlcondi == null || pledgedlcondi == string.Empty)
            {
                strSql = strSql + " LEFT OUTER JOIN ";
            }
            else
            {
                strSql = strSql + " INNER JOIN ";
            }
            strSql = strSql + " PledgeDpAll " + aliasSql + " ON LoanViewAll.AcmastId = PledgeDpAll.Acmastid " +
                " WHERE " + paraCondi;
            if (pledgedlcondi != null && pledgedlcondi != string.Empty)
            {
                strSql = strSql + " AND " + pledgedlcondi;
            }

            // Upper-casing comes before the "#ALL" comparison, so "#all" also counts as no
            // condition. The placeholder then matches in any case and is replaced with the negated
            // balance expression.
            paraBalCondi = paraBalCondi.ToUpper();

            if (paraBalCondi == "#ALL")
            {
                strSql = strSql + " ORDER BY " + paraOrderString;
            }
            else
            {
                paraBalCondi = paraBalCondi.Replace("LEDGBALANCE.BAL", "ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" +
                    paraClBalDate + "','" + yrStartDt + "','#ALL','#ALL'),0) * -1");
                strSql = strSql + " AND " + paraBalCondi + " ORDER BY " + paraOrderString;
            }

            strFinalSql = strSql;

            db = new DataBase();
            using (dbConnection = db.GetConnection())
            {
                dataset = db.ExecuteDataset(dbConnection, CommandType.Text, strFinalSql);
            }
            return dataset;
        }


        #endregion
        #region "getGetCurPLStock"

        /// <summary>
        /// Returns the pledged goods quantity still held for one account, as the sum of PurchQty
        /// minus SalesQty over its PledgePLRefSum rows.
        /// </summary>
        public decimal getCurPLStock(string acmastID)
        {
            string strSql;
            object scalarValue;
            DataBase db = new DataBase();
            IDbConnection dbConnection = db.GetConnection();
            // Each row contributes its purchase quantity minus its sales quantity before the sum.
            // For example, rows of (10, 4) and (5, 0) give 11.
            strSql = "SELECT  SUM(PledgePLRefSum.PurchQty-PledgePLRefSum.SalesQty) AS BalQty" +
                "  FROM PledgePLRefSum " + Settings.dbNoLockString + " WHERE AcmastId ='" + sqlValue(acmastID) + "'";
            using (dbConnection)
            {
                scalarValue = db.ExecuteScalar(dbConnection, CommandType.Text, strSql);
            }
           // This version also checks for null as well as DBNull, so both a missing result and a
           // NULL sum come back as 0.
           return ((scalarValue == null || scalarValue==System.DBNull.Value) ? new decimal(0) : decimal.Parse(scalarValue.ToString()));
        }

        #endregion

        #region "fillPledgePLTranList"

        /// <summary>
        /// Adds pledged-goods details (item name, quantity, reference number, godown and amount) to
        /// fillDataSet under PLEDGEPLALL, for loans with any matching movement.
        /// </summary>
        public void fillPledgePLTranList(DataSet fillDataSet, string paraCondi, string paraTranCondi, string paraDtCondi, string paraClBalDate, string paraOrderString)
        {
            string aliasSql;
            aliasSql = Settings.dbNoLockString;

            paraCondi = paraCondi.ToUpper();
            paraCondi = paraCondi.Replace("ACSUBSUM", "LoanViewAll");
            paraCondi = paraCondi.Replace("ACHEADID", "ACPARENTID");
            paraCondi = paraCondi.Replace("ACMASTID", "ACPARENTID");
            paraDtCondi = paraDtCondi.ToUpper();
            paraDtCondi = paraDtCondi.Replace("ACSUBSUM", "VOLOANDETALL");
            paraDtCondi = paraDtCondi.Replace("DT", "VODT");

            if (paraOrderString == null || paraOrderString == string.Empty || paraOrderString == "" || paraOrderString == "1=1")
            {
                paraOrderString = "LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }


            string strSql;
            DataBase db;
            IDbCommand dbCommand;

            // PledgePL, PledgePLDet and itmast are all inner-joined, with R = 0 and T = 0 filters
            // on the pledge rows. A loan therefore yields one row per live detail line, and a
            // pledge with no live detail line is left out. PLAmount here is the header Amount, not
            // the line amount.
            strSql = "SELECT LoanViewAll.AcmastId, PledgePL.PledgePLId, itmast.Itname as PLItName, ISNULL(PledgePLDet.Qty,0) PLQty, PledgePL.YadastuNo AS PLYadastuNo " +
                ", PledgePL.GodownNo AS PLGodownNo, ISNULL(PledgePL.Amount,0) AS PLAmount " +
                " FROM LoanViewAll " + aliasSql + " INNER JOIN PledgePL " + aliasSql +
                " ON LoanViewAll.AcmastId = PledgePL.Acmastid AND PledgePL.R = 0 " +
                " inner join PledgePLDet on PledgePL.PledgeplId = PledgePLDet.PledgePLId " +
                " and pledgeplDet.R = 0 and PledgePlDet.T = 0 inner join itmast on PledgePLDet.itmastid = itmast.itmastid " +
                " INNER JOIN  (SELECT VOLOANDETALL.ACSUBID,ISNULL(SUM(VOLOANDETALL.CR),0) AS CR , " +
                "ISNULL(SUM(VOLOANDETALL.DR),0) AS DR FROM VOLOANDETALL " + aliasSql +
                " INNER JOIN LoanViewAll " + aliasSql + " ON VOLOANDETALL.ACSUBID = LoanViewAll.AcmastID WHERE " + paraCondi +
                " AND " + paraTranCondi + " AND " + paraDtCondi +
                " GROUP BY VOLOANDETALL.ACSUBID) AS PLTrans " +
                " ON LoanViewAll.AcmastId = PLTrans.ACSUBID " +
                " WHERE " + paraCondi + " AND (PLTrans.DR <> 0 OR PLTrans.CR <> 0) ORDER BY " + paraOrderString;

            db = new DataBase();
            dbCommand = db.getSqlStringCommand(strSql);
            db.FillDataset(dbCommand, fillDataSet, "PLEDGEPLALL");
        }

        #endregion

        #region "plBalanceRegister"

        /// <summary>
        /// Balance register of loans with their negated balance, localised names and pledged-goods
        /// detail columns. It takes an upper-cased balance condition that may be "#ALL".
        /// </summary>
        public DataSet plBalanceRegister(string paraCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, LnStatusConfig lnStatusConfig,
            string yrStartDt)
        {
            string aliasSql;
            aliasSql = Settings.dbNoLockString;

            paraCondi = paraCondi.ToUpper();
            paraCondi = paraCondi.Replace("ACSUBSUM", "LoanViewAll");
            paraCondi = paraCondi.Replace("ACHEADID", "ACPARENTID");
            paraCondi = paraCondi.Replace("ACMASTID", "ACPARENTID");

            if (paraOrderString == null || paraOrderString == string.Empty || paraOrderString == "" || paraOrderString == "1=1")
            {
                paraOrderString = "LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }


            string strSql, strFinalSql;
            DataSet dataset;

            DataBase db;
            IDbConnection dbConnection;

            // PLAmount here comes from PledgePLDet.Amount, the line amount, whereas
            // fillPledgePLTranList reports PledgePL.Amount under the same alias.
            strSql = "SELECT LoanViewAll.*, ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'";
            strSql = strSql + paraClBalDate + "','" + yrStartDt + "','#ALL','#ALL'),0) *-1 AS BAL, " +
                " AcSubK.SaluteK, AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK" +
                ", PledgePL.PledgePLId, itmast.Itname as PLItName, ISNULL(PledgePLDet.Qty,0) PLQty, PledgePL.YadastuNo AS PLYadastuNo " +
                ", PledgePL.GodownNo AS PLGodownNo, ISNULL(PledgePLDet.Amount,0) AS PLAmount";


            if (lnStatusConfig.showLnAction)
            {
                strSql = strSql + "," + LoanDALHelper.addLoanActionColsToSqlString("LoanViewAll.AcmastId", null, null);
            }
            else
            {
                strSql = strSql + "," + LoanDALHelper.addDummyLoanActionColsToSqlString();
            }


            // PledgePL is left-joined, but PledgePLDet and itmast are inner-joined on it. Rows
            // whose PledgePL match is NULL cannot satisfy those joins, so only loans with at least
            // one live pledged item line survive.
            strSql = strSql + " FROM LoanViewAll " + aliasSql +
                " LEFT OUTER JOIN AcSubK " + aliasSql +
                " ON LoanViewAll.AcMastId = AcSubK.AcMastId " +
                " AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() + "'" +
                " AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Settings.generalSetting.lang.Trim() + "')" +
                " LEFT OUTER JOIN PledgePL " + aliasSql +
                " ON LoanViewAll.AcmastId = PledgePL.Acmastid AND PledgePL.R = 0 " +
                " inner join PledgePLDet on PledgePL.PledgeplId = PledgePLDet.PledgePLId " +
                " and pledgeplDet.R = 0 and PledgePlDet.T = 0 inner join itmast on PledgePLDet.itmastid = itmast. itmastid " +
                " and ItMast.R = 0 and ItMast.T = 0 " +
                " WHERE " + paraCondi;
            // Upper-casing lets "#all" or any casing of the placeholder match. The condition then
            // uses the negated balance, the same as the BAL column.
            paraBalCondi = paraBalCondi.ToUpper();

            if (paraBalCondi == "#ALL")
            {
                strSql = strSql + " ORDER BY " + paraOrderString;
            }
            else
            {

                paraBalCondi = paraBalCondi.Replace("LEDGBALANCE.BAL", "ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" +
                    paraClBalDate + "','" + yrStartDt + "','#ALL','#ALL'),0) * -1");
                strSql = strSql + " AND " + paraBalCondi + " ORDER BY " + paraOrderString;
            }

            strFinalSql = strSql;

            db = new DataBase();
            using (dbConnection = db.GetConnection())
            {
                dataset = db.ExecuteDataset(dbConnection, CommandType.Text, strFinalSql);
            }
            return dataset;
        }


        #endregion

        #region "fillPledgeOthrTranList"

        /// <summary>
        /// Adds other-security pledge details (document number, description, face, surrender and
        /// maturity values, type name) to fillDataSet under PLEDGEOTHRALL, for loans with any
        /// matching movement.
        /// </summary>
        public void fillPledgeOthrTranList(DataSet fillDataSet, string paraCondi, string paraTranCondi, string paraDtCondi, string paraClBalDate, string paraOrderString)
        {
            string aliasSql;
            aliasSql = Settings.dbNoLockString;

            paraCondi = paraCondi.ToUpper();
            paraCondi = paraCondi.Replace("ACSUBSUM", "LoanViewAll");
            paraCondi = paraCondi.Replace("ACHEADID", "ACPARENTID");
            paraCondi = paraCondi.Replace("ACMASTID", "ACPARENTID");
            paraDtCondi = paraDtCondi.ToUpper();
            paraDtCondi = paraDtCondi.Replace("ACSUBSUM", "VOLOANDETALL");
            paraDtCondi = paraDtCondi.Replace("DT", "VODT");

            if (paraOrderString == null || paraOrderString == string.Empty || paraOrderString == "" || paraOrderString == "1=1")
            {
                paraOrderString = "LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }


            string strSql;
            DataBase db;
            IDbCommand dbCommand;

            // Each monetary pledge field is wrapped in ISNULL, so a missing value reads 0. The
            // NScTrans subquery follows the same CR/DR summing and non-zero filter as the other
            // pledge transaction lists.
            strSql = "SELECT LoanViewAll.AcmastId, PledgeOthrAll.PledgeOthrId, PledgeOthrAll.DocNo AS PledgeDocNo, PledgeOthrAll.PledgeDesc, " +
                "ISNULL(PledgeOthrAll.FaceValue,0) AS PledgeFaceValue, " +
                " ISNULL(PledgeOthrAll.SurndrValue,0) AS PledgeSurndrValue, PledgeOthrAll.MatDt AS PledgeMatDt, ISNULL(PledgeOthrAll.MatAmt,0) AS PledgeMatAmount " +
                ", PledgeOthrAll.PledgeTypeName " +
                " FROM LoanViewAll " + aliasSql + " INNER JOIN PledgeOthrAll " + aliasSql +
                " ON LoanViewAll.AcmastId = PledgeOthrAll.Acmastid " +
                " INNER JOIN  (SELECT VOLOANDETALL.ACSUBID,ISNULL(SUM(VOLOANDETALL.CR),0) AS CR , " +
                "ISNULL(SUM(VOLOANDETALL.DR),0) AS DR FROM VOLOANDETALL " + aliasSql +
                " INNER JOIN LoanViewAll " + aliasSql + " ON VOLOANDETALL.ACSUBID = LoanViewAll.AcmastID WHERE " + paraCondi +
                " AND " + paraTranCondi + " AND " + paraDtCondi +
                " GROUP BY VOLOANDETALL.ACSUBID) AS NScTrans " +
                " ON LoanViewAll.AcmastId = NScTrans.ACSUBID " +
                " WHERE " + paraCondi + " AND (NScTrans.DR <>0 OR NScTrans.CR <>0) ORDER BY " + paraOrderString;

            db = new DataBase();
            dbCommand = db.getSqlStringCommand(strSql);
            db.FillDataset(dbCommand, fillDataSet, "PLEDGEOTHRALL");
        }

        #endregion

        #region "nscBalanceRegister"

        /// <summary>
        /// Balance register of loans with their negated balance, instalment amount, localised names
        /// and optional other-security pledge columns.
        /// </summary>
        public DataSet nscBalanceRegister(string paraCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, LnStatusConfig lnStatusConfig,
            string yrStartDt)
        {
            string aliasSql;
            aliasSql = Settings.dbNoLockString;

            paraCondi = paraCondi.ToUpper();
            paraCondi = paraCondi.Replace("ACSUBSUM", "LoanViewAll");
            paraCondi = paraCondi.Replace("ACHEADID", "ACPARENTID");
            paraCondi = paraCondi.Replace("ACMASTID", "ACPARENTID");

            if (paraOrderString == null || paraOrderString == string.Empty || paraOrderString == "" || paraOrderString == "1=1")
            {
                paraOrderString = "LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }


            string strSql, strFinalSql;
            DataSet dataset;

            DataBase db;
            IDbConnection dbConnection;

            // LnInstAmt is evaluated at the closing-balance date, and ISNULL makes a missing
            // instalment read 0.
            strSql = "SELECT LoanViewAll.*, ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'";
            strSql = strSql + paraClBalDate + "','" + yrStartDt + "','#ALL','#ALL'),0) *-1 AS BAL, " +
                "  ISNULL(" + Settings.dbFuncPfix + "LnInstAmt(LoanViewAll.AcmastId,'" + paraClBalDate + "'),0) AS LnInStAmt" +
               ", AcSubK.SaluteK, AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK" +
                ", PledgeOthrAll.PledgeOthrId, PledgeOthrAll.DocNo AS PledgeDocNo, PledgeOthrAll.PledgeDesc, " +
                "ISNULL(PledgeOthrAll.FaceValue,0) AS PledgeFaceValue, ISNULL(PledgeOthrAll.SurndrValue,0) AS PledgeSurndrValue, PledgeOthrAll.MatDt AS PledgeMatDt, ISNULL(PledgeOthrAll.MatAmt,0) AS PledgeMatAmount " +
                ", PledgeOthrAll.PledgeTypeName ";

            if (lnStatusConfig.showLnAction)
            {
                strSql = strSql + "," + LoanDALHelper.addLoanActionColsToSqlString("LoanViewAll.AcmastId", null, null);
            }
            else
            {
                strSql = strSql + "," + LoanDALHelper.addDummyLoanActionColsToSqlString();
            }


            // PledgeOthrAll is left-joined with no further filter, so a loan without such a pledge
            // appears once with NULL pledge columns, and a loan with several appears once per
            // pledge.
            strSql = strSql + " FROM LoanViewAll " + aliasSql +
                " LEFT OUTER JOIN AcSubK " + aliasSql +
                " ON LoanViewAll.AcMastId = AcSubK.AcMastId " +
                " AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() + "'" +
                " AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Settings.generalSetting.lang.Trim() + "')" +
                " LEFT OUTER JOIN PledgeOthrAll  " + aliasSql +
                " ON LoanViewAll.AcmastId = PledgeOthrAll.Acmastid " +
                " WHERE " + paraCondi;
            paraBalCondi = paraBalCondi.ToUpper();

            if (paraBalCondi == "#ALL")
            {
                strSql = strSql + " ORDER BY " + paraOrderString;
            }
            else
            {

                paraBalCondi = paraBalCondi.Replace("LEDGBALANCE.BAL", "ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" +
                    paraClBalDate + "','" + yrStartDt + "','#ALL','#ALL'),0) * -1");
                strSql = strSql + " AND " + paraBalCondi + " ORDER BY " + paraOrderString;
            }
            strFinalSql = strSql;

            db = new DataBase();
            using (dbConnection = db.GetConnection())
            {
                dataset = db.ExecuteDataset(dbConnection, CommandType.Text, strFinalSql);
            }
            return dataset;
        }


        #endregion

        #region "fillPledgeVLTranList"

        /// <summary>
        /// Adds vehicle pledge details (vehicle number, model, face value, chassis and engine
        /// fields, bill, amount, tax and remark) to fillDataSet under PLEDGEVLALL, for loans with
        /// any matching movement.
        /// </summary>
        public void fillPledgeVLTranList(DataSet fillDataSet, string paraCondi, string paraTranCondi, string paraDtCondi, string paraClBalDate, string paraOrderString)
        {
            string aliasSql;
            aliasSql = Settings.dbNoLockString;

            paraCondi = paraCondi.ToUpper();
            paraCondi = paraCondi.Replace("ACSUBSUM", "LoanViewAll");
            paraCondi = paraCondi.Replace("ACHEADID", "ACPARENTID");
            paraCondi = paraCondi.Replace("ACMASTID", "ACPARENTID");
            paraDtCondi = paraDtCondi.ToUpper();
            paraDtCondi = paraDtCondi.Replace("ACSUBSUM", "VOLOANDETALL");
            paraDtCondi = paraDtCondi.Replace("DT", "VODT");

            if (paraOrderString == null || paraOrderString == string.Empty || paraOrderString == "" || paraOrderString == "1=1")
            {
                paraOrderString = "LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }


            string strSql;
            DataBase db;
            IDbCommand dbCommand;

            // Only PledgeVL rows with R = 0 are joined, and the VLTrans subquery limits the result
            // to loans whose summed DR or CR over the given conditions is non-zero.
            strSql = "SELECT LoanViewAll.AcmastId, PledgeVL.PledgeVLId, PledgeVL.VehicleNo, PledgeVL.Model, ISNULL(PledgeVL.FaceValue,0) AS VLFaceValue, PledgeVL.ChaseNo," +
                "PledgeVL.EngineNo, PledgeVL.BillNo AS VLBillNO, PledgeVL.Amount AS VLAmount, PledgeVL.SalesTax AS VLSalesTax, PledgeVL.Remark AS VLRemark " +
                " FROM LoanViewAll " + aliasSql + " INNER JOIN PledgeVL " + aliasSql +
                " ON LoanViewAll.AcmastId = PledgeVL.Acmastid AND PledgeVL.R = 0 " +
                " INNER JOIN  (SELECT VOLOANDETALL.ACSUBID,ISNULL(SUM(VOLOANDETALL.CR),0) AS CR , " +
                "ISNULL(SUM(VOLOANDETALL.DR),0) AS DR FROM VOLOANDETALL " + aliasSql +
                " INNER JOIN LoanViewAll " + aliasSql + " ON VOLOANDETALL.ACSUBID = LoanViewAll.AcmastID WHERE " + paraCondi +
                " AND " + paraTranCondi + " AND " + paraDtCondi +
                " GROUP BY VOLOANDETALL.ACSUBID) AS VLTrans " +
                " ON LoanViewAll.AcmastId = VLTrans.ACSUBID " +
                " WHERE " + paraCondi + " AND (VLTrans.DR <>0 OR VLTrans.CR <>0) ORDER BY " + paraOrderString;

            db = new DataBase();
            dbCommand = db.getSqlStringCommand(strSql);
            db.FillDataset(dbCommand, fillDataSet, "PLEDGEVLALL");
        }

        #endregion

        #region "vlBalanceRegister"

        /// <summary>
        /// Balance register of loans with their negated balance, instalment amount, localised names
        /// and optional vehicle pledge columns, including VehicleName.
        /// </summary>
        public DataSet vlBalanceRegister(string paraCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, LnStatusConfig lnStatusConfig,
            string yrStartDt)
        {
            string aliasSql;
            aliasSql = Settings.dbNoLockString;

            paraCondi = paraCondi.ToUpper();
            paraCondi = paraCondi.Replace("ACSUBSUM", "LoanViewAll");
            paraCondi = paraCondi.Replace("ACHEADID", "ACPARENTID");
            paraCondi = paraCondi.Replace("ACMASTID", "ACPARENTID");

            if (paraOrderString == null || paraOrderString == string.Empty || paraOrderString == "" || paraOrderString == "1=1")
            {
                paraOrderString = "LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }


            string strSql, strFinalSql;
            DataSet dataset;

            DataBase db;
            IDbConnection dbConnection;

            // The vehicle columns carry VL-prefixed aliases where their names would otherwise
            // clash with LoanViewAll.* columns such as Amount or Remark.
            strSql = "SELECT LoanViewAll.*, ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'";
            strSql = strSql + paraClBalDate + "','" + yrStartDt + "','#ALL','#ALL'),0) * -1 AS BAL, " +
                "  ISNULL(" + Settings.dbFuncPfix + "LnInstAmt(LoanViewAll.AcmastId,'" + paraClBalDate + "'),0) AS LnInStAmt" +
                ", AcSubK.SaluteK, AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK" +
                ", PledgeVL.PledgeVLId, PledgeVL.VehicleNo, PledgeVL.Model, ISNULL(PledgeVL.FaceValue,0) AS VLFaceValue, PledgeVL.ChaseNo," +
                "PledgeVL.EngineNo, PledgeVL.BillNo AS VLBillNO, PledgeVL.Amount AS VLAmount, PledgeVL.SalesTax AS VLSalesTax, PledgeVL.Remark AS VLRemark" +
                ",PledgeVl.VehicleName ";

            if (lnStatusConfig.showLnAction)
            {
                strSql = strSql + "," + LoanDALHelper.addLoanActionColsToSqlString("LoanViewAll.AcmastId", null, null);
            }
            else
            {
                strSql = strSql + "," + LoanDALHelper.addDummyLoanActionColsToSqlString();
            }


            // PledgeVL is left-joined with R = 0 in the ON clause, so loans without a live vehicle
            // pledge keep their row, with NULL vehicle columns.
            strSql = strSql + " FROM LoanViewAll " + aliasSql +
                " LEFT OUTER JOIN AcSubK " + aliasSql +
                " ON LoanViewAll.AcMastId = AcSubK.AcMastId " +
                " AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() + "'" +
                " AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Settings.generalSetting.lang.Trim() + "')" +
                " LEFT OUTER JOIN PledgeVL " + aliasSql +
                " ON LoanViewAll.AcmastId = PledgeVL.Acmastid AND PledgeVL.R = 0 " +
                " WHERE " + paraCondi;
            paraBalCondi = paraBalCondi.ToUpper();

            if (paraBalCondi == "#ALL")
            {
                strSql = strSql + " ORDER BY " + paraOrderString;
            }
            else
            {

                paraBalCondi = paraBalCondi.Replace("LEDGBALANCE.BAL", "ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" +
                    paraClBalDate + "','" + yrStartDt + "','#ALL','#ALL'),0) * -1");
                strSql = strSql + " AND " + paraBalCondi + " ORDER BY " + paraOrderString;
            }
            strFinalSql = strSql;

            db = new DataBase();
            using (dbConnection = db.GetConnection())
            {
                dataset = db.ExecuteDataset(dbConnection, CommandType.Text, strFinalSql);
            }
            return dataset;
        }


        #endregion

        #region "fillPledgeLandTranList"

        /// <summary>
        /// Adds land pledge details (survey fields, extent, owner, land type and place hierarchy
        /// with localised names) to fillDataSet under PLEDGELANDALL, for loans with any matching
        /// movement.
        /// </summary>
        public void fillPledgeLandTranList(DataSet fillDataSet, string paraCondi, string paraTranCondi, string paraDtCondi, string paraClBalDate, string paraOrderString)
        {
            string aliasSql;
            aliasSql = Settings.dbNoLockString;

            paraCondi = paraCondi.ToUpper();
            paraCondi = paraCondi.Replace("ACSUBSUM", "LoanViewAll");
            paraCondi = paraCondi.Replace("ACHEADID", "ACPARENTID");
            paraCondi = paraCondi.Replace("ACMASTID", "ACPARENTID");
            paraDtCondi = paraDtCondi.ToUpper();
            paraDtCondi = paraDtCondi.Replace("ACSUBSUM", "VOLOANDETALL");
            paraDtCondi = paraDtCondi.Replace("DT", "VODT");

            if (paraOrderString == null || paraOrderString == string.Empty || paraOrderString == "" || paraOrderString == "1=1")
            {
                paraOrderString = "LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }


            string strSql;
            DataBase db;
            IDbCommand dbCommand;

            // The place columns are renamed with an Lnd prefix so they do not collide with the
            // borrower's place columns in other tables of the same DataSet. The landTrans subquery
            // applies the usual CR/DR non-zero rule.
            strSql = "SELECT LoanViewAll.AcmastId, PledgeLandAll.PledgeLandID, PledgeLandAll.SarveNo, PledgeLandAll.Theerve, PledgeLandAll.Remark As LndRemark, " +
                "PledgeLandAll.Extent, PledgeLandAll.LandTypeId, PledgeLandAll.LndOwner, PledgeLandAll.PlaceName As LndPlaceName, PledgeLandAll.Talukname As LndTalukName " +
                ", PledgeLandAll.DistrictName As LndDistrictName, PledgeLandAll.StateName As LndStateName, PledgeLandAll.CountryName As LndCountryName, PledgeLandAll.PlaceNameK As LndPlaceNameK, PledgeLandAll.TaluknameK As LndTaluknameK,PledgeLandAll.DistrictNameK As LndDistrictNameK, PledgeLandAll.StateNameK As LndStateNameK,PledgeLandAll.CountryNameK AS CountryNameK, PledgeLandAll.LandTypeName AS LndLandTypeName, PledgeLandAll.LandTypeNameK AS LndLandTypeNameK " +
                " FROM LoanViewAll " + aliasSql + " INNER JOIN PledgeLandAll " + aliasSql +
                " ON LoanViewAll.AcmastId = PledgeLandAll.Acmastid " +
                " INNER JOIN  (SELECT VOLOANDETALL.ACSUBID,ISNULL(SUM(VOLOANDETALL.CR),0) AS CR , " +
                "ISNULL(SUM(VOLOANDETALL.DR),0) AS DR FROM VOLOANDETALL " + aliasSql +
                " INNER JOIN LoanViewAll " + aliasSql + " ON VOLOANDETALL.ACSUBID = LoanViewAll.AcmastID WHERE " + paraCondi +
                " AND " + paraTranCondi + " AND " + paraDtCondi +
                " GROUP BY VOLOANDETALL.ACSUBID) AS landTrans " +
                " ON LoanViewAll.AcmastId = landTrans.ACSUBID " +
                " WHERE " + paraCondi + " AND (landTrans.DR <> 0 OR landTrans.CR <> 0) ORDER BY " + paraOrderString;

            db = new DataBase();
            dbCommand = db.getSqlStringCommand(strSql);
            db.FillDataset(dbCommand, fillDataSet, "PLEDGELANDALL");
        }

        #endregion

        #region "landPledgeLnBalanceRegister"

        /// <summary>
        /// Balance register of loans with their negated balance, instalment amount, localised names
        /// and optional land pledge columns. It defaults to print order and then the numbering
        /// sort.
        /// </summary>
        public DataSet landPledgeLnBalanceRegister(string paraCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, LnStatusConfig lnStatusConfig,
            string yrStartDt)
        {
            string aliasSql;
            aliasSql = Settings.dbNoLockString;

            paraCondi = paraCondi.ToUpper();
            paraCondi = paraCondi.Replace("ACSUBSUM", "LoanViewAll");
            paraCondi = paraCondi.Replace("ACHEADID", "ACPARENTID");
            paraCondi = paraCondi.Replace("ACMASTID", "ACPARENTID");

            if (paraOrderString == null || paraOrderString == string.Empty || paraOrderString == "" || paraOrderString == "1=1")
            {
                paraOrderString = "LoanViewAll.PrintOrder,LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }


            string strSql, strFinalSql;
            DataSet dataset;

            DataBase db;
            IDbConnection dbConnection;

            // Land place fields are aliased with a PledgeLand prefix, while Remark and
            // LandTypeName keep their own names next to the LoanViewAll.* columns.
            strSql = "SELECT LoanViewAll.*, ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'";
            strSql = strSql + paraClBalDate + "','" + yrStartDt + "','#ALL','#ALL'),0) *-1 AS BAL, " +
                "  ISNULL(" + Settings.dbFuncPfix + "LnInstAmt(LoanViewAll.AcmastId,'" + paraClBalDate + "'),0) AS LnInStAmt" +
                ", AcSubK.SaluteK, AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK" +
                ", PledgeLandAll.PledgeLandID, PledgeLandAll.SarveNo, PledgeLandAll.Theerve, PledgeLandAll.Remark, " +
                "PledgeLandAll.Extent, PledgeLandAll.LndOwner, PledgeLandAll.PlaceName As PledgeLandPlaceName, PledgeLandAll.Talukname AS PledgeLandTalukname " +
                ", PledgeLandAll.DistrictName AS PledgeLandDistrictName, PledgeLandAll.StateName AS PledgeLandStateName, PledgeLandAll.CountryName AS PledgeLandCountryName, PledgeLandAll.PlaceNameK AS PledgeLandPlaceNameK, PledgeLandAll.TaluknameK AS PledgeLandTaluknameK, PledgeLandAll.DistrictNameK AS PledgeLandDistrictNameK, PledgeLandAll.StateNameK As PledgeLandStateNameK, PledgeLandAll.CountryNameK AS PledgeLandCountryNameK " +
                " , PledgeLandAll.LandTypeName ";

            if (lnStatusConfig.showLnAction)
            {
                strSql = strSql + "," + LoanDALHelper.addLoanActionColsToSqlString("LoanViewAll.AcmastId", null, null);
            }
            else
            {
                strSql = strSql + "," + LoanDALHelper.addDummyLoanActionColsToSqlString();
            }


            strSql = strSql + " FROM LoanViewAll " + aliasSql +
                " LEFT OUTER JOIN AcSubK " + aliasSql +
                " ON LoanViewAll.AcMastId = AcSubK.AcMastId " +
                " AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() + "'" +
                " AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Settings.generalSetting.lang.Trim() + "')" +
                " LEFT OUTER JOIN PledgeLandAll " + aliasSql +
                " ON LoanViewAll.AcmastId = PledgeLandAll.Acmastid " +
                " WHERE " + paraCondi;
            paraBalCondi = paraBalCondi.ToUpper();

            if (paraBalCondi == "#ALL")
            {
                strSql = strSql + " ORDER BY " + paraOrderString;
            }
            else
            {

                paraBalCondi = paraBalCondi.Replace("LEDGBALANCE.BAL", "ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" +
                    paraClBalDate + "','" + yrStartDt + "','#ALL','#ALL'),0) * -1");
                strSql = strSql + " AND " + paraBalCondi + " ORDER BY " + paraOrderString;
            }
            strFinalSql = strSql;

            db = new DataBase();
            using (dbConnection = db.GetConnection())
            {
                dataset = db.ExecuteDataset(dbConnection, CommandType.Text, strFinalSql);
            }
            return dataset;
        }


        #endregion

        #region "fillPledgeSalaryTranList"

        /// <summary>
        /// Adds salary pledge details (paying organisation, contact and address fields with
        /// localised PayOrgMastK names) to fillDataSet under PLEDGESALARYALL, for loans with any
        /// matching movement.
        /// </summary>
        public void fillPledgeSalaryTranList(DataSet fillDataSet, string paraCondi, string paraTranCondi, string paraDtCondi, string paraClBalDate, string paraOrderString)
        {
            string aliasSql;
            aliasSql = Settings.dbNoLockString;

            paraCondi = paraCondi.ToUpper();
            paraCondi = paraCondi.Replace("ACSUBSUM", "LoanViewAll");
            paraCondi = paraCondi.Replace("ACHEADID", "ACPARENTID");
            paraCondi = paraCondi.Replace("ACMASTID", "ACPARENTID");
            paraDtCondi = paraDtCondi.ToUpper();
            paraDtCondi = paraDtCondi.Replace("ACSUBSUM", "VOLOANDETALL");
            paraDtCondi = paraDtCondi.Replace("DT", "VODT");

            if (paraOrderString == null || paraOrderString == string.Empty || paraOrderString == "" || paraOrderString == "1=1")
            {
                paraOrderString = "LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }

            string strSql;
            DataBase db;
            IDbCommand dbCommand;

            // PayOrgMastK is left-joined with R = 0 and the configured language, so a paying
            // organisation without a translation still appears. SalaryTrans keeps only loans whose
            // summed DR or CR is non-zero.
            strSql = "SELECT LoanViewAll.AcmastId, PledgeSalaryAll.PledgeSalaryID, PledgeSalaryAll.Remark,PledgeSalaryAll.PayOrgMastId, PledgeSalaryAll.PayOrgNo, PledgeSalaryAll.Name, " +
                "PledgeSalaryAll.Add1, PledgeSalaryAll.Add2, PledgeSalaryAll.Add3, PledgeSalaryAll.Post, PledgeSalaryAll.PinCode, PledgeSalaryAll.PhoneCode, PledgeSalaryAll.PhoneNo," +
                "PledgeSalaryAll.Email, PledgeSalaryAll.CEName " +
                ",PledgeSalaryAll.salute, " +
                " PayOrgMastK.SaluteK, PayOrgMastK.NameK, PayOrgMastK.Add1K," +
                "PayOrgMastK.Add2K, PayOrgMastK.Add3K,PayOrgMastK.PostK " +
                " FROM LoanViewAll " + aliasSql +
                " INNER JOIN PledgeSalaryAll ON LoanViewAll.AcmastId = PledgeSalaryAll.Acmastid" +
                " LEFT OUTER JOIN PayOrgMastK " + aliasSql + " ON PledgeSalaryAll.PayOrgMastId = PayOrgMastK.PayOrgMastId AND PayOrgMastK.R = 0 " +
                " AND PayOrgMastK.Lang ='" + Settings.generalSetting.lang.Trim() + "'" +
                " INNER JOIN  (SELECT VOLOANDETALL.ACSUBID,ISNULL(SUM(VOLOANDETALL.CR),0) AS CR , " +
                "ISNULL(SUM(VOLOANDETALL.DR),0) AS DR " +
                " FROM VOLOANDETALL " + aliasSql +
                " INNER JOIN LoanViewAll " + aliasSql + " ON VOLOANDETALL.ACSUBID = LoanViewAll.AcmastID WHERE " + paraCondi +
                " AND " + paraTranCondi + " AND " + paraDtCondi +
                " GROUP BY VOLOANDETALL.ACSUBID) AS SalaryTrans " +
                " ON LoanViewAll.AcmastId = SalaryTrans.ACSUBID " +
                " WHERE " + paraCondi + " AND (SalaryTrans.DR <> 0 OR SalaryTrans.CR <> 0) " +
                " ORDER BY " + paraOrderString;

            db = new DataBase();
            dbCommand = db.getSqlStringCommand(strSql);
            db.FillDataset(dbCommand, fillDataSet, "PLEDGESALARYALL");
        }

        #endregion

        #region "salaryPledgeLnBalanceRegister"

        /// <summary>
        /// Balance register of loans with their negated balance, localised names, and salary pledge
        /// and paying organisation columns, each given a distinct alias.
        /// </summary>
        public DataSet salaryPledgeLnBalanceRegister(string paraCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, LnStatusConfig lnStatusConfig,
            string yrStartDt)
        {
            string aliasSql;
            aliasSql = Settings.dbNoLockString;

            paraCondi = paraCondi.ToUpper();
            paraCondi = paraCondi.Replace("ACSUBSUM", "LoanViewAll");
            paraCondi = paraCondi.Replace("ACHEADID", "ACPARENTID");
            paraCondi = paraCondi.Replace("ACMASTID", "ACPARENTID");

            if (paraOrderString == null || paraOrderString == string.Empty || paraOrderString == "" || paraOrderString == "1=1")
            {
                paraOrderString = "LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }


            string strSql, strFinalSql;
            DataSet dataset;

            DataBase db;
            IDbConnection dbConnection;

            // Almost every salary pledge column is aliased with a PledgeSalaryAll or PayOrgMastK
            // prefix, so that it stays apart from LoanViewAll.* and AcSubK columns of the same
            // name; Remark is aliased PledgeSalaryAll itself. The PayOrgMastK fields are listed
            // here and not in the base column set.
            strSql = "SELECT LoanViewAll.*, ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'";
            strSql = strSql + paraClBalDate + "','" + yrStartDt + "','#ALL','#ALL'),0) * -1 AS BAL, " +
                "  AcSubK.SaluteK, AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK" +
                ", PledgeSalaryAll.PledgeSalaryID, PledgeSalaryAll.Remark AS PledgeSalaryAll, PledgeSalaryAll.PayOrgMastId, PledgeSalaryAll.PayOrgNo, PledgeSalaryAll.Name AS PledgeSalaryAllName, " +
                "PledgeSalaryAll.Add1 AS PledgeSalaryAllAdd1," +
                " PledgeSalaryAll.Add2 AS PledgeSalaryAllAdd2, PledgeSalaryAll.Add3 AS PledgeSalaryAllAdd3, PledgeSalaryAll.Post AS PledgeSalaryAllPost, " +
                " PledgeSalaryAll.PinCode AS PledgeSalaryAllPinCode, " +
                " PledgeSalaryAll.PhoneCode AS PledgeSalaryAllPhoneCode, PledgeSalaryAll.PhoneNo AS PledgeSalaryAllPhoneNo,PledgeSalaryAll.Email AS PledgeSalaryAllEmail, PledgeSalaryAll.CEName, PledgeSalaryAll.salute AS PledgeSalaryAllsalute, " +
                " PayOrgMastK.SaluteK As PayOrgMastKSaluteK, PayOrgMastK.NameK AS PayOrgMastKNameK " +
                ", PayOrgMastK.Add1K AS PayOrgMastKAdd1K, PayOrgMastK.Add2K As PayOrgMastKAdd2K, PayOrgMastK.Add3K As PayOrgMastKAdd3K,PayOrgMastK.PostK AS PayOrgMastKPostK ";


            if (lnStatusConfig.showLnAction)
            {
                strSql = strSql + "," + LoanDALHelper.addLoanActionColsToSqlString("LoanViewAll.AcmastId", null, null);
            }
            else
            {
                strSql = strSql + "," + LoanDALHelper.addDummyLoanActionColsToSqlString();
            }


            // Both salary joins are LEFT joins, so loans without a salary pledge, or whose
            // organisation has no translation in the configured language, still appear.
            strSql = strSql + " FROM LoanViewAll " + aliasSql +
                " LEFT OUTER JOIN AcSubK " + aliasSql +
                " ON LoanViewAll.AcMastId = AcSubK.AcMastId " +
                " AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() + "'" +
                " AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Settings.generalSetting.lang.Trim() + "')" +
                " LEFT OUTER JOIN PledgeSalaryAll " + aliasSql +
                " ON LoanViewAll.AcmastId = PledgeSalaryAll.Acmastid " +
                " LEFT OUTER JOIN PayOrgMastK " + aliasSql + " ON PledgeSalaryAll.PayOrgMastId = PayOrgMastK.PayOrgmastId AND  PayOrgMastK.R = 0 " +
                " AND PayOrgMastK.Lang ='" + Settings.generalSetting.lang.Trim() + "'" +
                " WHERE " + paraCondi;
            paraBalCondi = paraBalCondi.ToUpper();

            if (paraBalCondi == "#ALL")
            {
                strSql = strSql + " ORDER BY " + paraOrderString;
            }
            else
            {

                paraBalCondi = paraBalCondi.Replace("LEDGBALANCE.BAL", "ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" +
                    paraClBalDate + "','" + yrStartDt + "','#ALL','#ALL'),0) * -1");
                strSql = strSql + " AND " + paraBalCondi + " ORDER BY " + paraOrderString;
            }

            strFinalSql = strSql;

            db = new DataBase();
            using (dbConnection = db.GetConnection())
            {
                dataset = db.ExecuteDataset(dbConnection, CommandType.Text, strFinalSql);
            }
            return dataset;
        }

        #endregion
        #region "getLoanActionList"


        /// <summary>
        /// Returns each matching loan's AcMastId with its latest legal action code as of asonDate,
        /// taken from the function LoanLatestLegalActioncode. Only rows with T = 0 are included.
        /// </summary>
        public DataSet getLastLoanActionCodeList(string filterString, string asonDate)
        {
            string strSql;
            DataSet dataset;
            DataBase db;
            IDbConnection dbConnection;
            // ISNULL turns a loan with no action into an empty-string code, so callers can compare
            // with '' instead of checking for DBNull.
            strSql = "SELECT AcMastId , ISNULL(" + Settings.dbFuncPfix + "LoanLatestLegalActioncode(AcmastId,'" + asonDate + "'),'') As LnActionCode " +
                " FROM LoanViewAll WHERE T = 0 AND " + filterString;

            db = new DataBase();
            using (dbConnection = db.GetConnection())
            {
                dataset = db.ExecuteDataset(dbConnection, CommandType.Text, strSql);
            }
            return dataset;
        }




        #endregion

        #region "getLoanSancIssueAndBalAmtByParty"

        /// <summary>
        /// Returns, for one party's open loans with a non-zero balance, the total sanction amount,
        /// the amount issued up to statusDate and the negated balance.
        /// </summary>
        public DataSet getLoanSancIssueAndBalAmtByParty(string partyMastID, string additionalFilterCondiString, string statusDate, string yrStartDt)
        {

            // statusDate is normalised by CleanDate before it is placed into the LnIssueAmt and
            // SubAcClBal calls, so callers may pass it in any form CleanDate accepts.
            statusDate = Common.Utility.CleanDate(statusDate);

            string strSql;
            DataBase db;
            IDbConnection dbConnection;
            DataSet pledgedl;

            // Only loans with IsClosed = 0 and a non-zero SubAcClBal are returned; a loan closed
            // in the master is left out even if its balance is not zero.
            strSql = "SELECT LoanViewAll.AcmastId, LoanViewAll.TotSancAmt, ISNULL(" + Settings.dbFuncPfix + "LnIssueAmt(LoanViewAll.AcmastId,'" + statusDate + "'),0) AS LnIssueAmt" +
                ",ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + statusDate + "','" + yrStartDt + "','#ALL','#ALL'),0) * -1 AS BAL" +
                " FROM LoanViewAll WHERE LoanViewAll.PartymastId ='" + sqlValue(partyMastID) + "' AND LoanViewAll.IsClosed = 0 " +
                " AND ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + statusDate + "','" + yrStartDt + "','#ALL','#ALL'),0) <> 0";
            // The optional condition is ANDed after the fixed tests. Null and empty both mean
            // none.
            if (!string.IsNullOrEmpty(additionalFilterCondiString))
            {
                strSql += " AND " + additionalFilterCondiString;
            }

            db = new DataBase();
            using (dbConnection = db.GetConnection())
            {
                pledgedl = db.ExecuteDataset(dbConnection, CommandType.Text, strSql);
            }
            return pledgedl;
        }

        #endregion



        #region "getLnMultiAcSubLedger"

        /// <summary>
        /// Builds a multi-account loan ledger: one derived table with each loan's opening balance
        /// at fromDate, left-joined to a derived table of its bill-level movements between fromDate
        /// and toDate. Movements are split into principal, interest and other-interest Dr and Cr
        /// columns. Accounts with no movement still appear with their opening balance.
        /// </summary>
        public DataSet getLnMultiAcSubLedger(string fromDate, string toDate, string strLocId, string strSecId, string condiString, string yrStartDt)
        {
            string aliasSql, TotOpBal, TotDrCr, FinalSql;


            // Both dates are cleaned before use, so the opening-balance cut-off and the Billmast
            // date range all receive the normalised text.
            aliasSql = Settings.dbNoLockString;
            fromDate = Common.Utility.CleanDate(fromDate);
            toDate = Common.Utility.CleanDate(toDate);

            // TotOpBal is built from the original condiString before the Billmast clauses are
            // appended below. That order matters: its FROM clause holds only LOANVIEWALL, so a
            // Billmast reference there would fail.
            TotOpBal = "(SELECT PartyMastID,AcMastId,AcParentId,AcParentName,AcPfix, Account,ShortAc, Salute, Name, Prelation " +
                ", Pname, DoorNo, Add1, Add2, Add3, Post, PinCode ,ISNULL(" + Settings.dbFuncPfix + "SubAcOpBal(AcmastId,AcParentId,'";
            TotOpBal = TotOpBal + fromDate + "','" + yrStartDt + "','#ALL','#ALL' ),0) AS OPBAL" +
                ",  Pfix, Vcno, Sfix,SancDt,SancAmt,PfNo,PartyRefNo " +
                 " FROM LOANVIEWALL  " + aliasSql + "   WHERE " + condiString + ") AS TOTOPBAL";

            // The location and section filters are added only for a value that is neither empty
            // nor "#ALL", and they apply only to the movement side of the ledger, not to the
            // opening balances.
            if (!string.IsNullOrEmpty(strLocId) && strLocId != "#ALL")
            {
                condiString = condiString + " AND Billmast.LocId ='" + sqlValue(strLocId) + "'";
            }
            if (!string.IsNullOrEmpty(strSecId) && strSecId != "#ALL")
            {
                condiString = condiString + " AND Billmast.SecId ='" + sqlValue(strSecId) + "'";
            }
            // The date range is inclusive at both ends and is tested against Billmast.Dt, so a
            // bill dated exactly on toDate is included.
            condiString = condiString + " AND Billmast.Dt >='" + fromDate + "' AND Billmast.Dt <='" + toDate + "'";
            // A VoLoanDetAll line fills only the pair of columns matching its ElementType. For
            // example, an 'I' line with Dr 50 gives INTDR 50, with DR, CR, OINTCR and the rest 0.
            // Lines whose Dr and Cr are both 0 or NULL are excluded, and only live bills (R = 0, T
            // = 0) and vouchers (R = 0) count.
            TotDrCr = "(SELECT Billmast.BillmastId, Billmast.Dt,BillMast.Tno, Billmast.BillNo, Billmast.LocId, Billmast.SecId, Billmast.UN,Billmast.UC, Billmast.mid, " +
            "  VoLoanDetAll.AcmastId,VoLoanDetAll.AcHeadId,VoLoanDetAll.AcSubId,CASE WHEN VoLoanDetAll.ElementType = 'P' THEN ISNULL(VoLoanDetAll.Dr,0) ELSE 0 END As DR " +
                ", CASE WHEN VoLoanDetAll.ElementType = 'P' THEN ISNULL(VoLoanDetAll.Cr,0) ELSE 0 END As CR, CASE WHEN VoLoanDetAll.ElementType = 'I' " +
            "THEN ISNULL(VoLoanDetAll.Dr,0) ELSE 0 END As INTDR, CASE WHEN VoLoanDetAll.ElementType = 'I' THEN ISNULL(VoLoanDetAll.Cr,0) ELSE 0 END As INTCR , CASE WHEN VoLoanDetAll.ElementType = 'IO' THEN ISNULL(VoLoanDetAll.Dr,0) ELSE 0 END As OINTDR, CASE WHEN VoLoanDetAll.ElementType = 'IO' THEN ISNULL(VoLoanDetAll.Cr,0) ELSE 0 END As OINTCR, Voucher.remark, Voucher.CqLeafNo, Account.Account As DescAccount, " +
                " AcSub.AcPfix As DescAcHeadPfix,AcSub.ShortAc AS DescShortAc, " +
                " VoucherBillType.Name AS VcSubTypeName, VoucherBillType.Pfix AS VcSubTypePfix, Narration.Narration ,Loanviewall.MemAcPfix,loanviewall.MemberNo " +
                "FROM  Billmast " + aliasSql + " INNER JOIN " +
                " VoLoanDetAll " + aliasSql + " ON Billmast.BillmastId = VoLoanDetAll.BillMastID " +
                " INNER JOIN Voucher " + aliasSql + " ON VoLoanDetAll.VoucherID = Voucher.VoucherId " +
                " INNER JOIN LOANVIEWALL " + aliasSql + " ON VoLoanDetAll.AcSubId = LOANVIEWALL.AcmastId " +
                " LEFT OUTER JOIN Narration " + aliasSql + " ON Billmast.BillmastId = Narration.BillmastId AND Narration.R=0" +
                " LEFT OUTER JOIN AcSub " + aliasSql + " ON Voucher.descAcSubId = AcSub.AcMastId " +
                " LEFT OUTER JOIN Account " + aliasSql + " ON Voucher.DescAcMastId = Account.AcMastId" +
                " INNER JOIN VoucherBillType ON Billmast.VcTypeSubId = VoucherBillType.VoucherbilltypeId" +
                " WHERE Billmast.R = 0 AND Billmast.T = 0 AND Voucher.R =0 AND " + condiString +
                " AND (ISNULL(VoLoanDetAll.Cr,0) <> 0 OR ISNULL(VoLoanDetAll.Dr,0) <> 0) ) AS TOTDRCR";

            // Movements are matched to their opening-balance row by both AcHeadId and AcSubId. The
            // sort puts each account's movements in date and Tno order under its parent name and
            // number.
            FinalSql = "SELECT TOTOPBAL.*,  TOTDRCR.* FROM " + TotOpBal + " LEFT OUTER JOIN " + TotDrCr +
                " ON TOTOPBAL.AcParentId = TOTDRCR.AcHeadId " +
                " AND TOTOPBAL.Acmastid = TOTDRCR.AcSubId " +
                " ORDER BY TOTOPBAL.AcParentName,TOTOPBAL.Pfix,TOTOPBAL.Vcno,TOTOPBAL.Sfix, TOTDRCR.Dt,TOTDRCR.TNO";

            DataBase db;
            IDbConnection dbConnection;
            DataSet dataset;
            db = new DataBase();
            using (dbConnection = db.GetConnection())
            {
                dataset = db.ExecuteDataset(dbConnection, CommandType.Text, FinalSql);
            }
            return dataset;
        }
        #endregion

        #region "getLocationwiseLoanRandD(used inbalance sheet)"

        /// <summary>
        /// Returns, for one location, totals over a set of account heads from Voucher: the opening
        /// balance up to the last financial year end, receipts and disbursements between strFDt and
        /// strTDt, the closing balance up to strTDt, and the debits after the year end. The four
        /// parts are merged into one row by full joins on LocID.
        /// </summary>
        public DataSet getLocationwiseLoanRandD(
            string strAcHeadList, string strLastFyrEndDt, string strFDt, string strTDt, string strLocId)
        {
            string strSql, strOpSql, strInOutSql, strClSql, strAdvFromFyrSql;

            DataSet dataset;

            DataBase db;
            IDbConnection dbConnection;

            // The location id is escaped once here and reused in all four subqueries.
            // strAcHeadList goes into IN (...) as given, so it must already be a comma-separated
            // list of quoted ids.
            strLocId = sqlValue(strLocId);

            // AcMastID = AcHeadID keeps only head-level voucher rows. TotCr and TotDr are the
            // plain sums within the inclusive date range.
            strInOutSql = " (SELECT  Voucher.LocID,sum(Voucher.Cr) as TotCr,Sum(Voucher.Dr) as TotDr  FROM    Voucher " +
                " where voucher.r =0 and Voucher.T = 0 and AcMastID = AcHeadID and AcHeadID in (" + strAcHeadList + ")" +
                " and dt>='" + strFDt + "' and Dt <='" + strTDt + "' and locid = '" + strLocId + "'" +
                " group by Voucher.LocID) as INOUT ";

            // OpBal is debits minus credits up to and including the last year-end date. For
            // example, Dr 1000 and Cr 400 give OpBal 600.
            strOpSql = "(Select Voucher.LocId,Sum(voucher.Dr)-Sum(voucher.Cr) as OpBal " +
                        " FROM    Voucher  " +
                        " where  Voucher.r = 0 and Voucher.t = 0 and AcMastID = AcHeadID" +
                        " and acheadid in (" + strAcHeadList + ")" +
                        "  and  Voucher.Dt <='" + strLastFyrEndDt + "' and locid = '" + strLocId + "'" +
                        " group by Voucher.LocID) as OP ";

            // ClBal is worked the same way as OpBal, but with the cut-off at strTDt, so it covers
            // the whole history up to the period end.
            strClSql = "(Select Voucher.LocId,Sum(voucher.Dr)-Sum(voucher.Cr) as ClBal " +
                        " FROM    Voucher  " +
                        " where  Voucher.r = 0 and Voucher.t = 0 and AcMastID = AcHeadID" +
                        " and acheadid in (" + strAcHeadList + ")" +
                        "  and  Voucher.Dt <='" + strTDt + "' and locid = '" + strLocId + "'" +
                        " group by Voucher.LocID) as Cl ";

            // The range begins strictly after strLastFyrEndDt (>) and ends on or before strTDt. Of
            // this subquery only TotDr is used in the final select, where it becomes
            // TotAdvFromFyr.
            strAdvFromFyrSql = " (SELECT  Voucher.LocID,sum(Voucher.Cr) as TotCr,Sum(Voucher.Dr) as TotDr  FROM    Voucher " +
                " where voucher.r =0 and Voucher.T = 0 and AcMastID = AcHeadID and AcHeadID in (" + strAcHeadList + ")" +
                " and dt>'" + strLastFyrEndDt + "' and Dt <='" + strTDt + "' and locid = '" + strLocId + "'" +
                " group by Voucher.LocID) as AdvFromFyr ";


            // Each subquery returns at most one row, since all four filter on the same location.
            // The full joins and the nested ISNULL calls take LocID from whichever part has a row,
            // and each missing amount reads 0, so a location with only an opening balance still
            // returns its row.
            strSql = "Select  isnull(InOut.LocID,isnull(op.LocID,isnull(cl.locid,AdvFromFyr.locid)))" +
                " as LocID, isnull(op.OpBal,0)as OpBal ,isnull(InOUT.TotCr,0)as TotCr ,isnull(InOut.TotDr,0)as TotDr , isnull(Cl.ClBal,0)as ClBal,isnull(AdvFromFyr.TotDr,0) as TotAdvFromFyr  from  " +
                strInOutSql + " full Join " + strOpSql + " On InOut.LocID = op.LocID " +
                " full Join " + strClSql + "on  isnull(inout.locid,op.LocId) = cl.locid" +
                " full join " + strAdvFromFyrSql + " On isnull(inout.locid,isnull(op.LocId,cl.locid)) = AdvFromFyr.locid ";

            db = new DataBase();
            using (dbConnection = db.GetConnection())
            {
                dataset = db.ExecuteDataset(dbConnection, CommandType.Text, strSql);
            }
            return dataset;
        }

        #endregion

        #region "getTotloanCr"

        /// <summary>
        /// Returns the summed Cr in VoLoanDetPr for one AcSubID, optionally limited to one bill and
        /// to an extra condition, or 0 when nothing matches.
        /// </summary>
        public decimal getTotLoanCr(string acsubID, string billMastID, string filtercondistring)
        {
            string strSql;
            object scalarValue;
            DataBase db = new DataBase();
            IDbConnection dbConnection = db.GetConnection();
            strSql = "SELECT Sum(Cr) AS TotCr FROM VoLoanDetPr " + Settings.dbNoLockString + " WHERE AcSubID ='" + sqlValue(acsubID) + "'";
            // Only a null billMastID skips the bill filter; any other value, escaped, is compared
            // with BillMastId.
            if (billMastID != null)
            {
                strSql = strSql + " AND BillMastId ='" + sqlValue(billMastID) + "'";
            }
            // Only null omits the extra clause; any other string is appended after AND exactly as
            // given.
            if (filtercondistring != null)
            {
                strSql = strSql + " AND " + filtercondistring;
            }
            using (dbConnection)
            {
                scalarValue = db.ExecuteScalar(dbConnection, CommandType.Text, strSql);
            }
            return (scalarValue == System.DBNull.Value ? new decimal(0) : decimal.Parse(scalarValue.ToString()));
        }

        #endregion

         #region "getTotloanInttrtoPrincipal"

        /// <summary>
        /// Returns the summed Dr of '#LNINTTOPRINCE' rows for one AcSubID, dated on or before
        /// LastPrinceRcptDt.
        /// </summary>
        public decimal getTotLoanIntTrtoPrinciple(string acsubID, string LastPrinceRcptDt)
        {
            string strSql;
            object scalarValue;
            DataBase db = new DataBase();
            IDbConnection dbConnection = db.GetConnection();
            // The date is compared with voDt using <=, so a transfer on the date itself is
            // counted. The value is inserted without cleaning.
            strSql = "SELECT Sum(Dr) AS TotDr FROM VoLoanDetPr " + Settings.dbNoLockString + " WHERE   votrTypeID = '#LNINTTOPRINCE' and AcSubID ='" + sqlValue(acsubID) + "' and voDt<='" + LastPrinceRcptDt + "'";
           
            using (dbConnection)
            {
                scalarValue = db.ExecuteScalar(dbConnection, CommandType.Text, strSql);
            }
            return (scalarValue == System.DBNull.Value ? new decimal(0) : decimal.Parse(scalarValue.ToString()));
        }

        #endregion

        #region "getLoanChargesCr"

        /// <summary>
        /// Returns the summed Cr from voloandet (r = 0) for one acsubid, optionally narrowed by a
        /// further condition, or 0.
        /// </summary>
        public decimal getLoanChargesCr(string acsubID, string extrafilterstring)
        {
            string strSql = "select sum(cr) as cr from voloandet where r=0 and acsubid ='" + sqlValue(acsubID) + "'";
            if (extrafilterstring != null)
            {
                strSql = strSql + " AND " + extrafilterstring;
            }
            DataBase db = new DataBase();
            object scalarvalue;
            // Here the connection is created inside the using statement, so it is disposed after
            // the call, the same as in the other scalar methods. The null check covers a missing
            // scalar as well as a NULL sum.
            using (IDbConnection dbConnection = db.GetConnection())
            {
                scalarvalue = db.ExecuteScalar(dbConnection, CommandType.Text, strSql);
            }
            return (scalarvalue == null || scalarvalue == System.DBNull.Value ? new decimal(0) : decimal.Parse(scalarvalue.ToString()));

        }

        #endregion
        #region "getTotloanDr"

        /// <summary>
        /// Returns the total Dr in VoLoanDetPr for one AcSubID, with no type, date or flag filter,
        /// or 0 when there are no rows.
        /// </summary>
        public decimal getTotLoanDr(string acsubID)
        {
            string strSql;
            object scalarValue;
            DataBase db = new DataBase();
            IDbConnection dbConnection = db.GetConnection();
            strSql = "SELECT Sum(Dr) AS TotDr FROM VoLoanDetPr " + Settings.dbNoLockString + " WHERE AcSubID ='" + sqlValue(acsubID) + "'";
            using (dbConnection)
            {
                scalarValue = db.ExecuteScalar(dbConnection, CommandType.Text, strSql);
            }
            return (scalarValue == System.DBNull.Value ? new decimal(0) : decimal.Parse(scalarValue.ToString()));
        }

        #endregion

        #region "fillLoanPartyMemBycondi"


        /// <summary>
        /// Adds party member rows for each matching loan to outputDs under PARTYMEMALL. The name,
        /// address, phone and birth fields are taken from the member row itself, or from the linked
        /// PartyMast row when PartyChildId is set.
        /// </summary>
        public void fillLoanPartyMemByCondi(DataSet outputDs, string filterCondiString, string orderString)
        {
            if (orderString == null || orderString == string.Empty || orderString == "" || orderString == "1=1")
            {
                orderString = "LoanViewAll.PrintOrder,LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }
            // ",PartyMem.Code" is appended to whatever order string is in use, default or
            // caller's, so members of the same loan always come out in code order.
            orderString += ",PartyMem.Code";

            string strSql;
            DataBase db;
            IDbCommand dbCommand;

            // Each CASE picks PartyMem's own field when PartyChildId is NULL, and otherwise the
            // linked PartyMast field. For example, a member without a child link keeps its own
            // name and gets '' as PartyNo and for every K column. PartyMastK is matched on the
            // literal language 'KN', not on the configured language.
            strSql = "SELECT LoanViewAll.AcMastId, PartyMem.PartyMemId,  PartyMem.PartyMastId,PartyMem.PartyChildId, PartyMem.DesignationId,PartyMem.Code, " +
                " PartyMem.JOINDT, " +
                " CASE WHEN PartyMem.PartyChildId is null THEN '' ELSE Partymast.PartyNo END AS PartyNo, " +
                " CASE WHEN PartyMem.PartyChildId is null THEN PartyMem.salute ELSE Partymast.SAlute END AS Salute, " +
                " CASE WHEN PartyMem.PartyChildId is null THEN PartyMem.name ELSE Partymast.name END AS name, " +
                " CASE WHEN PartyMem.PartyChildId is null THEN PartyMem.prelation ELSE Partymast.prelation END AS prelation, " +
                " CASE WHEN PartyMem.PartyChildId is null THEN PartyMem.pname ELSE Partymast.pname END AS pname, " +
                " CASE WHEN PartyMem.PartyChildId is null THEN PartyMem.doorno ELSE Partymast.doorno END AS doorno, " +
                " CASE WHEN PartyMem.PartyChildId is null THEN PartyMem.add1 ELSE Partymast.add1 END AS add1, " +
                " CASE WHEN PartyMem.PartyChildId is null THEN PartyMem.Add2 ELSE Partymast.Add2 END AS Add2, " +
                " CASE WHEN PartyMem.PartyChildId is null THEN PartyMem.Add3 ELSE Partymast.Add3 END AS Add3, " +
                " CASE WHEN PartyMem.PartyChildId is null THEN PartyMem.Post ELSE Partymast.Post END AS Post, " +
                " CASE WHEN PartyMem.PartyChildId is null THEN PartyMem.pinCode ELSE Partymast.pinCode END AS pinCode, " +
                " CASE WHEN PartyMem.PartyChildId is null THEN PartyMem.sex ELSE Partymast.sex END AS sex, " +
                " CASE WHEN PartyMem.PartyChildId is null THEN PartyMem.PHONECODE ELSE Partymast.ResPhonecode END AS PHONECODE, " +
                " CASE WHEN PartyMem.PartyChildId is null THEN PartyMem.PHONENO ELSE Partymast.ResPhoneNo END AS PHONENO, " +
                " CASE WHEN PartyMem.PartyChildId is null THEN PartyMem.DOB ELSE Partymast.BirthDt END AS DOB, " +
                " Designation.Name AS PartymemDesignationName, Designation.NameK AS PartymemDesignationNameK," +
                " CASE WHEN PartyMem.PartyChildId is null THEN '' ELSE PartyMastK.NameK END AS NameK, " +
                " CASE WHEN PartyMem.PartyChildId is null THEN '' ELSE PartyMastK.PNameK END AS PNameK, " +
                " CASE WHEN PartyMem.PartyChildId is null THEN '' ELSE PartyMastK.Add1K END AS Add1K, " +
                " CASE WHEN PartyMem.PartyChildId is null THEN '' ELSE PartyMastK.Add2K END AS Add2K, " +
                " CASE WHEN PartyMem.PartyChildId is null THEN '' ELSE PartyMastK.Add3K END AS Add3K, " +
                " CASE WHEN PartyMem.PartyChildId is null THEN '' ELSE PartyMastK.PostK END AS PostK, " +
                " CASE WHEN PartyMem.PartyChildId is null THEN '' ELSE PartyMastK.SaluteK END AS SaluteK " +
                " FROM LoanViewAll " + Settings.dbNoLockString + " INNER JOIN PartyMem " + Settings.dbNoLockString +
                " ON LoanViewAll.PartyMastId = PartyMem.PartyMastId AND Partymem.R = 0 " +
                " LEFT OUTER JOIN PartyMast " + Settings.dbNoLockString + " ON PartyMem.PartyChildId = PartyMast.PartyMastId " +
                " LEFT OUTER JOIN Designation " + Settings.dbNoLockString + " ON PartyMem.DesignationId = Designation.DesignationId " +
                " LEFT OUTER JOIN PartyMastK " + Settings.dbNoLockString + " ON PartyMast.PartyMastId = PartyMastk.PartyMastId " +
                " AND (PartymastK.Lang IS NULL OR PartymastK.Lang ='KN') " +
                " WHERE " + filterCondiString + " ORDER BY " + orderString;



            db = new DataBase();
            dbCommand = db.getSqlStringCommand(strSql);
            db.FillDataset(dbCommand, outputDs, "PARTYMEMALL");
        }

        #endregion
        #region "getLoanStatementBalStatus"

        /// <summary>
        /// Returns a statement summary for matching loans: the negated opening balance at
        /// strFromDt, the summed AcSubSum Dr and Cr in the inclusive date range, and BAL = OPBAL +
        /// DR - CR. Loan action columns are evaluated as of strToDt.
        /// </summary>
        public DataSet getLoanStatementBalStatus(string filterstring, string strFromDt, string strToDt, string strLocID, string yrStartDt)
        {
            string strSql, strRandDSql, strOpSql, strFinalSql;
            string aliasSql;
            aliasSql = Settings.dbNoLockString;

            DataSet ds;
            DataBase db;
            IDbConnection dbConnection;

            // LNOPBAL applies the same filterstring to LoanViewAll and negates SubAcOpBal, giving
            // one opening-balance row per loan.
            strOpSql = "(SELECT LoanViewAll.AcmastId, ISNULL(" + Settings.dbFuncPfix + "SubAcOpBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'";
            strOpSql = strOpSql + strFromDt + "','" + yrStartDt + "','#ALL','#ALL'),0) *-1 AS OPBAL" +
            " FROM LoanViewAll " + aliasSql + " WHERE " + filterstring + ") AS LNOPBAL";

            // LNRANDD sums the AcSubSum rows for each loan, matched on both parent and sub
            // account. A loan with no movement in the range has no row here, which is why it is
            // left-joined below.
            strRandDSql = "(SELECT LoanViewAll.AcMastId,ISNULL(SUM(AcSubSum.dr),0) AS Dr, ISNULL(SUM(AcSubSum.cr),0) AS Cr " +
                " FROM LoanViewAll " + aliasSql + " INNER JOIN AcSubSum " + aliasSql + " ON LoanViewAll.AcParentId = AcSubSum.AcmastId " +
                " AND LoanViewAll.AcMastId = AcSubSum.AcSubId" +
                " WHERE  " + filterstring + " AND AcSubSum.Dt >='" + strFromDt + "' AND AcSubSum.Dt <='" + strToDt +
                "' GROUP BY LoanViewAll.AcMastId) AS LNRANDD";

            // BAL is derived from the three parts. For example, OPBAL 1000, DR 200 and CR 500 give
            // 700. The final WHERE drops loans whose opening balance, DR and CR are all 0.
            strSql = "SELECT LoanViewAll.*,LNOPBAL.OPBAL,ISNULL(LNRANDD.DR,0) AS DR,ISNULL(LNRANDD.CR,0) AS CR, " +
                "LNOPBAL.OPBAL + ISNULL(LNRANDD.DR,0) - ISNULL(LNRANDD.CR,0) AS BAL," +
                LoanDALHelper.addLoanActionColsToSqlString("LoanViewAll.AcmastId", strToDt, null) +
                " FROM LoanViewAll " + aliasSql + " INNER JOIN " +
                strOpSql + " ON LoanViewAll.AcmastId = LNOPBAL.AcmastId " +
                " LEFT OUTER JOIN " + strRandDSql + " ON LoanViewAll.AcmastId = LNRANDD.AcmastId " +
                " WHERE " + filterstring +
                " AND (LNOPBAL.OPBAL <> 0 OR ISNULL(LNRANDD.DR,0) <> 0 OR ISNULL(LNRANDD.CR,0) <> 0 )";

            strFinalSql = strSql;

            db = new DataBase();
            using (dbConnection = db.GetConnection())
            {
                ds = db.ExecuteDataset(dbConnection, CommandType.Text, strFinalSql);
            }
            return ds;
        }

        #endregion

        #region "getLoanRenewalAccounts"

        /// <summary>
        /// Returns the AcmastId and Account of one party's loans under one parent account that were
        /// sanctioned on or before statusDate and still carry a non-zero balance, in number order.
        /// </summary>
        public DataSet getLoanRenewalAccounts(string partyMastID, string acparentid, string statusDate, string yrStartDt)
        {
            statusDate = Common.Utility.CleanDate(statusDate);


            string strSql;
            DataBase db;
            IDbConnection dbConnection;
            DataSet ds;

            // Both ids are escaped. The cleaned statusDate bounds SancDt inclusively and is also
            // the balance date, so a loan sanctioned that same day is included if its balance is
            // non-zero.
            strSql = "SELECT LoanViewAll.AcmastId,LoanViewAll.Account " +
                " FROM LoanViewAll " + Settings.dbNoLockString + " WHERE LoanViewAll.PartymastId ='" + sqlValue(partyMastID) + "' AND LoanViewAll.AcParentId ='" + sqlValue(acparentid) + "' AND LoanViewAll.SancDt <='" + statusDate +
                "' AND " +
                " ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + statusDate + "','" + yrStartDt + "','#ALL','#ALL'),0) <> 0 " +
                " ORDER BY Pfix,Vcno,Sfix";

            db = new DataBase();
            using (dbConnection = db.GetConnection())
            {
                ds = db.ExecuteDataset(dbConnection, CommandType.Text, strSql);
            }
            return ds;
        }

        #endregion

        #region"getLoanMastStatuswithSurityByCondi"

        /// <summary>
        /// Loan status query like getLoanMastStatusByCondi, minus the note, branch and
        /// aiscustomerID columns, with surety name and address columns added. It adds LoanLocId, a
        /// copy of LocId, and sorts by the caller's order keys, renamed to the derived table.
        /// </summary>
        public DataSet getLoanMastStatuswithSurityByCondi(string filterCondiString, string balCondiString, string statusDate, string orderString, LnStatusConfig lnStatusConfig, int into1PM, string yrStartDt)
        {
            if (orderString == null || orderString == string.Empty || orderString == "1=1")
            {
                orderString = "LoanViewAll.AcParentid,LoanViewAll.BrPfix,LoanViewAll.PrintOrder,LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }

            orderString = orderString.ToUpper();
            orderString = orderString.Replace("LOANVIEWALL", "LnMastAllWithBal");

            string strSql, loanBalSql;

            DataSet ds;
            DataBase db;
            IDbConnection dbConnection;

            // The extra LoanLocId alias carries the loan's own location next to LoanViewAll.*, so
            // that it stays apart from any LocId-like field that the surety join adds.
            strSql = "SELECT LoanViewAll.*,LoanViewAll.LocId AS LoanLocId, LoanViewAll.Eccno as refNo,plcodemast.plcodename  as lnSequrityType,allmast.name as CastName, " +
                " ISNULL(" + Settings.dbFuncPfix + "LnInstAmt(LoanViewAll.AcmastId,'" + statusDate + "'),0) AS LnInStAmt, ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + statusDate + "','" + yrStartDt + "','#ALL','#ALL')" +
                " ,0) * " + into1PM + " AS BAL, " +
                " AcSubK.SaluteK, AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK ";

            if (lnStatusConfig.showLnAction)
            {
                strSql = strSql + "," + LoanDALHelper.addLoanActionColsToSqlString("LoanViewAll.AcmastId", null, null);
            }
            else
            {
                strSql = strSql + "," + LoanDALHelper.addDummyLoanActionColsToSqlString();
            }


            strSql = strSql + " FROM LoanViewAll " + Settings.dbNoLockString +
                " left join plcodemast " + Settings.dbNoLockString +
                        " on loanviewAll.securitytype = plcodemast.intcode " +
                        " and PLEntityId ='#LOANSECURITY' and plcodemast.type = 2 " +
                                    " Left join allmast  " + Settings.dbNoLockString +
                        " on loanviewAll.CasteId = allmast.allmastid " +
                " LEFT OUTER JOIN AcSubK " + Settings.dbNoLockString +
                " ON LoanViewAll.AcMastId = AcSubK.AcMastId " +
                " AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() + "'" +
                " AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Settings.generalSetting.lang.Trim() + "')" +
                " WHERE " + filterCondiString;

            if (balCondiString != "#ALL")
            {
                balCondiString = balCondiString.Replace("LEDGBALANCE.BAL", "ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" +
                    statusDate + "','" + yrStartDt + "','#ALL','#ALL'),0) * -1");

                strSql = strSql + " AND " + balCondiString;
            }

            // The filtered loan select becomes LnMastAllWithBal so that Bal is available to the
            // '#LCCL' issue-date and issue-amount branches in the outer query.
            strSql = "(" + strSql + ") AS LnMastAllWithBal";

            // surityviewall is left-joined on the loan's AcmastId with T = 0, and its columns get
            // an S prefix. A loan with two sureties appears twice, and a loan with none appears
            // once with NULL surety columns.
            loanBalSql = "SELECT LnMastAllWithBal.*, (CASE WHEN LnMastAllWithBal.ACACTID = '#LCCL' THEN " +
                    Settings.dbFuncPfix + "GetIssuedtForBal(LnMastAllWithBal.acmastid,'" + statusDate + "',LnMastAllWithBal.Bal,LocSec.bookbegindt) ELSE " +
                    Settings.dbFuncPfix + "LnIssueDt(LnMastAllWithBal.AcmastId,LnMastAllWithBal.SancDt,'" + statusDate + "') END) AS LnIssueDt" +
                 ",  (CASE WHEN LnMastAllWithBal.ACACTID = '#LCCL' THEN " +
                    Settings.dbFuncPfix + "GetIssueAmtForBal(LnMastAllWithBal.acmastid,'" + statusDate + "',LnMastAllWithBal.Bal) ELSE 0 END) AS CCLIssueAmt" +
                    ",  surityviewall.Account as SAccount," +
                    "surityviewall.Name as SName,surityviewall.Prelation as SPrelation,"+
                    "  surityviewall.Pname as SPname,surityviewall.DoorNo as SDoorNo,surityviewall.add1 as SAdd1,"+
                    "  surityviewall.Add2 as SAdd2,surityviewall.Add3 as SAdd3,surityviewall.post as SPost,"+
                    "  surityviewall.PinCode as SPinCode"+
                    "  FROM " + strSql + " INNER JOIN LocSec" +
                    " ON LnMastAllWithBal.LocId = LocSec.LocSecId AND LocSec.R = 0 " +
                     " left join surityviewall on surityviewall.AcmastId = LnMastAllWithBal.acmastid and surityviewall.T = 0 " +
                    " ORDER BY " + orderString;



            db = new DataBase();
            using (dbConnection = db.GetConnection())
            {
                ds = db.ExecuteDataset(dbConnection, CommandType.Text, loanBalSql);
            }
            return ds;
        }


        #endregion

		#endregion
	}
}
