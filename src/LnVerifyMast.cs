/*
 * Saves, updates and deletes LnVerifyMast records, where the master row in LnVerifyMast carries
 * totals of the detail rows in LnVerifyDet. Insert and update first recompute those totals in
 * setData. They then check that some detail row shares the master's AcHeadId, and post only if one
 * does. Delete fills the delete flag and posts without checks, and the read methods forward to
 * LnVerifyMastDB.
 */
using System;
using System.Data;

using Loan.DS;
using Loan.DAL;
using Common;
using BusinessRules;
using DataAccess;

namespace Loan
{
    public class LnVerifyMast
    {
        /// <summary>
        /// Holds only the outcome of the latest insert or update.
        /// </summary>
        private bool isValidated;

        public bool insert(LnVerifyMastDS lnVerifyMastDS, ErrorData errorData)
        {
            setData(lnVerifyMastDS, EntryEnum.Save);

            isValidated = validate(lnVerifyMastDS, errorData, EntryEnum.Save);

            if (isValidated == true)
            {
                LnVerifyMastDB lnVerifyMastDB = new LnVerifyMastDB();
                isValidated = lnVerifyMastDB.post(lnVerifyMastDS, EntryEnum.Save);
            }

            return isValidated;
        }

        public bool update(LnVerifyMastDS lnVerifyMastDS, ErrorData errorData)
        {
            setData(lnVerifyMastDS, EntryEnum.Update);

            isValidated = validate(lnVerifyMastDS, errorData, EntryEnum.Update);

            if (isValidated == true)
            {
                LnVerifyMastDB lnVerifyMastDB = new LnVerifyMastDB();
                isValidated = lnVerifyMastDB.post(lnVerifyMastDS, EntryEnum.Update);
            }

            return isValidated;
        }

        public bool delete(LnVerifyMastDS lnVerifyMastDS, ErrorData errorData)
        {
            try
            {
                BusinessHelper.FillDeleteFlag(lnVerifyMastDS, "LnVerifyMast", "LnVerifyMastId");

                LnVerifyMastDB lnVerifyMastDB = new LnVerifyMastDB();
                return lnVerifyMastDB.post(lnVerifyMastDS, EntryEnum.Delete);
            }
            catch
            {
                // Any exception from flag filling or posting is reported only as false.
                return false;
            }
        }

        public bool postAnyWay(LnVerifyMastDS lnVerifyMastDS, EntryEnum entry)
        {
            try
            {
                // Posts through the generic DataBase.postanyway without recomputing totals or
                // validating.
                DataBase db = new DataBase();
                db.postanyway(lnVerifyMastDS, entry);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void setData(LnVerifyMastDS lnVerifyMastDS, EntryEnum entry)
        {
            // The totals go onto the first master row; an empty master table throws here.
            DataRow dr = lnVerifyMastDS.Tables["LnVerifyMast"].Rows[0];

            // Only detail rows with IsVerified = 1 count toward the totals. For example, verified
            // GrossWt values of 10.5 and 4.5 plus an unverified 3 give TotGWt 15.
            object sumGWt = lnVerifyMastDS.Tables["LnVerifyDet"].Compute("SUM(GrossWt)", "IsVerified =1");
            // Compute returns DBNull when no row matches, which becomes 0. Otherwise the sum is
            // parsed back to decimal from its string form using the current culture.
            dr["TotGWt"] = (sumGWt == null || sumGWt == DBNull.Value) ? 0 : decimal.Parse(sumGWt.ToString());

            object sumNWt = lnVerifyMastDS.Tables["LnVerifyDet"].Compute("SUM(NetWt)", "IsVerified =1");
            dr["TotNWt"] = (sumNWt == null || sumNWt == DBNull.Value) ? 0 : decimal.Parse(sumNWt.ToString());
            
            object sumPuritWt = lnVerifyMastDS.Tables["LnVerifyDet"].Compute("SUM(PuritWt)", "IsVerified =1");
            dr["TotPuritWt"] = (sumPuritWt == null || sumPuritWt == DBNull.Value) ? 0 : decimal.Parse(sumPuritWt.ToString());

            object sumAmt = lnVerifyMastDS.Tables["LnVerifyDet"].Compute("SUM(Amount)", "IsVerified =1");
            // Every total is overwritten on each save, so totals supplied by the caller are
            // replaced.
            dr["TotAmount"] = (sumAmt == null || sumAmt == DBNull.Value) ? 0 : decimal.Parse(sumAmt.ToString());
        }

        private bool validate(LnVerifyMastDS lnVerifyMastDS, ErrorData errorData, EntryEnum entry)
        {
            bool isValidated = true;

            // The match is on AcHeadId alone and ignores IsVerified, so a single unverified detail
            // row with the right head is enough to pass.
            DataRow[] dr = lnVerifyMastDS.Tables["LnVerifyDet"].Select("AcHeadId = '" + lnVerifyMastDS.Tables["LnVerifyMast"].Rows[0]["AcHeadId"] + "'");

            if (dr.Length <= 0)
            {
                // isValidated is ANDed with logerror's return, so the outcome follows whatever
                // logerror gives back.
                isValidated &= BusinessHelper.logerror(String.Empty, "Selected Loan A/c Head And Verified A/c Head are not Equal Or Verified Enty is not found", errorData);
            }

            return isValidated;
        }

        public void fillByID(LnVerifyMastDS lnVerifyMastDS, string lnVerifyMastId)
        {
            LnVerifyMastDB lnVerifyMastDB = new LnVerifyMastDB();
            lnVerifyMastDB.fillByID(lnVerifyMastDS, lnVerifyMastId);
        }

        public DataSet getentityproperty(string lnVerifyMastId)
        {
            LnVerifyMastDB lnVerifyMastDB = new LnVerifyMastDB();
            return lnVerifyMastDB.getByLnVerifyMastID(lnVerifyMastId);
        }

        public string getLastLnVerifyMastID(string filterCondiString) {
           LnVerifyMastDB lnVerifyMastDB = new LnVerifyMastDB();
            return lnVerifyMastDB.getLastLnVerifyMastID(filterCondiString);
        }

        public DataSet getLnVerifyMastList(string filterCondiString)
        {
            LnVerifyMastDB lnVerifyMastDB = new LnVerifyMastDB();
            return lnVerifyMastDB.getLnVerifyMastList(filterCondiString);
        }

        public DataSet getLnVerifyListByAcmastID(string acmastID)
        {
            LnVerifyMastDB lnVerifyMastDB = new LnVerifyMastDB();
            return lnVerifyMastDB.getLnVerifyListByAcmastID(acmastID);
        }

        public DataSet getLnVerifyDetWithAddress(string filterConditions)
        {
            LnVerifyMastDB lnVerifyMastDB = new LnVerifyMastDB();
            return lnVerifyMastDB.getLnVerifyDetWithAddress(filterConditions);
        }

    }
}
