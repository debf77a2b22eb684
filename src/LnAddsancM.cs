/*
 * Business layer for loan sanction amendments stored in a LnAddsancMDS. Before insert or update,
 * setData derives dependent rows from the LnAddsancM header at row 0: one Dispmast and one
 * DispTrack row linked by LnAddsancMId, plus either cleared RPayMast/RPayDet tables or a single
 * repayment row pair with computed interest. validate then requires the amendment date to fall
 * after the loan's sanction date, and only a dataset that passes is posted through LnAddsancMDB.
 * delete, postAnyWay and the read methods pass straight through to the data layer.
 */
using System;

using System.Data;
using Common;
using BusinessRules;
using SmUtils;


namespace Loan
{
    public class LnAddsancM
    {
        /// <summary>
        /// Holds the outcome of the latest insert or update, overwritten by each of them.
        /// </summary>
        private bool isValidated = new bool();

        public bool insert(Loan.DS.LnAddsancMDS lnAddsancMDS, ErrorData errorData)
        {

            // setData changes the dataset before validation, so the derived rows are rebuilt even
            // when validate then returns false.
            setData(lnAddsancMDS, EntryEnum.Insert);
            isValidated = validate(lnAddsancMDS, errorData, EntryEnum.Insert);
            if (isValidated)
            {
                Loan.DAL.LnAddsancMDB lnAddsancMDB = new Loan.DAL.LnAddsancMDB();

                isValidated = lnAddsancMDB.post(lnAddsancMDS, Common.EntryEnum.Insert);
            }

            return isValidated;
        }

        public bool update(Loan.DS.LnAddsancMDS lnAddsancMDS, ErrorData errorData)
        {
            setData(lnAddsancMDS, EntryEnum.Update);
            isValidated = validate(lnAddsancMDS, errorData, EntryEnum.Update);

            if (isValidated)
            {
                Loan.DAL.LnAddsancMDB lnAddsancMDB = new Loan.DAL.LnAddsancMDB();

                isValidated = lnAddsancMDB.post(lnAddsancMDS, Common.EntryEnum.Update);
            }
            return isValidated;
        }

        public bool delete(Loan.DS.LnAddsancMDS lnAddsancMDS, ErrorData errorData)
        {
            try
            {
                // Marks LnAddsancM rows for deletion by LnAddsancMId and posts in Delete mode,
                // with no validation; an exception yields false.
                BusinessRules.BusinessHelper.FillDeleteFlag(lnAddsancMDS, "LnAddsancM", "LnAddsancMId");
                Loan.DAL.LnAddsancMDB lnAddsancMDB = new Loan.DAL.LnAddsancMDB();
                return lnAddsancMDB.post(lnAddsancMDS, Common.EntryEnum.Delete);
            }
            catch
            {
                return false;
            }
        }

        public bool postAnyWay(Loan.DS.LnAddsancMDS lnAddsancMDS, EntryEnum entry)
        {
            try
            {
                DataAccess.DataBase db = new DataAccess.DataBase();
                db.postanyway(lnAddsancMDS, entry);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the header from row 0, so an empty LnAddsancM table throws. Derived rows are
        /// matched or created from the header's values.
        /// </summary>
        private void setData(Loan.DS.LnAddsancMDS lnAddsancMDS, EntryEnum entry)
        {

            DataRow drLnAddsancM = lnAddsancMDS.Tables["LnAddsancM"].Rows[0];


            BusinessRules.SubAccount subAccount = new SubAccount();
            drLnAddsancM["SecId"] = subAccount.getSecID(drLnAddsancM["AcmastId"].ToString());


            // On insert, any Dispmast and DispTrack rows are removed so fresh ones are built; on
            // update, the existing rows are found and reused.
            if (entry == EntryEnum.Insert)
            {

                TableHelper.deleteRows(lnAddsancMDS.Tables["Dispmast"]);
                TableHelper.deleteRows(lnAddsancMDS.Tables["DispTrack"]);
            }

            // Looks the row up by the header's LnAddsancMId and reuses the first match. If there
            // is none, a new row gets a new primary ID, is linked through FillLink, and is added
            // before it is filled.
            DataRow[] dr = lnAddsancMDS.Tables["Dispmast"].Select("LnAddsancMId ='" + drLnAddsancM["LnAddsancMId"] + "'");
            DataRow dispmastdr = null;
            if (dr.Length > 0)
            {
                dispmastdr = dr[0];
            }
            else
            {
                dispmastdr = lnAddsancMDS.Tables["Dispmast"].NewRow();
                dispmastdr["DispMastID"] = BusinessHelper.NewPrimaryID("Dispmast");
                Utility.FillLink(dispmastdr, drLnAddsancM, "LnAddsancMID", drLnAddsancM["LnAddsancMID"].ToString(), 0);
                lnAddsancMDS.Tables["Dispmast"].Rows.Add(dispmastdr);
            }

            // BeginEdit and EndEdit group the column changes into one edit of the row.
            dispmastdr.BeginEdit();

            dispmastdr["AcmastId"] = drLnAddsancM["AcmastId"];
            // DispName becomes "Amend on " followed by the header date as formatted by
            // setDMYdtFormat, and Amount is the sanctioned amount.
            dispmastdr["DispName"] = "Amend on " + Utility.setDMYdtFormat(drLnAddsancM["Dt"].ToString());
            dispmastdr["Dt"] = drLnAddsancM["Dt"];
            dispmastdr["Amount"] = drLnAddsancM["SancAmt"];
            dispmastdr["LocId"] = drLnAddsancM["LocId"];
            dispmastdr["LnAddsancMID"] = drLnAddsancM["LnAddsancMID"];

            dispmastdr.EndEdit();


            dr = lnAddsancMDS.Tables["DispTrack"].Select("LnAddsancMId ='" + drLnAddsancM["LnAddsancMId"] + "'");
            DataRow dispTrackdr = null;
            if (dr.Length > 0)
            {
                dispTrackdr = dr[0];
            }
            else
            {
                dispTrackdr = lnAddsancMDS.Tables["DispTrack"].NewRow();
                dispTrackdr["DispTrackId"] = BusinessHelper.NewPrimaryID("DispTrack");
                Utility.FillLink(dispTrackdr, drLnAddsancM, "LnAddsancMID", drLnAddsancM["LnAddsancMID"].ToString(), 0);
                lnAddsancMDS.Tables["DispTrack"].Rows.Add(dispTrackdr);
            }

            dispTrackdr.BeginEdit();

            // DispTrack copies its values from dispmastdr, so the Dispmast row must be filled
            // first.
            dispTrackdr["DispMastId"] = dispmastdr["DispMastId"];
            dispTrackdr["AcmastId"] = drLnAddsancM["AcmastId"];
            dispTrackdr["Amount"] = dispmastdr["Amount"];
            dispTrackdr["Dt"] = dispmastdr["Dt"];
            dispTrackdr["LocId"] = dispmastdr["LocId"];
            dispTrackdr["LnAddsancMID"] = dispmastdr["LnAddsancMID"];

            dispTrackdr.EndEdit();

            DataTable dtRpayMast = lnAddsancMDS.Tables["RPayMast"];
            DataTable dtRpayDet = lnAddsancMDS.Tables["RPayDet"];

            // IsMultiRepay equal to 1, or a null RpayDt, clears both repayment tables; otherwise a
            // single-instalment schedule is built. int.Parse throws if IsMultiRepay is empty.
            if (int.Parse(drLnAddsancM["IsMultiRepay"].ToString()) == 1)
            {
                TableHelper.deleteRows(dtRpayMast);
                TableHelper.deleteRows(dtRpayDet);
            }
            else
            {
                if (drLnAddsancM.IsNull("RpayDt"))
                {
                    TableHelper.deleteRows(dtRpayMast);
                    TableHelper.deleteRows(dtRpayDet);
                }
                else
                {
                    DataRow drRpayMast = null;
                    DataRow drRpayDet = null;

                    // Only one repayment row is kept: row 0 is reused if present, otherwise a new
                    // row with a new primary ID is created.
                    if (dtRpayMast.Rows.Count == 0)
                    {
                        drRpayMast = dtRpayMast.NewRow();
                        drRpayMast["RPayMastId"] = BusinessHelper.NewPrimaryID("RPayMast");
                    }
                    else
                    {
                        drRpayMast = lnAddsancMDS.Tables["RpayMast"].Rows[0];
                    }

                    drRpayMast["Dt"] = drLnAddsancM["Dt"];
                    drRpayMast["RpayMastId"] = drRpayMast["RpayMastId"];
                    drRpayMast["AcParentID"] = drLnAddsancM["AcParentID"];
                    drRpayMast["AcmastId"] = drLnAddsancM["AcmastId"];
                    // One instalment: RpayType 0, FirstDt and EndDt both set to RpayDt, and
                    // RPayAmt, FirstAmt and IntwlAmt all equal to SancAmt.
                    drRpayMast["RpayType"] = 0;
                    drRpayMast["FirstDt"] = drLnAddsancM["RpayDt"];
                    drRpayMast["EndDt"] = drLnAddsancM["RpayDt"];
                    drRpayMast["RPayAmt"] = drLnAddsancM["SancAmt"];
                    drRpayMast["FirstAmt"] = drLnAddsancM["SancAmt"];
                    drRpayMast["Mid"] = drLnAddsancM["Mid"];
                    drRpayMast["IntwlAmt"] = drLnAddsancM["SancAmt"];

                    LoanMast loanMast = new LoanMast();
                    drRpayMast["SecId"] = drLnAddsancM["SecId"];
                    drRpayMast["NoOfInstment"] = 1;
                    // The interest rate comes from the loan master of the same account and feeds
                    // the interest formula below.
                    drRpayMast["IntRate"] = loanMast.getLoanMastIntRate(drLnAddsancM["AcmastId"].ToString());


                    Utility.FillLink(drRpayMast, drLnAddsancM, "lnAddsancMId", drLnAddsancM["lnAddsancMId"].ToString(), 0);
                    // Only a newly created, still detached row is added; a reused row is already
                    // in the table, and adding it again would throw.
                    if (drRpayMast.RowState == DataRowState.Detached)
                    {
                        dtRpayMast.Rows.Add(drRpayMast);
                    }

                    if (dtRpayDet.Rows.Count == 0)
                    {
                        drRpayDet = dtRpayDet.NewRow();
                        drRpayDet["RPayDetId"] = BusinessHelper.NewPrimaryID("RPayDet");
                    }
                    else
                    {
                        drRpayDet = lnAddsancMDS.Tables["RpayDet"].Rows[0];
                    }

                    drRpayDet["RPayMastId"] = drRpayMast["RPayMastId"];
                    drRpayDet["Acmastid"] = drRpayMast["AcmastId"];
                    drRpayDet["Dt"] = drRpayMast["EndDt"];
                    drRpayDet["Amount"] = drRpayMast["RpayAmt"];
                    drRpayDet["Fromdt"] = drLnAddsancM["dt"];

                    // Day count from the amendment date to the repayment date, used as the
                    // interest period.
                    int intDaysDiff = Utility.dayDifference(DateTime.Parse(drLnAddsancM["Dt"].ToString()),
                                           DateTime.Parse(drLnAddsancM["RpayDt"].ToString()));


                    // The rate is applied as a yearly percentage over 365 days: SancAmt 100000 at
                    // rate 12 for 30 days gives 100000*12*30/36500 = 986.30..., which
                    // roundToNearest then rounds with 0 as its argument.
                    decimal amt = decimal.Parse(drLnAddsancM["SancAmt"].ToString()) * decimal.Parse(drRpayMast["IntRate"].ToString())
                                    * intDaysDiff / 36500;

                    drRpayDet["IntAmt"] = Utility.roundToNearest(amt, 0);

                    Utility.FillLink(drRpayDet, drLnAddsancM, "LnAddsancMId", drLnAddsancM["LnAddsancMId"].ToString(), 0);
                    if (drRpayDet.RowState == DataRowState.Detached)
                    {
                        dtRpayDet.Rows.Add(drRpayDet);
                    }

                }
            }
        }

        /// <summary>
        /// Checks one rule: the amendment date must be strictly after the loan's sanction date, so
        /// the same day is rejected and the message quotes the sanction date.
        /// </summary>
        private bool validate(Loan.DS.LnAddsancMDS lnAddsancMDS, ErrorData errorData, EntryEnum entry)
        {
            bool isValid = true;

            LoanMast loanMast = new LoanMast();
            string mastSancDate = loanMast.getLoanSancDate(lnAddsancMDS.Tables["LnAddsancM"].Rows[0]["AcmastId"].ToString());
            if (DateTime.Parse(lnAddsancMDS.Tables["LnAddsancM"].Rows[0]["Dt"].ToString()) <=
                DateTime.Parse(mastSancDate))
            {

                isValid &= BusinessHelper.logerror(string.Empty, "Amendment Date should be greater than loan saction date of ( " + Utility.setDMYdtFormat(mastSancDate)
                            + " ) ,Verify Amendment date", errorData);
            }

            return isValid;
        }

        /// <summary>
        /// Loads the record with the given id into the supplied dataset through LnAddsancMDB.
        /// </summary>
        public void fillByID(Loan.DS.LnAddsancMDS lnAddsancMDS, string limitCCLMastId)
        {
            Loan.DAL.LnAddsancMDB lnAddsancMDB = new Loan.DAL.LnAddsancMDB();
            lnAddsancMDB.fillByID(lnAddsancMDS, limitCCLMastId);
        }


        public DataSet getEntityproperty(string limitCCLmastId)
        {
            Loan.DAL.LnAddsancMDB lnAddsancMDB = new Loan.DAL.LnAddsancMDB();
            return (lnAddsancMDB.getentityproperty(limitCCLmastId));
        }

        public DataSet getLnAddSancMList(string filterConditions)
        {
            Loan.DAL.LnAddsancMDB lnAddsancMDB = new Loan.DAL.LnAddsancMDB();
            return lnAddsancMDB.getLnAddSancMList(filterConditions);
        }

        /// <summary>
        /// Returns the data layer's DataSet for the given account.
        /// </summary>
        public DataSet getLnSancAddMByAcmastID(string acmastID)
        {
            Loan.DAL.LnAddsancMDB lnAddsancMDB = new Loan.DAL.LnAddsancMDB();
            return lnAddsancMDB.getLnSancAddMByAcmastID(acmastID);
        }

        


    }
}
