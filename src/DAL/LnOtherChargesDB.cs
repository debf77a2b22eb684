/*
 * Reads rows from VoLoanDetOTR and its sibling sources VoLoanDetOTRAll and VoLoanDetSubSidy as
 * DataSets or a decimal total: grouped Dr and Cr sums, per-account balances, outstanding dues and
 * line-by-line listings. Each method builds its SQL as text, creates a new DataAccess.DataBase,
 * runs the query on a connection disposed right after, and returns the result. Most methods take a
 * caller-written condition that is appended verbatim after fixed filters, so the caller must write
 * valid SQL against the table names and aliases of that query. No state is shared between calls
 * and no call order is needed.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Loan.DAL
{
    /// <summary>
    /// Holds no fields, so an instance carries nothing between calls.
    /// </summary>
    internal class LnOtherChargesDB
    {
        /// <summary>
        /// Filter returns int cols
        /// </summary>
        public DataSet getLoanOtherChargesIntApplicableAcTotIntTranDayWiseByCondi(string paraCondition, string paraOrderCondition)
        {
            // Groups the matching rows by ElementID and effectdt, so two rows for one element on
            // one day with Dr 100 and Dr 50 come back as one row with Dr 150. EffectDt is always
            // the first sort key, so paraOrderCondition only orders rows within the same date.
            string sqlCmd = "SELECT ElementID,effectdt, SUM(Dr) As Dr, SUM(Cr) AS Cr " +
                " FROM VoLoanDetOTR " +Common.Settings.dbNoLockString+ " WHERE " + paraCondition +
                " GROUP BY ElementID,effectdt" +
                " ORDER BY EffectDt";
            // An empty paraOrderCondition keeps the plain date order. Any other value, null
            // included, is appended after a comma, so it must be a column list that is valid after
            // this GROUP BY.
            if (paraOrderCondition != string.Empty)
            {
                sqlCmd = sqlCmd + "," + paraOrderCondition;
            }
            DataAccess.DataBase myDataBase = new DataAccess.DataBase();
            DataSet myDataset;
            // The connection lives only while the DataSet is filled, and the DataSet is returned
            // after it is closed.
            using (IDbConnection conn = myDataBase.GetConnection())
            {
                myDataset = myDataBase.ExecuteDataset(conn, CommandType.Text, sqlCmd);
            }
            return myDataset;          
        }





        /// <summary>
        /// Get VoLoanDetOth Balance Acc wise Between Dates
        /// </summary>
        /// <param name="paraCondition"></param>
        /// <param name="balCondi"></param>
        /// <returns></returns>
        public DataSet getVoLoanDetOthChargeByCondi(string paraCondition, string balCondi)
        {
            // Derived table LnOthrCharge holds the net balance per AcMastID as SUM(Cr-Dr); Cr 500
            // and Dr 200 give BAL 300. A row with Cr or Dr NULL adds nothing, because Cr-Dr is
            // then NULL.
            string sqlCmd = "(SELECT SUM(Cr-Dr) AS BAL,AcMastID From VoLoanDetOTR " + Common.Settings.dbNoLockString +
                " WHERE " + paraCondition + " GROUP BY AcMastID) AS LnOthrCharge";
            DataAccess.ConfigMastDB gridecmastDB = new DataAccess.ConfigMastDB();
            // The configuration value for key "#CM622" under "#ADMIN" selects the query form:
            // exactly 1 rounds BAL to whole units, and any other value leaves it unrounded.
            double ConfigN = gridecmastDB.getConfigNByID("#CM622", "#ADMIN");
            string sqlCmdRes;
            // balCondi is placed directly after ISNULL(LnOthrCharge.BAL,0), so it must be an
            // operator with its operand, such as "> 0". The INNER JOIN drops any Account that has
            // no grouped rows.
            if (ConfigN == 1)
            {
                // The WHERE tests the unrounded balance, so with balCondi "<> 0" a balance of 0.3
                // is kept even though it is returned as 0.
                sqlCmdRes = "SELECT Account.Account,LnOthrCharge.AcmastId, ROUND(ISNULL(LnOthrCharge.BAL,0),0) AS BAL " +
                    " FROM Account " + Common.Settings.dbNoLockString + " INNER JOIN " + sqlCmd +
                    " ON Account.AcmastId = LnOthrCharge.AcmastId " +
                    " WHERE ISNULL(LnOthrCharge.BAL,0) " +
                    balCondi +
                    " ORDER BY Account.PrintOrder ";
            }
            else
            {
                // Same query without ROUND; keep both branches in step when columns, joins or
                // ordering change.
                sqlCmdRes = "SELECT Account.Account,LnOthrCharge.AcmastId, ISNULL(LnOthrCharge.BAL,0) AS BAL " +
                    " FROM Account " + Common.Settings.dbNoLockString + " INNER JOIN " + sqlCmd +
                    " ON Account.AcmastId = LnOthrCharge.AcmastId " +
                    " WHERE ISNULL(LnOthrCharge.BAL,0) " +
                    balCondi +
                    " ORDER BY Account.PrintOrder ";
            }
            DataAccess.DataBase myDataBase = new DataAccess.DataBase();
            DataSet myDataset;
            using (IDbConnection conn = myDataBase.GetConnection())
            {
                myDataset = myDataBase.ExecuteDataset(conn, CommandType.Text, sqlCmdRes);
            }
            return myDataset; 
        }

        /// <summary>
        /// Get Total Other Charge Received from Party
        /// </summary>
        /// <param name="filterExpr"></param>
        /// <returns></returns>
        public decimal getTotOthChargeReceived(string filterExpr)
        {            
            // ISNULL(SUM(CR),0) returns 0 instead of NULL when no row matches filterExpr.
            string sqlCmd = "SELECT ISNULL(SUM(CR),0) AS CR FROM VoLoanDetOTR "+ Common.Settings.dbNoLockString
                + " WHERE " + filterExpr;
            
            object objTotCr;
            DataAccess.DataBase myDataBase = new DataAccess.DataBase();
            using (IDbConnection conn = myDataBase.GetConnection())
            {
                objTotCr = myDataBase.ExecuteScalar(conn, CommandType.Text, sqlCmd);
            }
            // A null or DBNull scalar yields 0. Any other value is turned into a string and parsed
            // into a decimal.
            if (objTotCr != null && objTotCr != System.DBNull.Value)
            {
                return decimal.Parse(objTotCr.ToString());
            }
            else
            {
                return 0;
            }            
        }



        /// <summary>
        /// Get Loan Other charges Transaction
        /// IMp Billmast table should be at the first position and voucher table should be before Voucher of Party Table because multiple vourcherids with Party stement has '#P1'and #P2, ambiguity issues
        /// </summary>
        /// <param name="paraCondition"></param>
        /// <returns></returns>
        public DataSet getLoanOtherChargesTransaction(string paraCondition)
        {          
            string dbNoLockString= Common.Settings.dbNoLockString;
            // Lists single movements: each VoLoanDetOTR line with its Billmast header and voucher.
            // It keeps only Billmast rows with R = 0 and T = 0, and only lines where Dr or Cr is
            // non-zero. AcSub and Account are left joins on the voucher's description ids, so
            // lines without them still appear with NULL names. VOtrAccount is an inner join and
            // drops lines whose AcMastID has no Account row. paraCondition is ANDed last, and rows
            // are ordered by Billmast.Dt, then Tno.
            string sqlCmd = "SELECT " +
            " Billmast.BillmastId, Billmast.Dt,Billmast.Tno, Billmast.BillNo, Billmast.LocId, Billmast.SecId, Billmast.UN, Billmast.mid, " +
            " ISNULL(VoLoanDetOTR.Dr,0) As Dr, ISNULL(VoLoanDetOTR.Cr,0) As Cr,VoLoanDetOTR.elementid, voucher.remark, voucher.CqLeafNo, " +
            " Account.Account, AcSub.ShortAc, VOtrAccount.Account AS OtrAccount " +
            " FROM Billmast " + dbNoLockString +
            " INNER JOIN VoLoanDetOTR " + dbNoLockString +
            " ON Billmast.BillmastId = VoLoanDetOTR.BillMastID " +
            " INNER JOIN voucher " + dbNoLockString +
            " ON VoLoanDetOTR.VoucherID = voucher.VoucherId " +
            " LEFT OUTER JOIN AcSub " + dbNoLockString +
            " ON voucher.descAcSubId = AcSub.AcMastId " +
            " LEFT OUTER JOIN Account " + dbNoLockString +
            " ON voucher.DescAcMastId = Account.AcMastId " +
            " INNER JOIN Account VOtrAccount " + dbNoLockString +
            " ON VoLoanDetOTR.AcMastID = VOtrAccount.AcMastId " +
            " WHERE Billmast.R = 0 AND Billmast.T = 0  AND " +
            " (ISNULL(VoLoanDetOTR.Dr,0) <> 0 OR ISNULL(VoLoanDetOTR.Cr,0) <>0) AND " 
            + paraCondition + " Order By Billmast.Dt,BillMast.Tno";

            DataAccess.DataBase myDataBase = new DataAccess.DataBase();
            DataSet myDataset;
            using (IDbConnection conn = myDataBase.GetConnection())
            {
                myDataset = myDataBase.ExecuteDataset(conn, CommandType.Text, sqlCmd);
            }
            return myDataset;           
        }




        /// <summary>
        /// Takes the party name from AcSub through VoLoanDetOTR.AcSubId rather than through the
        /// voucher. It adds Accountk, the line Remark, the VoucherBillType name and prefix, and the
        /// bill Narration. Every join except Narration is inner, so a line needs matching AcSub,
        /// Account and VoucherBillType rows to appear. Several Narration rows for one Billmast
        /// would repeat the line once for each.
        /// </summary>
        public DataSet getLoanOtherChargesTransactionWithMemo(string paraCondition)
        {
            string dbNoLockString = Common.Settings.dbNoLockString;
            
            //In Memo VoLoanDetOTR narration is not saved as narration is not getting saved while saving the FA Entries(Also all stmnt table remakrs cannot be populated as all uses same Record)
            // So added "voloandetotr.remark" and voucher narration
            string sqlCmd = "SELECT " +
        " Billmast.BillmastId, Billmast.Dt,Billmast.Tno, Billmast.BillNo, Billmast.LocId, Billmast.SecId, Billmast.UN, Billmast.mid, " +
        " ISNULL(VoLoanDetOTR.Dr,0) As Dr, ISNULL(VoLoanDetOTR.Cr,0) As Cr,VoLoanDetOTR.elementid, AcSub.Account,AcSub.ShortAc, Account.Account AS OtrAccount,Account.Accountk as OtrAccountk," +
        " VoLoanDetOTR.Remark,  VoucherBillType.Name AS VcSubTypeName, VoucherBillType.Pfix AS VcSubTypePfix," +
                " ISNULL(Narration.Narration,'') AS Narration " +
        " FROM Billmast " + dbNoLockString +
        " INNER JOIN VoLoanDetOTR " + dbNoLockString +
        " ON Billmast.BillmastId = VoLoanDetOTR.BillMastID " +
        " INNER JOIN AcSub " + dbNoLockString +
        " ON VoLoanDetOTR.AcSubId = AcSub.AcMastId " +
        " INNER JOIN Account " + dbNoLockString +
        " ON VoLoanDetOTR.AcMastID = Account.AcMastId " +
        " INNER JOIN VoucherBillType ON Billmast.VcTypeSubId = VoucherBillType.VoucherbilltypeId " +
                //For Narration 
                " LEFT OUTER JOIN Narration " + dbNoLockString +
                " ON Billmast.BillmastId = Narration.BillmastId " +

        " WHERE Billmast.R = 0 AND Billmast.T = 0  AND " +
        " (ISNULL(VoLoanDetOTR.Dr,0) <> 0 OR ISNULL(VoLoanDetOTR.Cr,0) <>0) AND "
        + paraCondition + " Order By Billmast.Dt,BillMast.Tno";

            DataAccess.DataBase myDataBase = new DataAccess.DataBase();
            DataSet myDataset;
            using (IDbConnection conn = myDataBase.GetConnection())
            {
                myDataset = myDataBase.ExecuteDataset(conn, CommandType.Text, sqlCmd);
            }
            return myDataset; 
        }




        /// <summary>
        /// Get COmplete Transaction - Wqual to Acinfo Table
        /// </summary>
        /// <param name="paraCondition"></param>
        /// <returns></returns>
        public DataSet getLoanOtherChargesALLTransactionWithMemo(string paraCondition)
        {

            // Same columns, joins, filters and order as getLoanOtherChargesTransactionWithMemo,
            // with every reference reading VoLoanDetOTRAll instead of VoLoanDetOTR; keep the two
            // queries in step when editing.
            string dbNoLockString = Common.Settings.dbNoLockString;

            //In Memo VoLoanDetOTR narration is not saved as narration is not getting saved while saving the FA Entries(Also all stmnt table remakrs cannot be populated as all uses same Record)
            // So added "voloandetotr.remark" and voucher narration
            string sqlCmd = "SELECT " +
        " Billmast.BillmastId, Billmast.Dt,Billmast.Tno, Billmast.BillNo, Billmast.LocId, Billmast.SecId, Billmast.UN, Billmast.mid, " +
        " ISNULL(VoLoanDetOTRAll.Dr,0) As Dr, ISNULL(VoLoanDetOTRAll.Cr,0) As Cr,VoLoanDetOTRAll.elementid, AcSub.Account,AcSub.ShortAc, Account.Account AS OtrAccount,Account.Accountk as OtrAccountk," +

        " VoLoanDetOTRAll.Remark,  VoucherBillType.Name AS VcSubTypeName, VoucherBillType.Pfix AS VcSubTypePfix," +
                " ISNULL(Narration.Narration,'') AS Narration " +
        " FROM Billmast " + dbNoLockString +
        " INNER JOIN VoLoanDetOTRAll " + dbNoLockString +
        " ON Billmast.BillmastId = VoLoanDetOTRAll.BillMastID " +
        " INNER JOIN AcSub " + dbNoLockString +
        " ON VoLoanDetOTRAll.AcSubId = AcSub.AcMastId " +
        " INNER JOIN Account " + dbNoLockString +
        " ON VoLoanDetOTRAll.AcMastID = Account.AcMastId " +
        " INNER JOIN VoucherBillType ON Billmast.VcTypeSubId = VoucherBillType.VoucherbilltypeId " +
                //For Narration 
                " LEFT OUTER JOIN Narration " + dbNoLockString +
                " ON Billmast.BillmastId = Narration.BillmastId " +

        " WHERE Billmast.R = 0 AND Billmast.T = 0  AND " +
        " (ISNULL(VoLoanDetOTRAll.Dr,0) <> 0 OR ISNULL(VoLoanDetOTRAll.Cr,0) <>0) AND "
        + paraCondition + " Order By Billmast.Dt,BillMast.Tno";

            DataAccess.DataBase myDataBase = new DataAccess.DataBase();
            DataSet myDataset;
            using (IDbConnection conn = myDataBase.GetConnection())
            {
                myDataset = myDataBase.ExecuteDataset(conn, CommandType.Text, sqlCmd);
            }
            return myDataset;
        }




        /************************** Application Methods ***************************/
        public DataSet getVoLoanDetOthDueStatusByCondi(string filterCondiString)
        {
            // Derived table of dues: SUM(Dr-Cr) per AcMastID and AcSubID, and HAVING keeps only
            // positive totals. Dr 1000 and Cr 400 give 600 and are kept, while Dr 400 and Cr 400
            // give 0 and are dropped. The sign is the reverse of the Cr-Dr used in
            // getVoLoanDetOthChargeByCondi.
            string SQLCmd = "(SELECT SUM(Dr-Cr) AS BAL,AcMastID,AcSubID From VoLoanDetOTR " + Common.Settings.dbNoLockString +
                " WHERE " + filterCondiString +
                " GROUP BY AcMastID,AcSubID HAVING SUM(Dr-Cr) > 0) AS LnOthrCharge";
            // Joins each due to its charge Account, and through AcSubID to LoanViewAll for party
            // and loan details. AcSubK is a left join limited to the trimmed generalSetting.lang,
            // and it accepts a NULL PartyLang or the same language, so NameK is NULL when no such
            // row exists. Rows are ordered by charge PrintOrder, then the loan's LocId, Pfix, Vcno
            // and Sfix.
            string strCmd =
                "SELECT Account.Account As OthChAcName,Account.AccountK As OthChAcNameK, LnOthrCharge.AcmastId," +
                "ISNULL(LnOthrCharge.BAL,0) AS BAL,  " +
                "LnOthrCharge.AcSubID,LoanViewAll.Account,LoanViewAll.Name,LoanViewAll.PartyNo, " +
                "LoanViewAll.MemberNo, LoanViewAll.AcParentName,LoanViewAll.AcPfix,LoanViewAll.AcParentNameK," +
                "AcSubK.NameK " +
                " FROM Account " + Common.Settings.dbNoLockString + " INNER JOIN " + SQLCmd +
                " ON Account.AcmastId = LnOthrCharge.AcmastId " +
                " INNER JOIN LoanViewAll " + Common.Settings.dbNoLockString +
                " ON LoanViewAll.Acmastid = LnOthrCharge.AcSubID " +
                " LEFT OUTER JOIN AcSubK " + Common.Settings.dbNoLockString +
                " ON LoanViewAll.AcMastId = AcSubK.AcMastId " +
                " AND AcSubK.Lang ='" + Common.Settings.generalSetting.lang.Trim() + "' " +                
                " AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Common.Settings.generalSetting.lang.Trim() + "') " +
                " ORDER BY Account.PrintOrder,LoanViewAll.LocId, LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            DataAccess.DataBase myDataBase = new DataAccess.DataBase();
            DataSet myDataset;
            using (IDbConnection conn = myDataBase.GetConnection())
            {
                myDataset = myDataBase.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return myDataset; 
        }


        /// <summary>
        /// Added on date 06/03/19, used in subsidy
        /// </summary>
        /// <param name="acSubID"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        public DataSet getVoLoanDetSUBSIDY(string acSubID, string dt)
        {
            // Sums subsidy Dr and Cr per EffectDt for one AcSubId, up to and including dt, oldest
            // date first. acSubID has its quotes doubled, and dt passes through
            // Common.Utility.CleanDate before being quoted.
            string strCmd = "SELECT effectdt,SUM(DR) AS Dr,SUM(CR) AS Cr,AcSubId FROM VoLoanDetSubSidy WHERE AcSubId ='"
                + cleanSqlValue(acSubID) + "' AND EffectDt <='" + Common.Utility.CleanDate(dt)
                + "' GROUP BY EffectDt,AcSubId ORDER BY EffectDt";

            DataAccess.DataBase myDataBase = new DataAccess.DataBase();
            DataSet myDataset;
            using (IDbConnection conn = myDataBase.GetConnection())
            {
                myDataset = myDataBase.ExecuteDataset(conn, CommandType.Text,strCmd);
            }
            return myDataset;       
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; ab'c becomes
        /// ab''c. null is returned as null.
        /// </summary>
        private static string cleanSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }


    }
}
