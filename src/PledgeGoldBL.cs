/*
 * Business-layer report methods for gold pledged against loans. Each method creates its own
 * LoanMastDB and delegates to it, so no state is kept between calls. The issue and received lists
 * narrow the caller's transaction condition to principal entries of given voucher types. They then
 * pass one DataSet through three fill calls in a fixed order. getControlRegister is the only
 * method with logic of its own: it can add a location filter, fetches the issue and release
 * register, and then fills in the opening and closing packet counts and weights for each row.
 */
using System;
using System.Data;
using Loan;
using Loan.DAL;
using BusinessRules;
using Common;
using DataAccess;
using Loan.DAL;
namespace Loan
{
    public class PledgeGoldBL
	{
        public DataSet getGoldStockList(string filterCondi,string filterBalCondi,string balDate,string paraOrderString,string yrStartDt) 
        {
            LoanMastDB dbLoan = new LoanMastDB();
            return dbLoan.getGoldStockList(filterCondi, filterBalCondi,balDate, paraOrderString, yrStartDt);
        }
        public DataSet getGoldSummerisedStockList(string filterCondi, string filterBalCondi, string balDate, string paraOrderString, string yrStartDt)
        {
            LoanMastDB dbLoan = new LoanMastDB();
            return dbLoan.getGoldSummerisedStockList(filterCondi, filterBalCondi, balDate, paraOrderString, yrStartDt);
        }
        public DataSet jlIssueList(string paraCondi, string paraTranCondi, string paraDtCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, string yrStartDt)
        {
            // The fragment starts with AND, so it is joined onto whatever condition the caller
            // passed. The same narrowed string then goes to all three fill calls below.
            paraTranCondi += " AND VoLoanDetAll.VoTrTypeId ='#LNISSUE' AND ElementID ='#PRINCIPLE'";
            DataSet dsIssueList = new DataSet();
            LoanMastDB dbLoan = new LoanMastDB();
            // All three fill calls receive the same DataSet. paraBalCondi and yrStartDt reach only
            // this first call.
            dbLoan.fillLnMastTranList(dsIssueList, paraCondi, paraTranCondi, paraDtCondi, paraBalCondi, paraClBalDate, paraOrderString,yrStartDt); 
            dbLoan.fillPledgeGoldMastTranList(dsIssueList, paraCondi, paraTranCondi, paraDtCondi, paraClBalDate, paraOrderString);
            dbLoan.fillTransactionList(dsIssueList, paraCondi, paraTranCondi, paraDtCondi, paraClBalDate, paraOrderString);
            return dsIssueList;
        }
        public DataSet fillOpStock(DataSet fillDataSet,string  strFromDt, string strAcMastId,
            string strLocID, string strSecId,string yrStartDt)
        {
            LoanMastDB dbLoan = new LoanMastDB();
            return dbLoan. fillOpStock(fillDataSet, strFromDt, strAcMastId, strLocID, strSecId,yrStartDt);
        }
        public DataSet fillClStock(DataSet fillDataSet, string strToDt, string strAcMastId,
        string strLocID, string strSecId, string yrStartDt)
        {
            LoanMastDB dbLoan = new LoanMastDB();
            return dbLoan.fillClStock( fillDataSet,  strToDt, strAcMastId, strLocID, strSecId,yrStartDt);
        }
        public DataSet jlReceivedList(string paraCondi, string paraTranCondi, string paraDtCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, string yrStartDt)
        {
            // Unlike the issue list, this list takes #ACCLOSE vouchers as well as #LNRECEIPT, so
            // closing entries appear alongside ordinary receipts.
            paraTranCondi += "  AND ( VoLoanDetAll.VoTrTypeId ='#LNRECEIPT' or VoLoanDetAll.VoTrTypeId ='#ACCLOSE') AND ElementID ='#PRINCIPLE'";
            DataSet dsReceivedList = new DataSet();
            LoanMastDB dbLoan = new LoanMastDB();
            dbLoan.fillLnMastTranList(dsReceivedList, paraCondi, paraTranCondi, paraDtCondi, paraBalCondi, paraClBalDate, paraOrderString,yrStartDt); 
            dbLoan.fillPledgeGoldMastTranList(dsReceivedList, paraCondi, paraTranCondi, paraDtCondi, paraClBalDate, paraOrderString);
            dbLoan.fillTransactionList(dsReceivedList, paraCondi, paraTranCondi, paraDtCondi, paraClBalDate, paraOrderString);
            return dsReceivedList;
        }
        public DataSet jlBalanceRegister(string paraCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, string yrStartDt)

        {
            // Supplies a default-constructed LnStatusConfig; use the overload below to pass a
            // specific one.
            LnStatusConfig itLnStatus = new LnStatusConfig();   
            return jlBalanceRegister(paraCondi, paraBalCondi,paraClBalDate, paraOrderString, itLnStatus, yrStartDt);
        }

        public DataSet jlBalanceRegister(string paraCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, LnStatusConfig lnStatusConfig, string yrStartDt)
        {
            LoanMastDB dbLoan = new LoanMastDB();
            return dbLoan.jlBalanceRegister(paraCondi, paraBalCondi, paraClBalDate, paraOrderString, lnStatusConfig, yrStartDt);
        }
        public decimal getPledgeGoldValue(string acmastID)
        {
            LoanMastDB dbLoan = new LoanMastDB();
            return dbLoan.getPledgeGoldValue(acmastID);
        }
        public DataSet  getControlRegister(string strCondiString,
            string strFDt, string strTDt,string strLocID,string strSecId )
        {
            // Any value other than #ALL adds a location filter. Apostrophes are doubled, and a
            // null id becomes an empty string, so the filter then matches an empty LocId.
            if (strLocID != "#ALL")
            {
                strCondiString += " and  GldInOutView.LocId = '" + (strLocID ?? string.Empty).Replace("'", "''") + "'";
            }

             DataSet dsRegis; 
            LoanMastDB ldb = new LoanMastDB();

            string  strFdt;
            DateTime dt;
            string strStartDt;

            // The assembled condition string goes in as the first argument, the parameter named
            // strAcHeadId.
            dsRegis = getIssueAndReleaseRegister(strCondiString, strFDt, strTDt, strLocID, strSecId);
            // Rows are changed in place. The first returned table must hold the op, OPWt,
            // OPGrossWt, CL, ClWt and ClGrossWt columns as well as the issue and release totals.
            foreach (DataRow dr in dsRegis.Tables[0].Rows)
            {
                 strFdt = Utility.CleanDate(dr["dt"].ToString());
                // DateTime.Parse throws on an empty or unparsable dt value, which ends the whole
                // loop with an exception.
                dt = DateTime.Parse(dr["dt"].ToString());
                // Opening figures are taken as of the day before the row date, so a row dated day
                // N uses day N-1 as its cutoff. CL below uses day N itself.
                dt = dt.AddDays(-1);
                strStartDt = Utility.CleanDate(dt.ToString());
                dr["op"] = ldb.getOpPacket(dr["AcHeadId"].ToString(), strStartDt, strLocID,strSecId);   
                dr["OPWt"] = ldb.getOpNetWeight(dr["AcHeadId"].ToString(), strStartDt, strLocID, strSecId);
                dr["OPGrossWt"] = ldb.getOpGrossWeight(dr["AcHeadId"].ToString(), strStartDt, strLocID, strSecId);
                dr["CL"] = ldb.getOpPacket(dr["AcHeadId"].ToString(), strFdt, strLocID,strSecId);   
                // Closing net weight is opening plus issued minus released, for example 120.5 + 30
                // - 10.5 = 140. decimal.Parse throws if any of these cells is DBNull or empty.
                dr["ClWt"] = decimal.Parse(dr["OPWt"].ToString()) +
                                 decimal.Parse(dr["TotNWtIssue"].ToString()) - 
                            decimal.Parse(dr["TotNWtRelese"].ToString());


                // Gross weight follows the same rule, using the gross opening and the gross issue
                // and release totals.
                dr["ClGrossWt"] = decimal.Parse(dr["OPGrossWt"].ToString()) +
                                 decimal.Parse(dr["TotGrossIssue"].ToString()) -
                            decimal.Parse(dr["TotGrossRelese"].ToString());

            }
            return dsRegis;

        }
        private DataSet getIssueAndReleaseRegister(string strAcHeadId, string strFDt, string strTDt,string strLocID,string strSecId)
        {
            LoanMastDB ldb = new LoanMastDB();
            return ldb.getIssueAndReleaseRegister(strAcHeadId, strFDt, strTDt, strLocID, strSecId);
        }
        public DataSet jlStockReport(string strAcHeadId, string strTDt, string strLocID, string strSecId,string yrStartDt)
        {
            LoanMastDB ldb = new LoanMastDB();
            return ldb.jlStockReport(strAcHeadId, strTDt, strLocID, strSecId, yrStartDt);
        }
    }
}
