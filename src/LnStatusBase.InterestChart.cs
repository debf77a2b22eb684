/*
 * Builds the data behind a loan's interest display as of a given date. getLoanIntCalcChart takes
 * the dated status table from getLnStatusWIPDSByID and returns one DataSet with three tables: an
 * interest chart, a penal interest chart and a one-row status summary. For EMI loans the penal
 * chart comes from getEMIPIntWIPDSByID instead. That method builds its own dated table from the
 * repayment schedule, the opening balance, credit vouchers, interest entries and penal rate
 * changes. Both methods merge rows by date, sort them by Dt and walk them in order, working out
 * each row's amount from the previous row's balance as amount * rate * days / 36500.
 */
using System;
using System.Data;

using Common;
using BusinessRules;

namespace Loan
{
    /// <summary>
    /// Base Class for Obtaining Loan Status
    /// </summary>
    public abstract partial class LnStatusBase
    {
        #region GetEMIPIntWIPDSByID

        /// <summary>
        /// Doubles every single quote so a value can sit inside a quoted literal of a DataTable
        /// filter expression; for example O'Neil becomes O''Neil. A null input returns null, which
        /// string concatenation then turns into an empty literal ''.
        /// </summary>
        private static string escapeCondiValue(string value)
        {
            return (value == null ? null : value.Replace("'", "''"));
        }

        /// <summary>
        /// Returns a DataSet with one table, PIntStatus, holding penal interest rows for an EMI
        /// loan up to date. Rows come from the opening balance, schedule dues, credit vouchers,
        /// interest credits and penal rate changes, merged by date. They are then walked in date
        /// order to carry a running overdue balance and penal amounts. When billmastId is not null,
        /// that bill's vouchers and interest are left out and getTotLoanCr is added to the pay-off
        /// check amount.
        /// </summary>
        private DataSet getEMIPIntWIPDSByID(string acParentID, 
            string acmastID, string subAcLocID, string date,string billmastId)
        {
            // The cleaned date is used both in filter strings and as the Dt of the as-of row added
            // near the end, so it must match how the other dates compare.
            date = Utility.CleanDate(date);

            Loc locRule = new Loc();
            // The opening row is dated one day before the book-beginning date of subAcLocID. Every
            // later section filters for dates strictly after that day.
            string bookBeginDT = locRule.getBookBeginingDate(subAcLocID);

            DateTime dt = DateTime.Parse(bookBeginDT);
            dt = dt.AddDays(-1);
            bookBeginDT = Utility.CleanDate(dt.ToString());

            LoanMast loanMastRule = new LoanMast();
            String strExpr;
            DataRow[] rows;
            DataRow row;

            #region Create DataSet

            // Columns are typed, so values such as the string bookBeginDT assigned to Dt are
            // converted to DateTime when the row is set.
            DataSet ds = new DataSet();
            DataTable dt_WIP = new DataTable();
            dt_WIP.TableName = "PIntStatus";
            dt_WIP.Columns.Add("AcmastId", typeof(string));
            dt_WIP.Columns.Add("Dt", typeof(DateTime));
            dt_WIP.Columns.Add("TotRPayAmt", typeof(decimal));
            dt_WIP.Columns.Add("EmiSlNo", typeof(int));
            dt_WIP.Columns.Add("Cr", typeof(decimal));
            dt_WIP.Columns.Add("IntCr", typeof(decimal));
            dt_WIP.Columns.Add("TotCr", typeof(decimal));
            dt_WIP.Columns.Add("Bal", typeof(decimal));
            dt_WIP.Columns.Add("FromDt", typeof(DateTime));
            dt_WIP.Columns.Add("Days", typeof(int));
            dt_WIP.Columns.Add("PIntRate", typeof(decimal));
            dt_WIP.Columns.Add("PintChanged", typeof(int));
            dt_WIP.Columns.Add("PIntAmt", typeof(decimal));

            ds.Tables.Add(dt_WIP);

            #endregion Create DataSet

            #region Repayment Schedule

            // The schedule is limited to this parent and account and to dues on or before the
            // as-of date. Later sections split it at the opening day.
            strExpr = "AcParentId ='" + escapeCondiValue(acParentID) + "' AND " +
                "AcmastId ='" + escapeCondiValue(acmastID) + "'";
            strExpr += " AND Dt <='" + escapeCondiValue(date) + "'"; 
            
            RepayMast rpayRule = new RepayMast();
            DataSet dsRpaySchedule = rpayRule.getRpaySheduleByCondi(strExpr, null);
            // Adds up the installments due on or before the opening day. Compute returns DBNull
            // when no row matches, and the opening row treats that as 0.
            object bfEMIPaidAmt = dsRpaySchedule.Tables[0].Compute(
                "SUM(TotRPayAmt)","Dt <='"+ bookBeginDT + "'");
           
            #endregion Repayment Schedule

            #region Op Bal

            LnOpBal lnOpBalRule = new LnOpBal();
            DataSet dsOpStatus = lnOpBalRule.getLoanOpStatus(acParentID, acmastID);
            // The opening row is added only when an opening status exists. Without it, opDate is
            // never set in the calculation loop, so no row gets FromDt and the cleanup removes
            // them all.
            if (dsOpStatus != null && dsOpStatus.Tables[0].Rows.Count > 0)
            {
                row = ds.Tables[0].NewRow();
                row["AcmastId"] = acmastID;
                row["Dt"] = bookBeginDT;
                row["TotRPayAmt"] = (bfEMIPaidAmt == DBNull.Value ? 0 : 
                    decimal.Parse(bfEMIPaidAmt.ToString()));
                row["EmiSlNo"] = 0;
                row["Bal"] = dsOpStatus.Tables[0].Rows[0]["EmiRunBal"];
                row["Cr"] = 0;
                row["IntCr"] = 0;
                // Sets TotCr to the absolute gap between installments due up to the opening day
                // and the absolute opening running balance. Example: due 5000 with EmiRunBal -3000
                // gives |5000 - 3000| = 2000.
                row["TotCr"] = Math.Abs(decimal.Parse(row["TotRPayAmt"].ToString()) -
                    Math.Abs(decimal.Parse(dsOpStatus.Tables[0].Rows[0]["EmiRunBal"].ToString())));
                row["FromDt"] = bookBeginDT;
                row["Days"] = 0;
                // This is the rate the first interval starts from. The calculation loop reads it
                // into intRte when it reaches this row.
                row["PIntRate"] = loanMastRule.getLoanMastPintRate(acmastID);
                row["PintChanged"] = 0;
                row["PIntAmt"] = dsOpStatus.Tables[0].Rows[0]["PIntAmt"];
                ds.Tables[0].Rows.Add(row);
            }

            #endregion Op Bal

            #region Schedule

            // Schedule rows after the opening day are taken in date order, so EmiSlNo counts 1, 2,
            // 3 by due date. Their zero rates and null FromDt are filled or removed later.
            strExpr = "Dt >'" + bookBeginDT + "'";
            
            rows = dsRpaySchedule.Tables[0].Select(strExpr, "Dt");

            int emiSlNo = 0;

            foreach (DataRow dr in rows)
            {
                emiSlNo++;
                row = ds.Tables[0].NewRow();
                row["AcmastId"] = acmastID;
                row["Dt"] = dr["Dt"];
                row["TotRPayAmt"] = dr["TotRPayAmt"];
                row["EmiSlNo"] = emiSlNo;
                row["Bal"] = 0;
                row["Cr"] = 0;
                row["IntCr"] = 0;
                row["TotCr"] = 0;
                row["FromDt"] = DBNull.Value;
                row["Days"] = 0;
                row["PIntRate"] = 0;
                row["PintChanged"] = 0;
                row["PIntAmt"] = 0;
                ds.Tables[0].Rows.Add(row);
            }

            #endregion Schedule

            #region Voucher

            // The voucher table names its columns differently: AcmastId is matched to the parent
            // ID and AcSubId to the account ID. Only vouchers after the opening day and up to the
            // as-of date are kept.
            strExpr = "AcmastId ='" + escapeCondiValue(acParentID) + "'";
            
            strExpr += " AND AcSubId ='" + escapeCondiValue(acmastID) + "'";
            
            strExpr +=  " AND EffectDt >'" + bookBeginDT + "'";
                
            strExpr += " AND EffectDt <='" + escapeCondiValue(date) + "'";

            SubAccount subAcRule = new SubAccount();
            // The sub-account closing balance at the as-of date, negated. Together with the bill
            // adjustment below, a result of exactly 0 is what turns on the pay-off cutoff in the
            // calculation loop.
            decimal amtForPint = 
                subAcRule.getAcSubClbal(acmastID, acParentID,
                    date, "#ALL", "#ALL") * -1;
           
            if (billmastId != null)
            {
                strExpr = strExpr + " AND BillmastID <> '" + escapeCondiValue(billmastId) + "'";
                amtForPint += getTotLoanCr(acmastID, billmastId);
            }
            
            // Only credit vouchers with TrIntPrince equal to 0 are merged into the Cr column.
            strExpr += " AND  TrIntPrince = 0";
            strExpr += " AND Cr >0";
    
            DataSet dsDet = this.getVoLoanDetPrByCondi(strExpr, null);

            string payOffInt = null;

            foreach (DataRow dr in dsDet.Tables[0].Rows)
            {
                // Merges each credit into the row for its effective date, or adds a new row
                // holding only Dt. Its other columns stay null until the calculation loop fills
                // them.
                rows = ds.Tables[0].Select("Dt ='" + dr["EffectDt"] + "'");
                
                if (rows.Length > 0)
                {
                    row = rows[0];
                }
                else
                {
                    row = ds.Tables[0].NewRow();
                    row["Dt"] = dr["EffectDt"];
                    ds.Tables[0].Rows.Add(row);
                }
                
                // Credits on the same date add up. Example: vouchers of 200 and 300 on one day
                // give Cr 500. A null Cr in the voucher adds 0.
                row["Cr"] = (row.IsNull("Cr") ? dr["Cr"] : decimal.Parse(row["Cr"].ToString()) +
                    (dr.IsNull("CR") ? 0 : decimal.Parse(dr["Cr"].ToString())));

                // When the account has been paid off (amtForPint is 0), each voucher overwrites
                // payOffInt, so the date of the last row read is the one kept.
                if (amtForPint == 0)
                {
                    payOffInt = dr["VoDt"].ToString();
                }
            }

            #endregion Voucher

            #region Interest

            strExpr = "AcHeadId ='" + escapeCondiValue(acParentID) + "'";
            strExpr += " AND AcSubId ='" + escapeCondiValue(acmastID) + "'";
        
            strExpr += " AND EffectDt >'" + bookBeginDT +"'";
             
            strExpr += " AND EffectDt <='" + escapeCondiValue(date) + "'";

            // Only normal interest entries after the opening day are added here, into IntCr. Like
            // Cr, IntCr counts as a credit against the running balance.
            strExpr += " AND ElementId ='#INT-NORMAL'";
            
            if (billmastId != null)
            {
                strExpr = strExpr + " AND BillmastID <> '" + escapeCondiValue(billmastId) + "'";
            }
            LnInterest lnIntRule = new LnInterest();
            DataSet dsInt = lnIntRule.getIntTranByCondi(strExpr, null);

            foreach (DataRow dr in dsInt.Tables[0].Rows)
            {
                // Same merge by date as the vouchers: an existing row's IntCr is increased,
                // otherwise a bare dated row is added.
                rows = ds.Tables[0].Select("Dt ='" + dr["EffectDt"] + "'");
                
                if (rows.Length > 0)
                {
                    row = rows[0];
                }
                else
                {
                    row = ds.Tables[0].NewRow();
                    row["Dt"] = dr["EffectDt"];
                    ds.Tables[0].Rows.Add(row);
                }
                
                row["IntCr"] = (row.IsNull("IntCr") ? dr["Cr"] :
                    decimal.Parse(row["IntCr"].ToString()) +
                    (dr.IsNull("Cr") ? 0 : decimal.Parse(dr["Cr"].ToString())));
            }

            #endregion Interest

            #region Penal

            strExpr = "AcParentID ='" + escapeCondiValue(acParentID) + "'";
            strExpr += " AND AcMastId ='" + escapeCondiValue(acmastID) + "'";
         
            strExpr +=  " AND wefDt >'" + bookBeginDT + "'";
         
            strExpr +=  " AND WefDt <='" + escapeCondiValue(date) + "'";

            // Only nonzero penal rate changes after the opening day are read. Each one sets the
            // rate from its WefDt on and marks PintChanged as 1.
            strExpr += " AND IntRate <> 0 AND ElementId ='#INT-PENAL'";
            
            DataSet dsRate = lnIntRule.getIntRateTranByCondi(strExpr, null);

            foreach (DataRow dr in dsRate.Tables[0].Rows)
            {
                rows = ds.Tables[0].Select("Dt ='" + dr["WefDt"] + "'");

                if (rows.Length > 0)
                {
                    row = rows[0];
                }
                else
                {
                    row = ds.Tables[0].NewRow();
                    row["Dt"] = dr["WefDt"]; 
               
                    ds.Tables[0].Rows.Add(row);
                }
                
                row["PintRate"] = dr["IntRate"];
                row["PintChanged"] = 1;
            }

            #endregion Penal

            #region Current Date

            // Makes sure a row exists for the as-of date, so accrual runs right up to it even when
            // nothing else happened that day.
            rows = ds.Tables[0].Select("Dt ='" + date + "'");
            
            if (rows.Length == 0)
            {
                row = ds.Tables[0].NewRow();
                row["Dt"] = date;
                ds.Tables[0].Rows.Add(row);
            }
            #endregion

            #region Calc. Int.

            decimal bal = 0;
            // The filter "1=1" matches every row, sorted by Dt, so each row is processed after the
            // row before it in time.
            rows = ds.Tables[0].Select("1=1", "Dt");
            decimal balForPint = 0;
            decimal intRte = 0;
            string opDate = null;
            decimal pintRte = 0;

            // Once the running balance drops below zero after this last due date, the balance is
            // taken from the sub-account closing balance instead.
            string lastDueDate = Utility.CleanDate(
                rpayRule.getLastDueDate(acmastID));
            foreach (DataRow dr in rows)
            {
                row = dr;

                dt = DateTime.Parse(row["Dt"].ToString());

                // The opening row only seeds the carried state (start date, rate and balance). It
                // gets no penal amount of its own.
                if (dt.Equals(DateTime.Parse(bookBeginDT)))
                {
                    opDate = row["Dt"].ToString();
                    intRte = decimal.Parse(row["PintRate"].ToString());
                    balForPint = decimal.Parse(row["Bal"].ToString());
                    bal = balForPint;
                }
                else
                {
                    // A row with no rate of its own, such as a schedule or voucher row, inherits
                    // the rate carried from the previous row. A penal rate change row keeps its
                    // own rate.
                    if (row.IsNull("PintRate") ||
                        decimal.Parse(row["PintRate"].ToString()) == 0)
                    {
                        row["PintRate"] = intRte;
                    }
                    
                    dt = DateTime.Parse(row["Dt"].ToString());
                    pintRte = decimal.Parse(row["PIntRate"].ToString());
                    if (row.IsNull("TotRPayAmt"))
                    {
                        row["TotRPayAmt"] = 0;
                    }
                    decimal totCr = decimal.Parse(row["TotRPayAmt"].ToString());
                    if (row.IsNull("Cr"))
                    {
                        row["Cr"] = 0;
                    }
                    if (row.IsNull("INTCR"))
                    {
                        row["IntCr"] = 0;
                    }
                    // Total credit on this date is principal credit plus interest credit. The null
                    // checks above make both parse as numbers.
                    decimal crAmt = decimal.Parse(row["Cr"].ToString()) + 
                        decimal.Parse(row["INTCr"].ToString()) ;
                    
                    row["TotCr"] = crAmt;

                    // Dues raise the overdue balance and credits lower it. Example: balance 0,
                    // installment 1000, credit 600 gives 400.
                    bal += (totCr - crAmt);

                    if (bal < 0 &&
                        DateTime.Parse(row["Dt"].ToString()) > 
                        DateTime.Parse(lastDueDate))
                    {
                        bal = subAcRule.getAcSubClbal(acmastID, acParentID,
                            Utility.CleanDate(dt.ToString()), 
                            "#ALL", "#ALL");
                        
                        // A nonzero closing balance is negated so it uses the same sign as the
                        // running overdue balance. Zero is left as it is.
                        bal = (bal == 0 ? bal : bal * -1);
                    }
                    
                    row["Bal"] = bal;
                    
                    if (opDate != null)
                        row["FromDt"] = opDate;

                    // Penal interest accrues only when the balance carried from the previous row
                    // is positive. That balance is charged at this row's rate for the days since
                    // the previous row's date.
                    if (balForPint > 0)
                    {
                        // After pay-off, rows on or after the last voucher date are not processed.
                        // Their FromDt stays null, so the cleanup removes them.
                        if (amtForPint == 0 && DateTime.Parse(row["Dt"].ToString()) >=
                            DateTime.Parse(payOffInt))
                        {
                            break;
                        }

                        int days = Utility.dayDifference(DateTime.Parse(opDate), dt);
                        
                        // Balance times annual percent times days over 36500, rounded to 2 places.
                        // Example: 10000 at 12 for 30 days gives 98.630..., stored as 98.63.
                        row["PintAmt"] = Math.Round(balForPint * pintRte * days / 36500, 2);
                        row["Days"] = days;
                    }
                    else
                    {
                        if (row.IsNull("Cr"))
                        {
                            row["Cr"] = 0;
                        }
                        if (row.IsNull("IntCr"))
                        {
                            row["IntCr"] = 0;
                        }
                        if (row.IsNull("Days"))
                        {
                            row["Days"] = 0;
                        }
                        row["PIntAmt"] = 0;
                    }

                    if (row.IsNull("PintChanged"))
                    {
                        row["PintChanged"] = 0;
                    }
                
                    // This row's date, rate and balance become the starting point for the next
                    // interval.
                    opDate = row["Dt"].ToString();
                    intRte = decimal.Parse(row["PintRate"].ToString());
                    balForPint = decimal.Parse(row["Bal"].ToString());
                }
            }

            #endregion Calc. Int.

            #region Clean Up FrmDt

             // Removes the rows that never got a FromDt. AcceptChanges then commits the remaining
             // rows and edits, so the returned set shows no pending changes.
             rows = ds.Tables[0].Select("FROMDT IS NULL");
             if (rows.Length > 0)
             {
                 SmUtils.TableHelper.deleteRows(rows);
             }
            
             ds.AcceptChanges();
            
            #endregion clean up

            return (ds);
        }

        #endregion GetEMIPIntWIPDSByID

        #region LoanIntcalChart
        /// <summary>
        /// Builds the interest chart, the penal interest chart and the interest status of a loan
        /// </summary>
        /// <param name="acParentID"></param>
        /// <param name="acmastID"></param>
        /// <param name="date"></param>
        /// <param name="billMastID">bill master ID which should be ignored</param>
        /// <param name="bookBeginDT">Book Begining Date Format:MM/dd/yyyy</param>
        /// <returns>Dataset</returns>
        public DataSet getLoanIntCalcChart(string acParentID, string acmastID,
            string date, string billMastID,string bookBeginDT)
        {
            // The status table comes from the settings' location and the caller's bookBeginDT. The
            // chart itself splits dates at the day before the book-beginning date of the loan's
            // own location (locId).
            DataSet ds = this.getLnStatusWIPDSByID(acmastID, date, 
                Common.Settings.locationInfo.locationID,bookBeginDT);

            Account acRule = new Account();
            string acType = acRule.getAcActIdByID(acParentID);
            DataSet dsLnVoStas = new DataSet();
            DataRow[] rows;
            DataRow row;
            decimal intRte;
            int dt;
            DataRow opRow = null;
            SubAccount subAcRule = new SubAccount();
            string locId = subAcRule.getLocID(acmastID);
            Loc crRule = new Loc();
            string bookBeginingDT = crRule.getBookBeginingDate(locId);
            DateTime dtd = DateTime.Parse(bookBeginingDT);

            dtd = dtd.AddDays(-1);
            
            bookBeginingDT = Utility.CleanDate(dtd.ToString());
            
            #region Create Chart DataTable

            DataTable dt_IntChart = new DataTable();
            dt_IntChart.TableName = "IntChart";
            dt_IntChart.Columns.Add("AcmastId", typeof(string));
            dt_IntChart.Columns.Add("Dt", typeof(DateTime));
            dt_IntChart.Columns.Add("FromDt", typeof(DateTime));
            dt_IntChart.Columns.Add("Dr", typeof(decimal));
            dt_IntChart.Columns.Add("Cr", typeof(decimal));
            dt_IntChart.Columns.Add("Bal", typeof(decimal));
            dt_IntChart.Columns.Add("Days", typeof(int));
            dt_IntChart.Columns.Add("IntRate", typeof(decimal));
            dt_IntChart.Columns.Add("TotIntAmt", typeof(decimal));

            dsLnVoStas.Tables.Add(dt_IntChart);

            #endregion Create Chart DataTable

            #region Get Opening

            // The opening row supplies the starting balance, rate and carried interest (CurIntVo)
            // for the first interval.
            rows = ds.Tables[0].Select("Dt ='" + bookBeginingDT + "'");

            if (rows.Length > 0)
            {
                row = dt_IntChart.NewRow();
                row["AcmastId"] = acmastID;
                row["Dt"] = rows[0]["Dt"];
                row["Dr"] = (rows[0].IsNull("RunDispAmt") ? 0 : rows[0]["RunDispAmt"]);
                row["Cr"] = (rows[0].IsNull("PrCr") ? 0 : rows[0]["RunRepaidAmt"]);
                row["Bal"] = (rows[0].IsNull("Bal") ? 0 : rows[0]["Bal"]);
                row["IntRate"] = rows[0]["IntRate"];
                row["TotIntAmt"] = rows[0]["CurIntVo"];
                dt_IntChart.Rows.Add(row);
            }

            #endregion Opening

            #region VoucherDetails

            // After the opening day, only dates with a principal debit or credit become chart
            // rows. Other days do not break the interest intervals.
            rows = ds.Tables[0].Select
                ("Dt >'" + bookBeginingDT +
                "' AND (Prdr >0 or prcr >0)", "Dt");

            foreach (DataRow dr in rows)
            {
                row = dt_IntChart.NewRow();
                row["AcmastId"] = acmastID;
                row["Dt"] = dr["Dt"];
                row["Dr"] = (dr.IsNull("PrDr") ? 0 : dr["PrDr"]);
                row["Cr"] = (dr.IsNull("PrCr") ? 0 : dr["PrCr"]);
                row["Bal"] = (dr.IsNull("Bal") ? 0 : dr["Bal"]);
                row["IntRate"] = dr["IntRate"];
                dt_IntChart.Rows.Add(row);
            }

            // Adds an as-of-date row if no voucher fell on that day, so the last interval ends at
            // date. Its interest is filled in by the loop below.
            rows = dt_IntChart.Select("Dt ='" + date + "'");
            
            if (rows.Length == 0)
            {
                rows = ds.Tables[0].Select("Dt ='" + date + "'");
          
                row = dt_IntChart.NewRow();
                row["AcmastId"] = acmastID;
                row["Dt"] = rows[0]["Dt"];
                row["Dr"] = (rows[0].IsNull("PrDr") ? 0 : rows[0]["PrDr"]);
                row["Cr"] = (rows[0].IsNull("PrCr") ? 0 : rows[0]["PrCr"]);
                row["Bal"] = (rows[0].IsNull("Bal") ? 0 : rows[0]["Bal"]);
                row["IntRate"] = rows[0]["IntRate"];
                dt_IntChart.Rows.Add(row);
            }
            
            // CashCredit Limit
            if (acType == "#LCCL")
            {
                // For cash credit accounts, each row whose debit is above its balance gets a zero
                // row on the next day, unless one already exists. The interval ending on that new
                // row is charged on the debit for one day, and because its own Dr and Bal are
                // zero, the interval after it accrues nothing.
                rows = dt_IntChart.Select("Dr > Bal", "Dt");
                
                if (rows.Length > 0)
                {
                    foreach (DataRow dr in rows)
                    {
                        dtd = DateTime.Parse(dr["Dt"].ToString());
               
                        dtd = dtd.AddDays(1);
                        
                        string newDate = Utility.CleanDate(dtd.ToString());
                        
                        DataRow[] rows1 = dt_IntChart.Select("Dt ='" + newDate + "'");
                        
                        if (rows1.Length == 0)
                        {
                            row = dt_IntChart.NewRow();
                            row["AcmastId"] = acmastID;
                            row["Dt"] = newDate;
                            row["Dr"] = 0;
                            row["Cr"] = 0;
                            row["Bal"] = 0;
                            row["IntRate"] = dr["IntRate"];
                            dt_IntChart.Rows.Add(row);
                        }
                    }
                }
            }

            #endregion VoucherDetails
            
            #region CalcInt

            // A null filter selects all rows, sorted by Dt. The first row is taken as the opening
            // row.
            rows = dt_IntChart.Select(null, "Dt");
       
            foreach (DataRow dr in rows)
            {
                row = dr;
 
                if (opRow == null)
                {
                    row["Days"] = 0;
                    // The opening row keeps the carried interest from the status table and
                    // defaults to 0 when that is missing or zero.
                    if (row.IsNull("TotIntAmt") || decimal.Parse(row["TotIntAmt"].ToString()) == 0)
                    {
                        row["TotIntAmt"] = 0;
                    }
                    opRow = row;
                }
                else
                {
                    // Each row's interval runs from the previous row's date to its own, and is
                    // charged at the previous row's rate.
                    row["FromDt"] = opRow["Dt"];
                    dt = Utility.dayDifference(DateTime.Parse(row["FromDt"].ToString()),
                        DateTime.Parse(row["Dt"].ToString()));
                    row["Days"] = dt;
                    intRte = decimal.Parse(opRow["IntRate"].ToString());
                    
                    decimal amtForCalcInt;

                    // CashCredit Limit
                    if (acType == "#LCCL")
                    {
                        // Cash credit accounts are charged on the larger of the previous row's
                        // debit and its balance. Other accounts are charged on the balance only.
                        if (decimal.Parse(opRow["DR"].ToString()) > decimal.Parse(opRow["Bal"].ToString()))
                        {
                            amtForCalcInt = decimal.Parse(opRow["Dr"].ToString());
                        }
                        else
                        {
                            amtForCalcInt = decimal.Parse(opRow["Bal"].ToString());
                        }
                    }
                    else
                    {
                        amtForCalcInt = decimal.Parse(opRow["Bal"].ToString());
                    }

                    if (amtForCalcInt > 0)
                    {
                        // Not rounded here. Example: 50000 at 10 for 73 days gives 50000 * 10 * 73
                        // / 36500 = 1000.
                        row["TotIntAmt"] = (amtForCalcInt * intRte * dt / 36500);
                    }
                    else
                    {
                        row["TotIntAmt"] = 0;
                    }
                    opRow = row; 
                }
            }

            #endregion CalcInt

            #region PenalInterest chart

            DataTable dt_PIntChart = new DataTable();
            dt_PIntChart.TableName = "PIntChart";

            dt_PIntChart.Columns.Add("AcmastId", typeof(string));
            dt_PIntChart.Columns.Add("Dt", typeof(DateTime));
            dt_PIntChart.Columns.Add("FromDt", typeof(DateTime));
            dt_PIntChart.Columns.Add("RepaySlno", typeof(decimal));
            dt_PIntChart.Columns.Add("RepayAmt", typeof(decimal));
            dt_PIntChart.Columns.Add("TotCr", typeof(decimal));
            dt_PIntChart.Columns.Add("Bal", typeof(decimal));
            dt_PIntChart.Columns.Add("PintRate", typeof(decimal));
            dt_PIntChart.Columns.Add("TotPIntAmt", typeof(decimal));
            dt_PIntChart.Columns.Add("Days", typeof(int));

            dsLnVoStas.Tables.Add(dt_PIntChart);

            RepayMast rpayRule = new RepayMast();

            // EMI loans copy their penal chart from getEMIPIntWIPDSByID. Other loans build it from
            // the status table below.
            if (rpayRule.isEMIRepayType(acmastID))
            {
                // Passed the loan's own location, so both charts split at the same opening day.
                DataSet dsEmiLnStatus = this.getEMIPIntWIPDSByID(
                    acParentID, acmastID, locId, date, billMastID);

                rows = dsEmiLnStatus.Tables[0].Select("1=1", "Dt");
                foreach (DataRow dr in rows)
                {
                    row = dt_PIntChart.NewRow();
                    row["AcmastId"] = acmastID;
                    row["RepaySlno"] = dr["EmiSlno"];
                    row["Dt"] = dr["Dt"];
                    row["FromDt"] = dr["FromDt"];
                    row["RepayAmt"] = dr["TotRpayamt"];
                    row["TotCr"] = dr["TotCr"];
                    row["Bal"] = dr["Bal"];
                    row["PintRate"] = dr["PintRate"];
                    row["TotPIntAmt"] = dr["PintAmt"];
                    row["Days"] = dr["Days"];
                    dt_PIntChart.Rows.Add(row);
                }
            }
            else
            {
                rows = ds.Tables[0].Select("Dt ='" + bookBeginingDT + "'");

                if (rows.Length > 0)
                {
                    row = dt_PIntChart.NewRow();
                    row["AcmastId"] = acmastID;
                    row["RepaySlno"] = 0;
                    row["Dt"] = bookBeginingDT;
                    row["FromDt"] = bookBeginingDT;
                    // The opening row takes its figures from the status table's running columns.
                    // Its TotPIntAmt carries CurPintvo forward.
                    row["RepayAmt"] = rows[0]["RunRpayableAmt"];
                    row["TotCr"] = rows[0]["RunRepaidAmt"];
                    row["Bal"] = rows[0]["BalForPint"];
                    row["PintRate"] = rows[0]["PintRate"];
                    row["TotPIntAmt"] = rows[0]["CurPintvo"];
                    row["Days"] = 0;
                    dt_PIntChart.Rows.Add(row);
                }

                // Only dates with a principal credit or a repayment amount, after the opening day
                // and up to the as-of date, become penal chart rows.
                rows = ds.Tables[0].Select
                ("(PrCr >0 OR RepayAmount >0) and Dt >'" + bookBeginingDT +
                    "' AND Dt <='" + date + "'", "Dt");

                // Counts repayments only: rows with RepayAmount above zero get serial numbers 1,
                // 2, 3 in date order, and credit-only rows get 0.
                int ct_R = 0;
                foreach (DataRow dr in rows)
                {
                    row = dt_PIntChart.NewRow();
                    row["AcmastId"] = acmastID;
                    row["Dt"] = dr["Dt"];
                    if (decimal.Parse(dr["RepayAmount"].ToString()) > 0)
                    {
                        ct_R++;
                        
                        row["RepaySlno"] = ct_R;
                    }
                    else
                    {
                        row["RepaySlno"] = 0;
                    }
                
                    row["RepayAmt"] = dr["RepayAmount"];
                    row["PintRate"] = dr["PintRate"];
                    row["TotCr"] = (dr.IsNull("PrCr") ? 0 : dr["PrCr"]);
                    row["Bal"] = dr["BalForPint"];
                    dt_PIntChart.Rows.Add(row);
                }

                // Adds an as-of-date row if none exists, so the last penal interval ends at date.
                // RepaySlno stays null on it.
                rows = dt_PIntChart.Select("Dt ='" + date + "'");
                
                if (rows.Length == 0)
                {
                    rows = ds.Tables[0].Select("Dt ='" + date + "'");

                    row = dt_PIntChart.NewRow();
                    row["AcmastId"] = acmastID;
                    row["Dt"] = rows[0]["Dt"];
                    row["RepayAmt"] = (rows[0].IsNull("RepayAmount") ? 0 : rows[0]["RepayAmount"]);
                    row["TotCr"] = (rows[0].IsNull("PrCr") ? 0 : rows[0]["PrCr"]);
                    row["PintRate"] = (rows[0].IsNull("PintRate") ? 0 : rows[0]["PintRate"]);
                    row["Bal"] = rows[0]["BalForPint"];
                    dt_PIntChart.Rows.Add(row);
                }

                rows = dt_PIntChart.Select(null, "Dt");
                
                opRow = null;
                
                // ct_R is reused here as the row's position, so the last-row check below can
                // compare it with rows.Length.
                ct_R = 0;

                foreach (DataRow dr in rows)
                {
                    row = dr;

                    ct_R++;
                    if (opRow == null)
                    {
                        row["Days"] = 0;
                        if (row.IsNull("TotPIntAmt"))
                        {
                            row["TotPIntAmt"] = 0;
                        }
                        opRow = row;
                    }
                    else
                    {
                        row["FromDt"] = opRow["Dt"];
                        dt = Utility.dayDifference(DateTime.Parse(row["FromDt"].ToString()),
                            DateTime.Parse(row["Dt"].ToString()));
                        row["Days"] = dt;
                        intRte = decimal.Parse(opRow["PIntRate"].ToString());
                        
                        decimal amtForPint = decimal.Parse(opRow["Bal"].ToString());
                        
                        if (amtForPint > 0)
                        {
                            // Charged on the previous row's balance at the previous row's penal
                            // rate for the days between. A zero or negative balance gives 0.
                            row["TotPIntAmt"] = (amtForPint * intRte * dt / 36500);
                        }
                        else
                        {
                            row["TotPIntAmt"] = 0;
                        }
                        
                        // When the final row has a zero balance, it shows the previous row's
                        // balance instead.
                        if (ct_R == rows.Length &&
                            decimal.Parse(row["Bal"].ToString()) == 0)
                        {
                            row["Bal"] = opRow["Bal"];
                        }
                        opRow = row;
                    }
                }
            }

            #endregion PenalInterest

            #region Interest Status
            //----------INTEREST STATUS
            rows = ds.Tables[0].Select("Dt ='" + date + "'");
            // Int
            decimal totInt = (rows[0]["RunRvdInt"] == DBNull.Value ? 0 :
                decimal.Parse(rows[0]["RunRvdInt"].ToString()));
            // Pint
            decimal totPInt = (rows[0]["RunRvdPint"] == DBNull.Value ? 0 :
                decimal.Parse(rows[0]["RunRvdPint"].ToString()));
            // Pending Int
            decimal balInt = (rows[0]["IntBal"] == DBNull.Value ? 0 :
                decimal.Parse(rows[0]["IntBal"].ToString()));
            // Pending PInt
            decimal balPInt = (rows[0]["PIntBal"] == DBNull.Value ? 0 :
                decimal.Parse(rows[0]["PIntBal"].ToString()));
            // Tot Disb
            decimal totDisb = (rows[0]["RunDispAmt"] == DBNull.Value ? 0 :
                decimal.Parse(rows[0]["RunDispAmt"].ToString()));
            
            // The summary row combines running totals from the as-of-date status row with the
            // sanction date and the current installment amount.
            LoanMast loanMastRule = new LoanMast();
            string sancDt = loanMastRule.getLoanSancDate(acmastID);
            
            RepayMast rpayMasRule = new RepayMast();
            
            DataSet dsEmiMast = rpayMasRule.getLastRepaySheduleMast(acmastID, date);
            
            decimal instAmt = 0;
            
            // The installment amount stays 0 when no repayment schedule master exists for the loan
            // by date.
            if (dsEmiMast != null && dsEmiMast.Tables[0].Rows.Count > 0)
            {
                instAmt = rpayMasRule.getInstallmentOrEMIAmount(
                    dsEmiMast.Tables[0].Rows[0]["RPayMastId"].ToString());
            }

            DataTable dt1 = new DataTable();
            dt1.TableName = "LnStatus";

            dt1.Columns.Add("acmastId", typeof(string));
            dt1.Columns.Add("TotIntRcv", typeof(decimal));
            dt1.Columns.Add("TotPIntRcv", typeof(decimal));
            dt1.Columns.Add("SancDt", typeof(DateTime));
            dt1.Columns.Add("InstlAmt", typeof(decimal));
            dt1.Columns.Add("BalInt", typeof(decimal));
            dt1.Columns.Add("BalPInt", typeof(decimal));
            dt1.Columns.Add("TotPaidAmt", typeof(decimal));

            row = dt1.NewRow();

            row["acmastId"] = acmastID;
            row["TotIntRcv"] = totInt;
            row["TotPIntRcv"] = totPInt;
            row["SancDt"] = sancDt;
            row["InstlAmt"] = instAmt;
            row["BalInt"] = balInt;
            row["BalPInt"] = balPInt;
            // TotPaidAmt is filled from the running disbursed amount (RunDispAmt) of the as-of
            // row.
            row["TotPaidAmt"] = totDisb;

            dt1.Rows.Add(row);
            dsLnVoStas.Tables.Add(dt1);

            #endregion Interest Status

            // Tables are added in a fixed order: IntChart, then PIntChart, then LnStatus.
            return (dsLnVoStas);
        }
        #endregion LoanIntcalChart
    }
}
