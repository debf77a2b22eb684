/*
 * Builds and fills the in-memory work table used to work out a loan's status, and fetches the
 * voucher rows for that loan. createWIPDataset makes a one-table DataSet. Its columns hold
 * principal running figures and the Int, Pint, Rint, ODInt and OthrInt groups, and nearly all
 * default to zero. addOutPutDataColumnsToTable widens a given table with summary columns. The
 * insert methods add marker rows to table 0 for the status date, the interest date, the DCB from
 * date and each quarter boundary with its grace date, copying the account ids from LnStatusConfig.
 * They need the createWIPDataset column set, because they write its Dt, QtrSlno and QtrGraceSlno
 * columns. getVoLoanDetPr turns the same config into a filter string, which a new LoanStatusDB
 * runs.
 */
using System;
using System.Data;
using Loan.DAL;
using System.Data.SqlClient;
using Common;
using BusinessRules.SmNotification;
using BusinessRules.Configuration;

namespace Loan
{
    public abstract partial class LnStatusBase
    {
        //-------------------------------------------------------
        //  Add Infrastructure Columns To WIP Table
        //-------------------------------------------------------
        public void addOutPutDataColumnsToTable(DataTable dtbl)
        {
            //-------------------------------
            if (!dtbl.Columns.Contains("AcSuperId"))
                dtbl.Columns.Add("AcSuperId", typeof(String));

            // Columns checked with Contains first are left alone when the table already has them,
            // so an existing AcSuperId, DT, Bal or TillDt keeps its own type and, for Bal, any
            // expression. Every column added without that check must not exist yet, because
            // DataColumnCollection.Add throws DuplicateNameException on a repeated name. The
            // method can therefore run only once on a given table.
            if (!dtbl.Columns.Contains("AcActId"))
                dtbl.Columns.Add("AcActId", typeof(String));

            if (!dtbl.Columns.Contains("IntToPr"))
                dtbl.Columns.Add("IntToPr", typeof(Int32));

            if (!dtbl.Columns.Contains("AcMastId"))
                dtbl.Columns.Add("AcMastId", typeof(String));

            if (!dtbl.Columns.Contains("AcSubId"))
                dtbl.Columns.Add("AcSubId", typeof(String));

            if (!dtbl.Columns.Contains("DT"))
                dtbl.Columns.Add("DT", typeof(DateTime));
            //-------------------------------

            dtbl.Columns.Add("DMDDT", typeof(DateTime));

            //------------------------------
            dtbl.Columns.Add("AcBal", typeof(Decimal));
            // Setting DefaultValue to the integer 0 on a Decimal column stores it converted to the
            // column type. New rows then start at 0 rather than DBNull, so sums and comparisons
            // over untouched rows need no null checks. The DateTime columns here, such as DMDDT,
            // get no default and stay DBNull until filled.
            dtbl.Columns["AcBal"].DefaultValue = 0;

            dtbl.Columns.Add("TotDispAmt", typeof(Decimal));
            dtbl.Columns["TotDispAmt"].DefaultValue = 0;

            dtbl.Columns.Add("TotRepaidAmt", typeof(Decimal));
            dtbl.Columns["TotRepaidAmt"].DefaultValue = 0;

            if (!dtbl.Columns.Contains("Bal"))
            {
                // Bal gets its default only when this method creates it. An existing Bal, such as
                // the computed one createWIPDataset defines, is not touched.
                dtbl.Columns.Add("Bal", typeof(Decimal));
                dtbl.Columns["Bal"].DefaultValue = 0;
            }

            dtbl.Columns.Add("TotRepaybleAmt", typeof(Decimal));
            dtbl.Columns["TotRepaybleAmt"].DefaultValue = 0;

            dtbl.Columns.Add("TotCurDmd", typeof(Decimal));
            dtbl.Columns["TotCurDmd"].DefaultValue = 0;


            dtbl.Columns.Add("TotOpOD", typeof(Decimal));
            dtbl.Columns["TotOpOD"].DefaultValue = 0;

            dtbl.Columns.Add("TotOD", typeof(Decimal));
            dtbl.Columns["TotOD"].DefaultValue = 0;

            dtbl.Columns.Add("TotODWithoutCurDmd", typeof(Decimal));
            dtbl.Columns["TotODWithoutCurDmd"].DefaultValue = 0;

            dtbl.Columns.Add("Oddt", typeof(DateTime));
            dtbl.Columns.Add("OdWithOutCurDmddt", typeof(DateTime));

            dtbl.Columns.Add("FullInstlOddt", typeof(DateTime));

            // BalInstallment and BalFullInstallment are Int32 counts, unlike the Decimal amounts
            // around them, so whatever fills them must store whole numbers.
            dtbl.Columns.Add("BalInstallment", typeof(Int32));
            dtbl.Columns["BalInstallment"].DefaultValue = 0;

            dtbl.Columns.Add("BalFullInstallment", typeof(Int32));
            dtbl.Columns["BalFullInstallment"].DefaultValue = 0;

            dtbl.Columns.Add("TotDmd", typeof(Decimal));
            dtbl.Columns["TotDmd"].DefaultValue = 0;

            dtbl.Columns.Add("TotAdvRcv", typeof(Decimal));
            dtbl.Columns["TotAdvRcv"].DefaultValue = 0;

            dtbl.Columns.Add("LastPrinceRcptDt", typeof(DateTime));

            //-------------------------------

            if (!dtbl.Columns.Contains("IntRate"))
            {
                dtbl.Columns.Add("IntRate", typeof(Decimal)); // this column already exists in wip table
                dtbl.Columns["IntRate"].DefaultValue = 0;
            }

            if (!dtbl.Columns.Contains("PintRate"))
            {
                dtbl.Columns.Add("PintRate", typeof(Decimal)); // this column already exists in wip table,
                dtbl.Columns["PintRate"].DefaultValue = 0;
            }

            if (!dtbl.Columns.Contains("RintRate"))
            {
                dtbl.Columns.Add("RintRate", typeof(Decimal)); // this column already exists in wip table,
                dtbl.Columns["RintRate"].DefaultValue = 0;
            }

            dtbl.Columns.Add("TOTINTOPDMD", typeof(Decimal));
            dtbl.Columns["TOTINTOPDMD"].DefaultValue = 0;

            dtbl.Columns.Add("TOTINTCURDMD", typeof(Decimal));
            dtbl.Columns["TOTINTCURDMD"].DefaultValue = 0;

            dtbl.Columns.Add("TOTCURPAIDINT", typeof(Decimal));
            dtbl.Columns["TOTCURPAIDINT"].DefaultValue = 0;

            dtbl.Columns.Add("TOTCURRVDINT", typeof(Decimal));
            dtbl.Columns["TOTCURRVDINT"].DefaultValue = 0;

            dtbl.Columns.Add("TOTADVANCERVDINT", typeof(Decimal));
            dtbl.Columns["TOTADVANCERVDINT"].DefaultValue = 0;

            dtbl.Columns.Add("OPDEMANDRCVDINT", typeof(Decimal));
            dtbl.Columns["OPDEMANDRCVDINT"].DefaultValue = 0;

            dtbl.Columns.Add("CURDEMANDRCVDINT", typeof(Decimal));
            dtbl.Columns["CURDEMANDRCVDINT"].DefaultValue = 0;

            dtbl.Columns.Add("RunCurTotInt", typeof(Decimal));
            dtbl.Columns["RunCurTotInt"].DefaultValue = 0;

            dtbl.Columns.Add("TotNIntRcv", typeof(Decimal));
            dtbl.Columns["TotNIntRcv"].DefaultValue = 0;

            dtbl.Columns.Add("TotPIntRcv", typeof(Decimal));
            dtbl.Columns["TotPIntRcv"].DefaultValue = 0;

            dtbl.Columns.Add("TotIntRcv", typeof(Decimal));
            dtbl.Columns["TotIntRcv"].DefaultValue = 0;

            dtbl.Columns.Add("LastIntRcptDt", typeof(DateTime));

            dtbl.Columns.Add("TotRIntPaid", typeof(Decimal));
            dtbl.Columns["TotRIntPaid"].DefaultValue = 0;

            dtbl.Columns.Add("BALINTB4ROUND", typeof(Decimal));
            dtbl.Columns["BALINTB4ROUND"].DefaultValue = 0;

            dtbl.Columns.Add("BalInt", typeof(Decimal));
            dtbl.Columns["BalInt"].DefaultValue = 0;

            dtbl.Columns.Add("BALINTDAYS", typeof(Int32));
            dtbl.Columns["BALINTDAYS"].DefaultValue = 0;

            dtbl.Columns.Add("BALPINTB4ROUND", typeof(Decimal));
            dtbl.Columns["BALPINTB4ROUND"].DefaultValue = 0;

            dtbl.Columns.Add("BalPInt", typeof(Decimal));
            dtbl.Columns["BalPInt"].DefaultValue = 0;

            dtbl.Columns.Add("BALRINTB4ROUND", typeof(Decimal));
            dtbl.Columns["BALRINTB4ROUND"].DefaultValue = 0;

            dtbl.Columns.Add("BalRInt", typeof(Decimal));
            dtbl.Columns["BalRInt"].DefaultValue = 0;

            dtbl.Columns.Add("NextInstDt", typeof(DateTime));

            dtbl.Columns.Add("NextInstAmt", typeof(Decimal));
            dtbl.Columns["NextInstAmt"].DefaultValue = 0;

            // TotInstallment, like IntToPr above, is an Int32 column with no DefaultValue. Rows
            // that never set it hold DBNull instead of 0, and readers must allow for that.
            dtbl.Columns.Add("TotInstallment", typeof(Int32));

            // createWIPDataset also defines TillDt, so this guard keeps a table that already has
            // it from failing on this column.
            if (!dtbl.Columns.Contains("TillDt"))
                dtbl.Columns.Add("TillDt", typeof(DateTime));

            dtbl.Columns.Add("LastInstDt", typeof(DateTime));
            //==========================================

            dtbl.Columns.Add("TotODIntRcv", typeof(Decimal));
            // The ODInt and OthrInt totals follow the same three-column pattern as the interest
            // totals above: a received total, a B4ROUND figure and a balance, each defaulting to
            // 0.
            dtbl.Columns["TotODIntRcv"].DefaultValue = 0;

            dtbl.Columns.Add("BALODINTB4ROUND", typeof(Decimal));
            dtbl.Columns["BALODINTB4ROUND"].DefaultValue = 0;

            dtbl.Columns.Add("BalODInt", typeof(Decimal));
            dtbl.Columns["BalODInt"].DefaultValue = 0;

            dtbl.Columns.Add("TotOthrIntRcv", typeof(Decimal));
            dtbl.Columns["TotOthrIntRcv"].DefaultValue = 0;

            dtbl.Columns.Add("BALOTHRINTB4ROUND", typeof(Decimal));
            dtbl.Columns["BALOTHRINTB4ROUND"].DefaultValue = 0;

            dtbl.Columns.Add("BalOthrInt", typeof(Decimal));
            dtbl.Columns["BalOthrInt"].DefaultValue = 0;


            dtbl.Columns.Add("TotalInt", typeof(Decimal));
            dtbl.Columns["TotalInt"].DefaultValue = 0;

            dtbl.Columns.Add("TotalOtherInt", typeof(Decimal));
            dtbl.Columns["TotalOtherInt"].DefaultValue = 0;

            dtbl.Columns.Add("LastRcptDt", typeof(DateTime));

            //--------------------------

            dtbl.Columns.Add("LimitAmount", typeof(Decimal));
            // LimitAmount defaults to 0. LimitCrossedDt and NextDueDtAfterLastRcptDt are DateTime
            // with no default, so they stay DBNull until something sets them.
            dtbl.Columns["LimitAmount"].DefaultValue = 0;

            dtbl.Columns.Add("LimitCrossedDt", typeof(DateTime));

            dtbl.Columns.Add("NextDueDtAfterLastRcptDt", typeof(DateTime));

        }


        //---------------------------------------------------------------
        //  Create WIP dataSet
        //---------------------------------------------------------------
        private DataSet createWIPDataset()
        {
            // Builds a new DataSet holding a single DataTable, which becomes Tables[0] for every
            // insert method in this class. Every numeric column except the computed Bal defaults
            // to 0, so freshly inserted marker rows can be added up straight away. The DateTime
            // columns DT, ToDt, RepayDt and TillDt and the string id columns have no default and
            // start as DBNull.
            DataSet wipDataSet = new DataSet();
            DataTable wipTable = new DataTable();

            // Flag starts at 0 on every row, including the marker rows the insert methods add,
            // since none of them sets it.
            wipTable.Columns.Add("Flag", typeof(Int32));
            wipTable.Columns["Flag"].DefaultValue = 0;

            wipTable.Columns.Add("AcSuperId", typeof(String));
            wipTable.Columns.Add("AcActId", typeof(String));
            wipTable.Columns.Add("AcMastId", typeof(String));
            wipTable.Columns.Add("AcSubId", typeof(String));
            wipTable.Columns.Add("DT", typeof(DateTime));

            //------------------------------
            wipTable.Columns.Add("PrDr", typeof(Decimal));
            wipTable.Columns["PrDr"].DefaultValue = 0;

            wipTable.Columns.Add("PrCr", typeof(Decimal));
            wipTable.Columns["PrCr"].DefaultValue = 0;

            wipTable.Columns.Add("DisPAmt", typeof(Decimal));
            wipTable.Columns["DisPAmt"].DefaultValue = 0;

            wipTable.Columns.Add("RepaidAmt", typeof(Decimal));
            wipTable.Columns["RepaidAmt"].DefaultValue = 0;

            wipTable.Columns.Add("RunDispAmt", typeof(Decimal));
            wipTable.Columns["RunDispAmt"].DefaultValue = 0;

            wipTable.Columns.Add("RunRepaidAmt", typeof(Decimal));
            wipTable.Columns["RunRepaidAmt"].DefaultValue = 0;

            // Bal is an expression column, so ADO.NET computes it on read from RunDispAmt minus
            // RunRepaidAmt and it cannot be written directly. Code that changes the balance must
            // update those two running columns instead. Both at their default 0 give Bal 0;
            // RunDispAmt 1000 and RunRepaidAmt 250 give 750.
            wipTable.Columns.Add("Bal", typeof(Decimal));
            wipTable.Columns["Bal"].Expression = "RunDispAmt - RunRepaidAmt";

            wipTable.Columns.Add("RShdlAmt", typeof(Decimal));
            wipTable.Columns["RShdlAmt"].DefaultValue = 0;

            wipTable.Columns.Add("RShdlAdj", typeof(Decimal));
            wipTable.Columns["RShdlAdj"].DefaultValue = 0;

            wipTable.Columns.Add("RpaybleAmt", typeof(Decimal));
            wipTable.Columns["RpaybleAmt"].DefaultValue = 0;

            wipTable.Columns.Add("RunRpayableAmt", typeof(Decimal));
            wipTable.Columns["RunRpayableAmt"].DefaultValue = 0;

            wipTable.Columns.Add("AdvRpaidAmt", typeof(Decimal));
            wipTable.Columns["AdvRpaidAmt"].DefaultValue = 0;

            wipTable.Columns.Add("CurDmd", typeof(Decimal));
            wipTable.Columns["CurDmd"].DefaultValue = 0;

            wipTable.Columns.Add("CurDmdWithOd", typeof(Decimal));
            wipTable.Columns["CurDmdWithOd"].DefaultValue = 0;

            wipTable.Columns.Add("OdWithoutCurDmd", typeof(Decimal));
            wipTable.Columns["OdWithoutCurDmd"].DefaultValue = 0;

            wipTable.Columns.Add("Od", typeof(Decimal));
            wipTable.Columns["Od"].DefaultValue = 0;

            wipTable.Columns.Add("ToDt", typeof(DateTime));
            wipTable.Columns.Add("RepayDt", typeof(DateTime));

            wipTable.Columns.Add("RepayAmount", typeof(Decimal));
            wipTable.Columns["RepayAmount"].DefaultValue = 0;

            wipTable.Columns.Add("TrIntPrince", typeof(Decimal));
            wipTable.Columns["TrIntPrince"].DefaultValue = 0;

            wipTable.Columns.Add("TrAmount", typeof(Decimal));
            wipTable.Columns["TrAmount"].DefaultValue = 0;

            wipTable.Columns.Add("SubSidyDr", typeof(Decimal));
            wipTable.Columns["SubSidyDr"].DefaultValue = 0;

            wipTable.Columns.Add("SubSidyCr", typeof(Decimal));
            wipTable.Columns["SubSidyCr"].DefaultValue = 0;

            wipTable.Columns.Add("SubSidyBal", typeof(Decimal));
            wipTable.Columns["SubSidyBal"].DefaultValue = 0;

            //------------------------------
            wipTable.Columns.Add("IntType", typeof(Int32));
            wipTable.Columns["IntType"].DefaultValue = 0;

            wipTable.Columns.Add("BalForInt", typeof(Decimal));
            wipTable.Columns["BalForInt"].DefaultValue = 0;

            wipTable.Columns.Add("IntRate", typeof(Decimal));
            wipTable.Columns["IntRate"].DefaultValue = 0;

            wipTable.Columns.Add("IntChanged", typeof(Decimal));
            wipTable.Columns["IntChanged"].DefaultValue = 0;

            wipTable.Columns.Add("CurInt", typeof(Decimal));
            wipTable.Columns["CurInt"].DefaultValue = 0;

            wipTable.Columns.Add("CurIntVo", typeof(Decimal));
            wipTable.Columns["CurIntVo"].DefaultValue = 0;

            wipTable.Columns.Add("CurIntRound", typeof(Decimal));
            wipTable.Columns["CurIntRound"].DefaultValue = 0;

            wipTable.Columns.Add("CurAdjInt", typeof(Decimal));
            wipTable.Columns["CurAdjInt"].DefaultValue = 0;

            wipTable.Columns.Add("CurTotInt", typeof(Decimal));
            wipTable.Columns["CurTotInt"].DefaultValue = 0;

            wipTable.Columns.Add("RunCurTotInt", typeof(Decimal));
            wipTable.Columns["RunCurTotInt"].DefaultValue = 0;

            wipTable.Columns.Add("RvdIntEntry", typeof(Decimal));
            wipTable.Columns["RvdIntEntry"].DefaultValue = 0;

            wipTable.Columns.Add("RvdAdjInt", typeof(Decimal));
            wipTable.Columns["RvdAdjInt"].DefaultValue = 0;

            wipTable.Columns.Add("RvdInt", typeof(Decimal));
            wipTable.Columns["RvdInt"].DefaultValue = 0;

            wipTable.Columns.Add("RunRvdInt", typeof(Decimal));
            wipTable.Columns["RunRvdInt"].DefaultValue = 0;

            wipTable.Columns.Add("IntBal", typeof(Decimal));
            wipTable.Columns["IntBal"].DefaultValue = 0;

            // IntAsPerShedule has no counterpart in the Pint, Rint, ODInt or OthrInt groups, which
            // otherwise repeat this group's pattern of base, current, running and balance columns.
            wipTable.Columns.Add("IntAsPerShedule", typeof(Decimal));
            wipTable.Columns["IntAsPerShedule"].DefaultValue = 0;

            //------------------------------
            wipTable.Columns.Add("BalForPint", typeof(Decimal));
            wipTable.Columns["BalForPint"].DefaultValue = 0;

            wipTable.Columns.Add("PintRate", typeof(Decimal));
            wipTable.Columns["PintRate"].DefaultValue = 0;

            wipTable.Columns.Add("PintChanged", typeof(Decimal));
            wipTable.Columns["PintChanged"].DefaultValue = 0;

            wipTable.Columns.Add("CurPint", typeof(Decimal));
            wipTable.Columns["CurPint"].DefaultValue = 0;

            wipTable.Columns.Add("CurPintVo", typeof(Decimal));
            wipTable.Columns["CurPintVo"].DefaultValue = 0;

            wipTable.Columns.Add("CurPintRound", typeof(Decimal));
            wipTable.Columns["CurPintRound"].DefaultValue = 0;

            wipTable.Columns.Add("CurAdjPint", typeof(Decimal));
            wipTable.Columns["CurAdjPint"].DefaultValue = 0;

            wipTable.Columns.Add("CurTotPint", typeof(Decimal));
            wipTable.Columns["CurTotPint"].DefaultValue = 0;

            wipTable.Columns.Add("RunCurPint", typeof(Decimal));
            wipTable.Columns["RunCurPint"].DefaultValue = 0;

            wipTable.Columns.Add("RvdPintEntry", typeof(Decimal));
            wipTable.Columns["RvdPintEntry"].DefaultValue = 0;

            wipTable.Columns.Add("RvdAdjPint", typeof(Decimal));
            wipTable.Columns["RvdAdjPint"].DefaultValue = 0;

            wipTable.Columns.Add("RvdPint", typeof(Decimal));
            wipTable.Columns["RvdPint"].DefaultValue = 0;

            wipTable.Columns.Add("RunRvdPint", typeof(Decimal));
            wipTable.Columns["RunRvdPint"].DefaultValue = 0;

            wipTable.Columns.Add("PintBal", typeof(Decimal));
            wipTable.Columns["PintBal"].DefaultValue = 0;

            //------------------------------
            wipTable.Columns.Add("BalForRint", typeof(Decimal));
            wipTable.Columns["BalForRint"].DefaultValue = 0;

            wipTable.Columns.Add("RintRate", typeof(Decimal));
            wipTable.Columns["RintRate"].DefaultValue = 0;

            wipTable.Columns.Add("RintChanged", typeof(Decimal));
            wipTable.Columns["RintChanged"].DefaultValue = 0;

            wipTable.Columns.Add("CurRint", typeof(Decimal));
            wipTable.Columns["CurRint"].DefaultValue = 0;

            wipTable.Columns.Add("CurRintVo", typeof(Decimal));
            wipTable.Columns["CurRintVo"].DefaultValue = 0;

            wipTable.Columns.Add("CurRintRound", typeof(Decimal));
            wipTable.Columns["CurRintRound"].DefaultValue = 0;

            wipTable.Columns.Add("CurAdjRint", typeof(Decimal));
            wipTable.Columns["CurAdjRint"].DefaultValue = 0;

            wipTable.Columns.Add("CurTotRint", typeof(Decimal));
            wipTable.Columns["CurTotRint"].DefaultValue = 0;

            wipTable.Columns.Add("RunCurRint", typeof(Decimal));
            wipTable.Columns["RunCurRint"].DefaultValue = 0;

            // The Rint group records settlements in PaidRintEntry, PaidAdjRint, PaidRint and
            // RunPaidRint, where the Int, Pint, ODInt and OthrInt groups use Rvd columns.
            wipTable.Columns.Add("PaidRintEntry", typeof(Decimal));
            wipTable.Columns["PaidRintEntry"].DefaultValue = 0;

            wipTable.Columns.Add("PaidAdjRint", typeof(Decimal));
            wipTable.Columns["PaidAdjRint"].DefaultValue = 0;

            wipTable.Columns.Add("PaidRint", typeof(Decimal));
            wipTable.Columns["PaidRint"].DefaultValue = 0;

            wipTable.Columns.Add("RunPaidRint", typeof(Decimal));
            wipTable.Columns["RunPaidRint"].DefaultValue = 0;

            wipTable.Columns.Add("RintBal", typeof(Decimal));
            wipTable.Columns["RintBal"].DefaultValue = 0;

            //------------------------------
            wipTable.Columns.Add("QtrSlno", typeof(Int32));
            // QtrSlno and QtrGraceSlno default to 0. Within this file only
            // insertIntOnODChargesDtRows sets them, to a quarter number counted from 1, so 0 means
            // no quarter number was set on that row.
            wipTable.Columns["QtrSlno"].DefaultValue = 0;

            wipTable.Columns.Add("QtrGraceSlno", typeof(Int32));
            wipTable.Columns["QtrGraceSlno"].DefaultValue = 0;

            wipTable.Columns.Add("BalForODInt", typeof(Decimal));
            wipTable.Columns["BalForODInt"].DefaultValue = 0;

            wipTable.Columns.Add("CurODint", typeof(Decimal));
            wipTable.Columns["CurODint"].DefaultValue = 0;

            wipTable.Columns.Add("CurODIntVo", typeof(Decimal));
            wipTable.Columns["CurODIntVo"].DefaultValue = 0;

            wipTable.Columns.Add("CurODIntRound", typeof(Decimal));
            wipTable.Columns["CurODIntRound"].DefaultValue = 0;

            wipTable.Columns.Add("CurAdjODInt", typeof(Decimal));
            wipTable.Columns["CurAdjODInt"].DefaultValue = 0;

            wipTable.Columns.Add("CurTotODInt", typeof(Decimal));
            wipTable.Columns["CurTotODInt"].DefaultValue = 0;

            wipTable.Columns.Add("RunCurODInt", typeof(Decimal));
            wipTable.Columns["RunCurODInt"].DefaultValue = 0;

            wipTable.Columns.Add("RvdODIntEntry", typeof(Decimal));
            wipTable.Columns["RvdODIntEntry"].DefaultValue = 0;

            wipTable.Columns.Add("RvdAdjODInt", typeof(Decimal));
            wipTable.Columns["RvdAdjODInt"].DefaultValue = 0;

            wipTable.Columns.Add("RvdODInt", typeof(Decimal));
            wipTable.Columns["RvdODInt"].DefaultValue = 0;

            wipTable.Columns.Add("RunRvdODInt", typeof(Decimal));
            wipTable.Columns["RunRvdODInt"].DefaultValue = 0;

            wipTable.Columns.Add("ODIntBal", typeof(Decimal));
            wipTable.Columns["ODIntBal"].DefaultValue = 0;

            //------------------------------
            wipTable.Columns.Add("BalForOthrInt", typeof(Decimal));
            wipTable.Columns["BalForOthrInt"].DefaultValue = 0;

            wipTable.Columns.Add("BalForOthrIntFillFlag", typeof(Int32));
            wipTable.Columns["BalForOthrIntFillFlag"].DefaultValue = 0;

            wipTable.Columns.Add("CurOthrint", typeof(Decimal));
            wipTable.Columns["CurOthrint"].DefaultValue = 0;

            wipTable.Columns.Add("CurOthrIntVo", typeof(Decimal));
            wipTable.Columns["CurOthrIntVo"].DefaultValue = 0;

            wipTable.Columns.Add("CurOthrIntRound", typeof(Decimal));
            wipTable.Columns["CurOthrIntRound"].DefaultValue = 0;

            wipTable.Columns.Add("CurAdjOthrInt", typeof(Decimal));
            wipTable.Columns["CurAdjOthrInt"].DefaultValue = 0;

            wipTable.Columns.Add("CurTotOthrInt", typeof(Decimal));
            wipTable.Columns["CurTotOthrInt"].DefaultValue = 0;

            wipTable.Columns.Add("RunCurOthrInt", typeof(Decimal));
            wipTable.Columns["RunCurOthrInt"].DefaultValue = 0;

            wipTable.Columns.Add("RvdOthrIntEntry", typeof(Decimal));
            wipTable.Columns["RvdOthrIntEntry"].DefaultValue = 0;

            wipTable.Columns.Add("RvdAdjOthrInt", typeof(Decimal));
            wipTable.Columns["RvdAdjOthrInt"].DefaultValue = 0;

            wipTable.Columns.Add("RvdOthrInt", typeof(Decimal));
            wipTable.Columns["RvdOthrInt"].DefaultValue = 0;

            wipTable.Columns.Add("RunRvdOthrInt", typeof(Decimal));
            wipTable.Columns["RunRvdOthrInt"].DefaultValue = 0;

            wipTable.Columns.Add("OthrIntBal", typeof(Decimal));
            wipTable.Columns["OthrIntBal"].DefaultValue = 0;

            //------------------------------
            wipTable.Columns.Add("TillDt", typeof(DateTime));

            // IsOpBal is Int16 with default 0, so any value stored in it must fit a short.
            wipTable.Columns.Add("IsOpBal", typeof(Int16));
            wipTable.Columns["IsOpBal"].DefaultValue = 0;

            // Adding the table makes it Tables[0], the index every insert method in this class
            // reads and writes.
            wipDataSet.Tables.Add(wipTable);

            return wipDataSet;
        }



        //---------------------------------
        //     GET Voucher Details
        //      Loan acc Specified
        //      Upto given date
        //---------------------------------
        private DataSet getVoLoanDetPr(LnStatusConfig lnStatusConfig)
        {
            // Builds the voucher filter from the loan's account ids: it always restricts to
            // AcmastId and AcSubId, then adds optional clauses. Each value goes through
            // escapeQuotes before being placed between single quotes. For ids M1 and S1, up-to
            // date D and no exclusion, the result is AcmastId ='M1' AND AcSubId ='S1' AND EffectDt
            // <='D'.
            String condition;
            condition = "AcmastId ='" + escapeQuotes(lnStatusConfig.lnAcmastId) +
                        "' AND AcSubId ='" + escapeQuotes(lnStatusConfig.lnAcSubId) + "'";

            // A null or empty up-to date skips this clause, which leaves vouchers of every effect
            // date in the result.
            if (lnStatusConfig.lnStatusUpToDate != null && lnStatusConfig.lnStatusUpToDate != String.Empty)
            {
                condition = condition + " AND EffectDt <='" + escapeQuotes(lnStatusConfig.lnStatusUpToDate) + "'";
            }

            // Only null skips the exclusion. An empty BillMastId string still appends BillmastID
            // <>'' to the condition.
            if (lnStatusConfig.lnExcludingBillMastId != null)
            {
                condition = condition + " AND BillmastID <>'" + escapeQuotes(lnStatusConfig.lnExcludingBillMastId) + "'";
            }

            // An empty order string is passed, so this call asks for no particular ordering.
            return getVoLoanDetPrByCondi(condition, string.Empty);
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted literal: A'B becomes
        /// A''B. Null comes back as null, and concatenating it adds nothing, so the caller ends up
        /// with an empty pair of quotes.
        /// </summary>
        private static String escapeQuotes(String value)
        {
            return value == null ? value : value.Replace("'", "''");
        }


        /// <summary>
        /// Creates a new LoanStatusDB on each call and passes the filter and order strings through
        /// unchanged. Callers must supply fully built condition text, as getVoLoanDetPr does.
        /// </summary>
        public DataSet getVoLoanDetPrByCondi(string paraCondition, string paraOrderCondition)
        {
            LoanStatusDB lnDb = new LoanStatusDB();

            return lnDb.getVoLoanDetPrByCondi(paraCondition, paraOrderCondition);
        }

        //---------------------------
        //  Sammerised loan Det
        //---------------------------
        public DataSet getSummerisedVoLoanDetPrByCondi(string filterString, string orderString)
        {
            // Follows the same pattern as getVoLoanDetPrByCondi, with a new LoanStatusDB per call,
            // but asks for the summarised voucher rows.
            LoanStatusDB lnDb = new LoanStatusDB();

            return lnDb.getSummerisedVoLoanDetPrByCondi(filterString, orderString);
        }

        //----------------------------------
        // Insert Date upto which
        // status is required
        //----------------------------------
        private void insertCurrentStatusRow(ref DataSet wipDataSet, LnStatusConfig lnStatusConfig)
        {
            // Adds a marker row at the status date, plus a second one for the interest date when
            // that is set and differs. AcmastId and Dt differ in case from the AcMastId and DT
            // columns but still resolve, because DataTable column lookup falls back to a
            // case-insensitive match. Columns left unset take their createWIPDataset defaults.
            DataRow dr = wipDataSet.Tables[0].NewRow();

            dr["AcSuperId"] = lnStatusConfig.lnAcSuperId;
            dr["AcActId"] = lnStatusConfig.lnAcActId;
            dr["AcmastId"] = lnStatusConfig.lnAcmastId;
            dr["AcSubId"] = lnStatusConfig.lnAcSubId;
            dr["Dt"] = lnStatusConfig.lnStatusUpToDate;

            wipDataSet.Tables[0].Rows.Add(dr);
            // AcceptChanges sets the new row's RowState to Unchanged instead of Added.
            wipDataSet.AcceptChanges();

            if (lnStatusConfig.lnIntUpToDate != null && lnStatusConfig.lnIntUpToDate != String.Empty)
            {
                // Both strings go through DateTime.Parse, so when an interest date is given the
                // status date must also parse, or this throws. A status date D1 with an interest
                // date D2 different from D1 gives two rows; D2 equal to D1 gives one, so the same
                // date is not marked twice.
                if (!DateTime.Parse(lnStatusConfig.lnIntUpToDate).Equals(DateTime.Parse(lnStatusConfig.lnStatusUpToDate)))
                {
                    dr = wipDataSet.Tables[0].NewRow();

                    dr["AcSuperId"] = lnStatusConfig.lnAcSuperId;
                    dr["AcActId"] = lnStatusConfig.lnAcActId;
                    dr["AcmastId"] = lnStatusConfig.lnAcmastId;
                    dr["AcSubId"] = lnStatusConfig.lnAcSubId;
                    dr["Dt"] = lnStatusConfig.lnIntUpToDate;

                    wipDataSet.Tables[0].Rows.Add(dr);
                    wipDataSet.AcceptChanges();
                }
            }
        }


        /// <summary>
        /// Adds one marker row at the DCB from date with the loan's account ids. Unlike the
        /// interest-date row in insertCurrentStatusRow, it is added without checking whether
        /// another row already has that date.
        /// </summary>
        private void insertDCBOpStatusRow(ref DataSet wipDataSet, LnStatusConfig lnStatusConfig)
        {
            DataRow dr = wipDataSet.Tables[0].NewRow();

            dr["AcSuperId"] = lnStatusConfig.lnAcSuperId;
            dr["AcActId"] = lnStatusConfig.lnAcActId;
            dr["AcmastId"] = lnStatusConfig.lnAcmastId;
            dr["AcSubId"] = lnStatusConfig.lnAcSubId;
            dr["Dt"] = lnStatusConfig.lnDcbFromDate;

            wipDataSet.Tables[0].Rows.Add(dr);
            wipDataSet.AcceptChanges();
        }

        //------------------------------------
        //  insert charges date rows
        //------------------------------------
        private void insertIntOnODChargesDtRows(ref DataSet wipDataSet, LnStatusConfig lnStatusConfig)
        {
            // Marks each quarter boundary from the loan's issue date up to the status date, and
            // the grace date after each, so later steps have a row at every one of those dates.
            // getLoanIssueDate is asked for the issue date as of the status date. A null or empty
            // answer leaves the table untouched.
            String loanDate = getLoanIssueDate(lnStatusConfig.lnAcSubId, lnStatusConfig.lnStatusUpToDate);

            if (!string.IsNullOrEmpty(loanDate))       //if new loan disbursed 
            {
                DataRow drTo;
                DateTime fromDate = DateTime.Parse(loanDate);
                // The first boundary is whatever Utility.getNextCalendarQuarter returns for the
                // issue date. The loop ends only because each later call returns a date that
                // eventually passes upToDt.
                DateTime toDate = Utility.getNextCalendarQuarter(fromDate);
                DateTime upToDt;
                DataRow[] drColl;

                DateTime graceDate;
                Int32 qtrNo = 0;

                upToDt = DateTime.Parse(lnStatusConfig.lnStatusUpToDate);
                // The bound is inclusive, so a boundary falling exactly on the status date is
                // still marked. qtrNo counts from 1: the first boundary gets QtrSlno 1, the next
                // 2, and so on.
                while (toDate <= upToDt)
                {
                    qtrNo++;

                    // An existing row on that date, such as one added by insertCurrentStatusRow,
                    // is reused and only tagged. When several rows share the date, only the first
                    // match gets the number. Matching depends on the Utility.CleanDate text
                    // comparing equal to the Dt values.
                    drColl = wipDataSet.Tables[0].Select("Dt ='" + Utility.CleanDate(toDate) + "'");
                    if (drColl.Length > 0)
                    {
                        drColl[0]["QtrSlno"] = qtrNo;
                    }
                    else
                    {
                        // No row exists at this boundary, so a new marker row is added with the
                        // account ids and quarter number, and its other columns take their
                        // defaults. Select returns Added rows, so later lookups in this loop,
                        // including the grace-date one, find this row before AcceptChanges runs.
                        drTo = wipDataSet.Tables[0].NewRow();
                        drTo["AcSuperId"] = lnStatusConfig.lnAcSuperId;
                        drTo["AcActId"] = lnStatusConfig.lnAcActId;
                        drTo["AcmastId"] = lnStatusConfig.lnAcmastId;
                        drTo["AcSubId"] = lnStatusConfig.lnAcSubId;
                        drTo["Dt"] = toDate;
                        drTo["QtrSlno"] = qtrNo;
                        wipDataSet.Tables[0].Rows.Add(drTo);
                    }


                    // below added for grace days interest on charges

                    graceDate = toDate.AddDays(lnStatusConfig.lnIntOnOdChargesGracePeriod);

                    // A grace date past the status date is skipped, though the quarter itself
                    // stays marked. With a grace period of 0 the grace date equals toDate, so the
                    // lookup finds the row just tagged or added, and that row carries both QtrSlno
                    // and QtrGraceSlno as qtrNo. With 10 days, the grace row lands 10 days after
                    // the boundary.
                    if (graceDate <= upToDt)
                    {
                        drColl = wipDataSet.Tables[0].Select("Dt ='" + Utility.CleanDate(graceDate) + "'");
                        if (drColl.Length > 0)
                        {
                            drColl[0]["QtrGraceSlno"] = qtrNo;
                        }
                        else
                        {
                            drTo = wipDataSet.Tables[0].NewRow();
                            drTo["AcSuperId"] = lnStatusConfig.lnAcSuperId;
                            drTo["AcActId"] = lnStatusConfig.lnAcActId;
                            drTo["AcmastId"] = lnStatusConfig.lnAcmastId;
                            drTo["AcSubId"] = lnStatusConfig.lnAcSubId;
                            drTo["Dt"] = graceDate;
                            drTo["QtrGraceSlno"] = qtrNo;
                            wipDataSet.Tables[0].Rows.Add(drTo);
                        }
                    }

                    // Advancing toDate here is the only step that moves the loop toward its end.
                    toDate = Utility.getNextCalendarQuarter(toDate);
                }
                // A single AcceptChanges after the loop commits both the new rows and the QtrSlno
                // and QtrGraceSlno edits to existing rows, leaving every row Unchanged.
                wipDataSet.AcceptChanges();
            }
        }
    }
}
