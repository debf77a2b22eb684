/*
 * Builds loan repayment schedules in three forms: a level EMI from the annuity formula, a preview
 * table of dated installments, and repayment detail rows appended to a RepayMastDS from the
 * settings in its first RPayMast row. Interest is simple day-based interest, balance × rate × days
 * / 36500. In the EMI paths it is rounded to whole units, and the fractional remainder is carried
 * into the next installment. Each schedule walks the installments in order and takes each due date
 * from the first date plus a growing interval offset. Principal is capped against the total to
 * repay, and the last installment takes whatever remains. The slab helpers first add five PRDSLAB
 * columns to a table and then fill them per row from product slab lookups, so addPeriodSlabColumns
 * has to run before either fill method.
 */
using System;
using System.Data;
using BusinessRules;
using System.Data.Common;
using Common;
using Loan.DS;
namespace Loan
{
    /// <summary>
    /// Holds no fields, so every method works only on its arguments and the data sets passed in,
    /// and one instance can serve any number of calls.
    /// </summary>
    public class LoanHelper
    {
      
        /// <summary>
        /// This function is used for calculating emi amount based on general formula
        /// </summary>
        /// <param name="amount"></param>
        /// <param name="months"></param>
        /// <param name="intRate"></param>
        /// <returns></returns>
        public decimal getEMI(decimal amount, int months, decimal intRate)
        {
            // The decimal inputs pass through their string form into double because Math.Pow works
            // only on double, and the result goes back to decimal the same way at the end.
            double pAmt = double.Parse(amount.ToString());
            double nMon = double.Parse(months.ToString());
            double nRate = double.Parse(intRate.ToString());

            double emi = 0;
            // n1 is the growth factor per period, 1 + r, where the annual percentage rate is
            // divided by 1200 (12 months times 100).
            double n1 = (1 + (nRate/1200));
            double n2=pAmt*Math.Pow(n1, nMon);
            double d = nRate == 0 ? nMon : ((Math.Pow(n1,nMon)) - 1)/(nRate/1200);
            // This is the standard annuity formula P*r*(1+r)^n / ((1+r)^n - 1), written as n2/d.
            // Example: 100000 over 12 months at 12% gives about 8885. A zero rate takes d as the
            // month count, so the amount is split evenly.
            emi = n2/d;
            // Math.Round on a decimal rounds to a whole unit with banker's rounding, so an exact
            // .5 goes to the nearest even value.
            return Math.Round(decimal.Parse(emi.ToString()));
        }

        /// <summary>
        /// Function returns loan emi breakup list (includes prince,int,emiAmt,diffDays,balance
        /// </summary>
        /// <param name="amount"></param>
        /// <param name="firstamt"></param>
        /// <param name="intRate"></param>
        /// <param name="lnIssueDt"></param>
        /// <param name="emiStartDt"></param>
        /// <param name="instlInterwal">installment inter val</param>
        /// <param name="totIntstalments"></param>
        /// <returns></returns>
        public DataSet getEMIList(decimal amount, decimal firstamt, decimal intRate, string lnIssueDt, string emiStartDt,int instlInterwal,int totIntstalments)
        {
            // Builds a standalone preview table with one row per installment: date, principal,
            // interest, total, remaining balance and days since the previous date. getEMI receives
            // the installment count as its month count.
            DataSet emiListDS = new DataSet();
            DataTable emiListDt = new DataTable();
            // Inserting columns into output datatable
            emiListDt.Columns.Add("Dt", typeof(DateTime));
            emiListDt.Columns.Add("PrinceAmt", typeof(decimal));
            emiListDt.Columns.Add("IntAmt", typeof(decimal));
            emiListDt.Columns.Add("EmiAmt", typeof(decimal));
            emiListDt.Columns.Add("Balance", typeof(decimal));
            emiListDt.Columns.Add("DiffDays", typeof(int));
            emiListDS.Tables.Add(emiListDt);

            // to find out emi amount
            decimal emi = getEMI(amount, totIntstalments, intRate);


            // Converting issue date and emi start date
            DateTime issueDt = DateTime.Parse(Utility.CleanDate(lnIssueDt));
            DateTime emiDt = DateTime.Parse(Utility.CleanDate(emiStartDt));
            DateTime prevEmiDt = emiDt;
            decimal intRateDay;
            decimal intAmt;
            decimal prinAmt;
            decimal balanceAmt = intRate;

            // inserting first rows in to outputtable
            DataRow newRow = emiListDS.Tables[0].NewRow();
            newRow["Dt"] = emiDt;
            // The first installment's interest covers the days from the issue date to the first
            // EMI date, charged on the full amount.
            int diffDays = Utility.dayDifference(issueDt, emiDt);
            // Example: 100000 at 12% over 31 days gives 1019.178..., rounded to 1019.18. The next
            // line books 1019 and keeps 0.18 in intRateDay for the following row.
            intRateDay = Math.Round(((amount * intRate * diffDays) / 36500), 2);
            intAmt = Math.Round(intRateDay); intRateDay = intRateDay - intAmt;
            newRow["IntAmt"] = intAmt;
            // A nonzero firstamt replaces the EMI for the first row only. Its principal is that
            // amount less the interest, and later rows go back to the computed EMI.
            if (firstamt == 0)
            {
                prinAmt = emi - intAmt;
            }
            else
                prinAmt = firstamt - intAmt;
            newRow["PrinceAmt"] = prinAmt;
            newRow["EmiAmt"] = prinAmt + intAmt;
            balanceAmt = amount - prinAmt; //reduce prince from total amount
            newRow["Balance"] = balanceAmt;
            newRow["DiffDays"] = diffDays;
            emiListDS.Tables[0].Rows.Add(newRow);
            decimal princeTotAmt = prinAmt; // for final row difference check purpose
          
            

            // Inserting installment rows in to output table
            DateTime startDt = emiDt;
            // i starts at 2 because the first installment was written above. j is the month offset
            // from the first date and grows by instlInterwal on each pass.
            for (int i = 2, j = instlInterwal; i <= totIntstalments; i++) // i for counter ; j for interval
            {

                issueDt = startDt.AddMonths(j);
                newRow = emiListDS.Tables[0].NewRow();
                newRow["Dt"] = issueDt;
                
                // Interest days run from the previous due date held in prevEmiDt, which starts as
                // the first EMI date.
                diffDays = Utility.dayDifference(prevEmiDt, issueDt);
                
                // The remainder carried from earlier rows is added before rounding so the
                // fractions are not lost over the schedule. For example, 0.18 carried plus 905.42
                // gives 905.60, which is booked as 906 with -0.40 carried.
                intRateDay=Math.Round(((balanceAmt * intRate * diffDays ) /36500)+intRateDay,2);
                intAmt = Math.Round(intRateDay);
                intRateDay = intRateDay - intAmt; // carrying the rounding remainder to the next installment.
                
                prinAmt = emi - intAmt;
                newRow["IntAmt"] = intAmt;
                // The last installment, or any row whose principal would push the principal total
                // past the loan amount, pays the whole remaining balance instead of the EMI's
                // principal, and the balance drops to zero.
                if (i == totIntstalments || princeTotAmt + prinAmt > amount)
                {
                    newRow["PrinceAmt"] = balanceAmt;
                    newRow["EmiAmt"] = balanceAmt + intAmt;
                    balanceAmt = 0;

                }
                else
                {
                    newRow["PrinceAmt"] = prinAmt;
                    newRow["EmiAmt"] = prinAmt + intAmt;

                    balanceAmt -= prinAmt;
                }
                newRow["DiffDays"] = diffDays;
               
                newRow["Balance"] = balanceAmt;
                princeTotAmt += prinAmt;

                emiListDS.Tables[0].Rows.Add(newRow);
                j += instlInterwal;
                prevEmiDt = issueDt;
               
            }
           
            return emiListDS;
        }



        /// <summary>
        /// this loan dataset should unconditionally contain the prdslabtrmast,LPRDINTERVAL
        /// Adding new column into dataset for given repayment type for period related slabs.
        /// There should be Issuedt or From date & Maturity date or Todate as columns in output dataset
        /// </summary>
        /// <param name="outputDs"></param>
        public void addPeriodSlabColumns(DataSet outputDs)
        {

            // Adds five slab columns to the first table. The defaults of 0 or an empty string give
            // rows that no slab matches a value instead of DBNull. Calling this twice on the same
            // table throws, because DataColumnCollection.Add rejects a duplicate column name.
            outputDs.Tables[0].Columns.Add("PRDSLABSLNO", typeof(int));
            outputDs.Tables[0].Columns["PRDSLABSLNO"].DefaultValue = 0;
            outputDs.Tables[0].Columns.Add("PRDSLABID", typeof(string));
            outputDs.Tables[0].Columns["PRDSLABID"].DefaultValue = "";
            outputDs.Tables[0].Columns.Add("PRDSLABNAME", typeof(string));
            outputDs.Tables[0].Columns["PRDSLABNAME"].DefaultValue = "";
            outputDs.Tables[0].Columns.Add("PRDSLABSUBID", typeof(string));
            outputDs.Tables[0].Columns["PRDSLABSUBID"].DefaultValue = "";
            outputDs.Tables[0].Columns.Add("PRDSLABSUBNAME", typeof(string));
            outputDs.Tables[0].Columns["PRDSLABSUBNAME"].DefaultValue = "";
        }
       /// <summary>
        /// Fills the amount slab columns of a loan based on given product slab id & loan amount
       /// amount should have <=condition only.No default condition.
        /// </summary>
        /// <param name="myOutPutRow"></param>
        /// <param name="prdSlabID"></param>
        /// <param name="amount"></param>
        public void fillLnAmountSlab(DataRow myOutPutRow,string prdSlabID, decimal amount)
        {
            // Looks up the amount slab for the product and amount, and copies only the first
            // returned row. When the lookup returns null or no rows, the output row keeps the slab
            // values it already had, such as the defaults. The five target columns must already
            // exist or the row indexer throws.
            PrdSlabTr prdSlabTrBo = new PrdSlabTr();
            DataSet prdSlabDs = prdSlabTrBo.getAmountSlab(prdSlabID, amount);
            if ((prdSlabDs) != null)
            {
                if (prdSlabDs.Tables[0].Rows.Count != 0)
                {
                    myOutPutRow["PRDSLABSLNO"] = prdSlabDs.Tables[0].Rows[0]["SLNO"];
                    myOutPutRow["PRDSLABID"] = prdSlabDs.Tables[0].Rows[0]["PrdSlabTrDetID"];
                    myOutPutRow["PRDSLABNAME"] = prdSlabDs.Tables[0].Rows[0]["Name"];
                    myOutPutRow["PRDSLABSUBID"] = prdSlabDs.Tables[0].Rows[0]["PrdSlSubType"];
                    myOutPutRow["PRDSLABSUBNAME"] = prdSlabDs.Tables[0].Rows[0]["PrdSlSubTypeName"];
                }
            }
        }

        /// <summary>
        /// Fills the period slab columns based on the loan the given from & to dates(issue/maturity date)
        /// </summary>
        /// <param name="myOutPutRow"></param>
        /// <param name="prdSlabTrID"></param>
        /// <param name="fromDate">issue date</param>
        /// <param name="toDate">maturity date</param>
        public void fillLNPeriodSlab(DataRow myOutPutRow, string prdSlabTrID,string fromDate,string toDate)
        {
            // Both dates are required, and if either is empty the row is left untouched. Otherwise
            // the dates go through Utility.CleanDate before the period slab lookup, and, as with
            // the amount slab, only the first returned row is copied.
            if (fromDate != string.Empty && toDate != string.Empty)
            {
                PrdSlabTr prdSlabTrBo = new PrdSlabTr();
                DataSet prdSlabDs = prdSlabTrBo.getPeriodSlab(prdSlabTrID, Utility.CleanDate(fromDate), Utility.CleanDate(toDate));
                if ((prdSlabDs) != null)
                {
                    if (prdSlabDs.Tables[0].Rows.Count != 0)
                    {
                        myOutPutRow["PRDSLABSLNO"] = prdSlabDs.Tables[0].Rows[0]["SLNO"];
                        myOutPutRow["PRDSLABID"] = prdSlabDs.Tables[0].Rows[0]["PrdSlabTrDetID"];
                        myOutPutRow["PRDSLABNAME"] = prdSlabDs.Tables[0].Rows[0]["Name"];
                        myOutPutRow["PRDSLABSUBID"] = prdSlabDs.Tables[0].Rows[0]["PrdSlSubType"];
                        myOutPutRow["PRDSLABSUBNAME"] = prdSlabDs.Tables[0].Rows[0]["PrdSlSubTypeName"];
                    }
                }
            }

        }
       

         /// <summary>
         /// This function used for filling EMI shedule
         /// </summary>
         /// <param name="repayMastDS"></param>
         /// <param name="sancDt"></param>
         /// <param name="firstEMIAmt"></param>
        public  void fillEMIShedule(RepayMastDS repayMastDS, string sancDt,decimal firstEMIAmt)
        {

            // Reads all settings from the first RPayMast row and appends one RPayDet row per
            // installment. RPayAmt is the principal to repay and EmiAmt is the regular
            // installment; both are parsed from their string form.
            DataRow rpayMastRow = repayMastDS.Tables["RPayMast"].Rows[0];
                     
            DateTime startDt = DateTime.Parse(rpayMastRow["FirstDt"].ToString());
            decimal emi_amt = decimal.Parse(rpayMastRow["EmiAmt"].ToString());
            decimal dbl_emi_amt = decimal.Parse(rpayMastRow["RPayAmt"].ToString());
            int interwalPeriod = int.Parse(rpayMastRow["IntwlPrd"].ToString());
            int interwalPeriodType = int.Parse(rpayMastRow["IntwlPrdtype"].ToString());
            int inst_no = int.Parse(rpayMastRow["NoOfInstment"].ToString());
            decimal int_rate = decimal.Parse(rpayMastRow["IntRate"].ToString());
            int is_reschedule_eom = int.Parse(rpayMastRow["IsReSheduleEOM"].ToString());
            int isreschedule = int.Parse(rpayMastRow["IsReShedule"].ToString());
            DateTime rpaydt = DateTime.Parse(rpayMastRow["dt"].ToString());
            DateTime nextdt;

            decimal princAmt = 0;
            decimal princTotAmt = 0;
            decimal modifedEmiAmt = 0;


           
            // balance is the principal still owed. int_rem_amt is the interest fraction carried
            // between rows, so rounding each row to whole units does not lose the fractions.
            decimal balance = dbl_emi_amt;
            decimal int_rem_amt = 0;
            decimal iamt;
            int diffdays;
            decimal intamt;
            DataRow repayDetRow;

            // interwalPeriod_count is the offset from the first date to the next installment and
            // grows by one interval per row.
            int interwalPeriod_count = interwalPeriod;

             // With no installment count given, the count is derived from FirstDt and EndDt by
             // getTotNoOfInsatllments. It is not written back to the master row here, unlike in
             // fillNORMALFLATShedule.
             if (inst_no == 0) //not given user input ie if maturity amount NO Input
            {

                inst_no = this.getTotNoOfInsatllments(startDt.ToString(), rpayMastRow["EndDt"].ToString(),interwalPeriod,interwalPeriodType);
            }
            else
            {
                //If User entered total no of inst,we have to calcualte edn date
                if (rpayMastRow.IsNull("EndDt"))
                {
                    // The end date is the first date moved by (n - 1) intervals, because the first
                    // installment falls on FirstDt itself; 12 installments at interval 1 end 11
                    // intervals after FirstDt.
                    nextdt = Utility.getNextInterwalDate(startDt, (inst_no - 1) * interwalPeriod, interwalPeriodType);
                    if (is_reschedule_eom == 1)
                    {
                        nextdt = Utility.getMonthEndDt(nextdt);
                    }
                    rpayMastRow["EndDt"] = Utility.CleanDate(nextdt.ToString());
                }
            }

            DateTime prev_dt = startDt;
            // narEndt keeps the original first date. Later dates are computed from it plus the
            // growing offset, so a month-end adjustment on one date does not shift the dates after
            // it.
            DateTime narEndt = startDt;
          
            for (int j = 1; j <= inst_no; j++)
            {
                
                // Stops early once the principal is repaid, which happens when a large first EMI
                // or the capping below clears the balance before inst_no rows.
                if (balance <= 0)
                    return;

                repayDetRow = repayMastDS.Tables["RPayDet"].NewRow();

               
                repayDetRow["RPayDetId"] = BusinessHelper.NewPrimaryID("RPayDet");
                repayDetRow["AcmastId"] = rpayMastRow["AcmastId"];

              


                // When IsReShedule is 1, the first row's interest days run from the reschedule
                // date in the master's dt column; otherwise they run from the sanction date passed
                // in.
                if (j == 1)
                {
                    if (isreschedule == 1)
                    {
                        diffdays = Utility.dayDifference(rpaydt, startDt);
                        
                    }
                    else
                        diffdays = Utility.dayDifference(DateTime.Parse(sancDt), startDt);
                }
                else
                {

                    // With IsReSheduleEOM set, each due date moves to the end of its month, here
                    // and for the computed end date above.
                    startDt = Utility.getNextInterwalDate(narEndt, interwalPeriod_count, interwalPeriodType);
                    if (is_reschedule_eom == 1)
                    {
                        startDt = Utility.getMonthEndDt(startDt);
                    }
                    diffdays = Utility.dayDifference(prev_dt, startDt);
                    interwalPeriod_count += interwalPeriod;
                }
                repayDetRow["Dt"] = Utility.CleanDate(startDt.ToString());

                // Example: a balance of 50000 at 10% over 30 days gives 410.958..., rounded to
                // 410.96. The next line books 411 and carries -0.04, which reduces the next row's
                // interest.
                iamt = Math.Round(((balance * int_rate * diffdays) / 36500) + int_rem_amt, 2);
                intamt = Math.Round(iamt); int_rem_amt = iamt - intamt;
               
                // A positive firstEMIAmt replaces the master EMI for the first installment only.
                if (j == 1 && firstEMIAmt >0)
                {
                    modifedEmiAmt = firstEMIAmt;
                }
                else
                {
                    modifedEmiAmt = emi_amt;
                }
                // When the balance is below the installment, the installment shrinks to balance
                // plus interest so that its principal equals the balance exactly.
                if (balance < modifedEmiAmt)
                {
                    modifedEmiAmt = balance + intamt;
                }

                repayDetRow["IntAmt"] = intamt;

                princAmt = modifedEmiAmt - intamt;
                //increase int amt if the principal total exceeds the repay amount
                if (princTotAmt + princAmt > dbl_emi_amt)
                {
                    // diff is RPayAmt minus the overshooting principal total. It feeds a day-based
                    // adjustment to the interest, written to IntAmt rounded, before the principal
                    // is cut back to what is left of RPayAmt.
                    decimal diff = dbl_emi_amt - (princTotAmt + princAmt);
                    intamt += Math.Round((diff * int_rate * diffdays) / 36500, 2);
                    repayDetRow["IntAmt"] = Common.Utility.roundToNearest(intamt, 0);
                    princAmt = dbl_emi_amt - princTotAmt;
                }
                // On the last row any shortfall is added to the principal so the principal total
                // reaches RPayAmt exactly.
                if (j == inst_no)
                {
                    if (princTotAmt + princAmt < dbl_emi_amt)
                    {
                        princAmt = dbl_emi_amt - princTotAmt;
                    }
                }
                princTotAmt += princAmt;
               

                
                repayDetRow["Amount"] = princAmt;

                repayDetRow["IsReShedule"] = rpayMastRow["IsReShedule"];
               
                

                // EmiAmt is rebuilt from the stored IntAmt, so in the overshoot case it reflects
                // the rounded value written there rather than the local intamt.
                repayDetRow["EmiAmt"] = princAmt + (repayDetRow.IsNull("IntAmt") ? 0 : decimal.Parse(repayDetRow["IntAmt"].ToString()));
             
                

                balance -= princAmt;
                Utility.FillLink(repayDetRow, rpayMastRow, "RPayMastId", rpayMastRow["RPayMastId"].ToString(), j);
                repayMastDS.Tables["RPayDet"].Rows.Add(repayDetRow);
                // prev_dt feeds the next row's day count and has to change only after this row's
                // interest has been computed.
                prev_dt = startDt;

            }
        }


         /// <summary>
         /// This function used for filling normal/flat shedule
         /// </summary>
         /// <param name="repayMastDS"></param>
         /// <param name="sancDt"></param>
         public void fillNORMALFLATShedule(RepayMastDS repayMastDS, string sancDt)
         {

             // Builds principal rows for RpayType 2 (flat) and any other type (normal) from the
             // first RPayMast row. Installment amounts come straight from FirstAmt for the first
             // row and from IntwlAmt for the rest, not from a formula.
             DataRow mastRow = repayMastDS.Tables["RPayMast"].Rows[0];


             DateTime startDt = DateTime.Parse(mastRow["FirstDt"].ToString());
             decimal dbl_emi_amt = decimal.Parse(mastRow["RPayAmt"].ToString());
             int interwalPeriod = int.Parse(mastRow["IntwlPrd"].ToString());
             int interwalPeriodType = int.Parse(mastRow["IntwlPrdtype"].ToString());
             int inst_no = int.Parse(mastRow["NoOfInstment"].ToString());
             int rpaytype = int.Parse(mastRow["RpayType"].ToString());
             decimal firstemi_amt = decimal.Parse(mastRow["FirstAmt"].ToString());
             decimal intwl_amt = decimal.Parse(mastRow["IntwlAmt"].ToString());


             decimal int_rate = decimal.Parse(mastRow["IntRate"].ToString());

            
             int is_reschedule_eom = int.Parse(mastRow["IsReSheduleEOM"].ToString());

             // balance counts the principal already scheduled and totAmount the principal still
             // owed; after each row the two add up to RPayAmt.
             decimal amount = 0;
             decimal balance = 0;
             decimal totAmount = 0;

             totAmount = dbl_emi_amt;
            

             //Calculating EndDate
             DateTime nextdt;

            
            if (inst_no==0)
            {
               inst_no = this.getTotNoOfInsatllments(startDt.ToString(), mastRow["EndDt"].ToString(), interwalPeriod, interwalPeriodType);

               // The derived installment count is written back to the master row.
               mastRow["NoOfInstment"] = inst_no;

            }
            else
            {
                if (mastRow.IsNull("EndDt"))
                {
                    nextdt = Utility.getNextInterwalDate(startDt, (inst_no - 1) * interwalPeriod, interwalPeriodType);
                    if (is_reschedule_eom == 1)
                    {
                        nextdt = Utility.getMonthEndDt(nextdt);
                    }
                    mastRow["EndDt"] = Utility.CleanDate(nextdt.ToString());
                }
            }
                    
             
             //Some Variaivanles Used For Flat Type
             DataRow repayDetRow;
             decimal intFlatAmount = 0;
             // Convert.ToDateTime(null) yields DateTime.MinValue. A missing IntFromDt therefore
             // leaves the flat interest window open at its start, while a missing IntToDt ends the
             // window at MinValue, so no due date falls inside it.
             DateTime intFlatFrmDt = Convert.ToDateTime(null);
             DateTime intFlatToDt  = Convert.ToDateTime(null);
             if (rpaytype == 2)
             {
                 // For RpayType 2, a fixed IntAmount is charged on every installment dated within
                 // IntFromDt to IntToDt inclusive.
                 intFlatAmount = decimal.Parse(mastRow["IntAmount"].ToString());
                 if (!mastRow.IsNull("IntFromDt"))
                     intFlatFrmDt = DateTime.Parse(Utility.CleanDate(mastRow["IntFromDt"].ToString()));
                 if (!mastRow.IsNull("IntToDt"))
                     intFlatToDt = DateTime.Parse(Utility.CleanDate(mastRow["IntToDt"].ToString()));
             }

             //Some Variveables Used for normal type
             DateTime d1 = DateTime.Parse(mastRow["DT"].ToString());


             // start_dt keeps the first date. Later dates are that date plus i intervals, with i
             // growing by interwalPeriod each row, so month-end adjustments do not accumulate.
             DateTime start_dt = startDt;

             for (int i = interwalPeriod, j = 1; j <= inst_no; j++)
             {
                 // Stops once everything is scheduled, for example when FirstAmt alone covers
                 // RPayAmt.
                 if (totAmount <= 0)
                     return;

                 repayDetRow = repayMastDS.Tables["RPayDet"].NewRow();
                 repayDetRow["RPayDetId"] = BusinessHelper.NewPrimaryID("RPayDet");
                 repayDetRow["AcmastId"] = mastRow["AcmastId"];


                 if (j == 1)
                 {
                     amount = firstemi_amt;
                 }
                 else
                 {
                     startDt = Utility.getNextInterwalDate(start_dt, i, interwalPeriodType);
                     if (is_reschedule_eom == 1)
                     {
                         startDt = Utility.getMonthEndDt(startDt);
                     }
                     amount = intwl_amt;
                     i += interwalPeriod;
                 }
                 // Caps the row so the scheduled total never exceeds RPayAmt. For example, with
                 // RPayAmt 10000, 9000 already scheduled and IntwlAmt 2000, this row becomes 1000.
                 if (balance + amount > dbl_emi_amt)
                 {
                     amount = dbl_emi_amt - balance;
                 }
                 // The last row takes up any shortfall, so all of RPayAmt is scheduled even when
                 // the count is too small for the given amounts.
                 if (j == inst_no)
                 {
                     if (balance + amount < dbl_emi_amt)
                     {
                         amount = dbl_emi_amt - balance;
                     }
                 }
                 balance += amount;
                 repayDetRow["Amount"] = amount;
                 repayDetRow["Dt"] = Utility.CleanDate(startDt.ToString());
                 

                 repayDetRow["IsReShedule"] = mastRow["IsReShedule"];

                 // Only the flat branch sets EmiAmt here; the normal branch writes interest only.
                 if (rpaytype == 2) //flat
                 {
                     repayDetRow["IntAmt"] = this.getFlatIntAmount(intFlatAmount, intFlatFrmDt, intFlatToDt, startDt);
                     repayDetRow["EmiAmt"] = amount + decimal.Parse(repayDetRow["IntAmt"].ToString());
                 }
                 else
                 {
                     // Normal interest is simple interest on the amount still owed before this
                     // row, over the days since the previous due date. For the first row the
                     // period starts at the master's DT date.
                     repayDetRow["IntAmt"] = this.getNormalIntAmount(totAmount, d1, startDt, int_rate);
                 }

                 Utility.FillLink(repayDetRow, mastRow, "RPayMastId", mastRow["RPayMastId"].ToString(), j);
                 repayMastDS.Tables["RPayDet"].Rows.Add(repayDetRow);
                 totAmount -= amount;
                 // d1 moves to this due date so that the next normal-interest period starts where
                 // this one ended.
                 d1 = startDt;


             }

         }

        /// <summary>
        /// Function to get the total no of Installments from start date(issuedt)-to End date 
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="intWalPeriod"></param>
        /// <param name="intwlPrdType"></param>
        /// <returns></returns>
         public int getTotNoOfInsatllments(string startDate, string endDate, int intWalPeriod, int intwlPrdType)
        {
            // Counts the difference between the dates in the unit chosen by intwlPrdType (1
            // months, 2 days, anything else years), then computes (diff + period) / period with
            // integer division to include the first installment. For example, 11 months apart at
            // interval 1 gives 12, and 12 months apart at interval 3 gives 5. A zero interval
            // returns 0.
            DateTime d1, d2;
            d1 = DateTime.Parse(startDate);
            d2 = DateTime.Parse(endDate);

            int no_of_inst = 0;
            int totinst = 0;

            switch (intwlPrdType)
            {
                case 1:
                    no_of_inst = Common.Utility.monthDifference(d1, d2);
                    break;
                case 2:
                    no_of_inst = Common.Utility.dayDifference(d1, d2);
                    break;
                default:
                    no_of_inst = Common.Utility.yearDifference(d1, d2);
                    break;

            }

            if (intWalPeriod != 0)
            {
                no_of_inst = no_of_inst + intWalPeriod;
                no_of_inst = no_of_inst / intWalPeriod;
                totinst = no_of_inst;
            }
            return totinst;
        }
        
        /// <summary>
        /// Returns the fixed flat interest when the due date lies within the interest window, both
        /// ends inclusive. It returns 0 otherwise, and also when the flat amount is 0.
        /// </summary>
        private decimal getFlatIntAmount(decimal intAmount, DateTime intFromdt, DateTime intToDt, DateTime rpaySheduleDt)
        {
            
            decimal iamt = 0;
            if (intAmount != 0)
            {
                if (rpaySheduleDt >= intFromdt && rpaySheduleDt <= intToDt)
                {
                    iamt = intAmount;
                }
            }
            return iamt;
        }
        /// <summary>
        /// Simple interest on lnamount at intRate percent a year over the days between the two
        /// dates on a 365-day basis, rounded by Utility.roundToNearest to 0 places. For example,
        /// 100000 at 12% over 30 days is 986.30... before rounding. A zero amount gives 0 without
        /// counting days.
        /// </summary>
        private decimal getNormalIntAmount(decimal lnamount, DateTime intFromdt, DateTime intToDt,  decimal intRate)
        {
            
            decimal iamt = 0;
            if (lnamount != 0)
            {
                int diffdays = Utility.dayDifference(intFromdt, intToDt);
                iamt = (lnamount * intRate * diffdays) / 36500;
            }
            return Utility.roundToNearest(iamt, 0);
        }

        /// <summary>
        /// 
        /// Generalized reducing bal shedule function,useful in both loanissue(dayend) & loan module
        /// </summary>
        /// <param name="issuedt"></param>
        /// <param name="amount"></param>
        /// <param name="intRate"></param>
        /// <param name="intwlPeriod"></param>
        /// <param name="intwlPeriodType"></param>
        /// <param name="startDt"></param>
        /// <param name="endt"></param>
        /// <param name="totinsl"></param>
        /// <param name="princeAmt"></param>
        /// <returns></returns>
        public DataSet getReducingBalShedule(DateTime issuedt, decimal amount, decimal intRate, int intwlPeriod, int intwlPeriodType, DateTime startDt, DateTime endt, int totinsl, decimal princeAmt)
        {
            // Builds a standalone table for a reducing-balance plan with a fixed principal per
            // installment. Interest is charged on the balance still owed in each period, so it
            // falls as the balance drops.
            DataSet loanDS = new DataSet();

            DataTable dt = new DataTable();
            BusinessHelper.createColumn(dt, "Dt", "DATETIME");
            BusinessHelper.createColumn(dt, "Balance", "DECIMAL");
            BusinessHelper.createColumn(dt, "PrinceAmt", "DECIMAL");
            BusinessHelper.createColumn(dt, "IntAmt", "DECIMAL");
            BusinessHelper.createColumn(dt, "TotAmt", "DECIMAL");
            BusinessHelper.createColumn(dt, "DiffDays", "INTEGER");


            loanDS.Tables.Add(dt);
            decimal lnamount = amount;
            decimal princetotamt = 0;
            DataRow newRow;
            DateTime iDt = issuedt;
            DateTime emidate = startDt;
            int intwlprd = intwlPeriod;

            // Ends early once the balance reaches zero, which a large princeAmt can bring about
            // before totinsl rows.
            for (int j = 1; j <= totinsl; j++)
            {
                if (lnamount <= 0)
                    break;

                if (j > 1)
                {
                    // Due dates come from startDt plus a growing interval offset, and the first
                    // row uses startDt itself.
                    emidate = Utility.getNextInterwalDate(startDt, intwlprd, intwlPeriodType);
                    intwlprd = intwlprd + intwlPeriod;
                }
                // Caps principal so the total cannot pass amount. After a capped row lnamount
                // reaches zero, so the loop ends on the next pass.
                if (princetotamt + princeAmt > amount)
                {
                    princeAmt = amount - princetotamt;
                }

                // The last row takes any remaining principal and is dated endt, whatever the
                // interval arithmetic would give.
                if (j == totinsl)
                {
                    if (princetotamt + princeAmt < amount)
                    {
                        princeAmt = amount - princetotamt;
                    }
                    emidate = endt;
                }
                princetotamt += princeAmt;
                newRow = dt.NewRow();
                newRow["Dt"] = Utility.CleanDate(emidate.ToString());


                newRow["PrinceAmt"] = princeAmt;

                // Interest runs from the previous due date to this one on the balance before this
                // row's principal; for the first row the period starts at the issue date.
                newRow["IntAmt"] = this.getNormalIntAmount(lnamount, iDt, emidate, intRate);
                newRow["DiffDays"] = Utility.dayDifference(iDt, emidate);
                
                

                newRow["TotAmt"] = princeAmt + decimal.Parse(newRow["IntAmt"].ToString());
                // Balance shows the amount owed at the start of the period, before this row's
                // principal is taken off.
                newRow["Balance"] = lnamount;
                
                dt.Rows.Add(newRow);
                lnamount -= princeAmt;
                iDt = emidate;
                
            }





            return loanDS;
        }
 
    }
    
    
}
