/*
 * Manages records in the PledgeVl table of an LnVLTaxMastDS, working on the first row only. Before
 * an insert or update, setData fills SecID from the account, clears FactAcmastId and links the row
 * to a parent found by getTopPledgeVLID. Validate then rejects a due date that is not later than
 * the parent's, and only after that is the row posted. Delete and postAnyWay skip these steps and
 * report any exception as false.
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
    public class LnVLTaxMast
    {
        private bool isValidated;

        public bool insert(LnVLTaxMastDS lnVLTaxMastDS, ErrorData errorData)
        {
            setData(lnVLTaxMastDS, EntryEnum.Save);

            isValidated = validate(lnVLTaxMastDS, errorData, EntryEnum.Save);

            if (isValidated == true)
            {
                LnVLTaxMastDB lnVLTaxMastDB = new LnVLTaxMastDB();
                isValidated = lnVLTaxMastDB.post(lnVLTaxMastDS, EntryEnum.Save);
            }
            return isValidated;
        }

        public bool update(LnVLTaxMastDS lnVLTaxMastDS, ErrorData errorData)
        {
            setData(lnVLTaxMastDS, EntryEnum.Update);

            isValidated = validate(lnVLTaxMastDS, errorData, EntryEnum.Update);
        
            if(isValidated == true)
            {
                LnVLTaxMastDB lnVLTaxMastDB = new LnVLTaxMastDB();
                isValidated = lnVLTaxMastDB.post(lnVLTaxMastDS, EntryEnum.Update);
            }
            return isValidated;
        }

        public bool delete(LnVLTaxMastDS lnVLTaxMastDS, ErrorData errorData)
        {
            try
            {
                BusinessHelper.FillDeleteFlag(lnVLTaxMastDS, "PledgeVl", "PledgeVlId");

                LnVLTaxMastDB lnVLTaxMastDB = new LnVLTaxMastDB();
                return lnVLTaxMastDB.post(lnVLTaxMastDS, EntryEnum.Delete);
            }
            catch
            {
                return false;
            }
        }

        public bool postAnyWay(LnVLTaxMastDS lnVLTaxMastDS, EntryEnum entry)
        {
            try
            {
                DataBase db = new DataBase();
                db.postanyway(lnVLTaxMastDS, entry);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void setData(LnVLTaxMastDS lnVLTaxMastDS, EntryEnum entry)
        {
            // Rows[0] throws if the table is empty, and only this first row is adjusted even when
            // more rows are present.
            DataRow drLnVLTaxMastDS = lnVLTaxMastDS.Tables["PledgeVl"].Rows[0];
            SubAccount subAccount = new SubAccount();
            drLnVLTaxMastDS["SecID"] = subAccount.getSecID(drLnVLTaxMastDS["AcmastId"].ToString());
            // Cleared on every save or update, whatever the caller put there.
            drLnVLTaxMastDS["FactAcmastId"] = DBNull.Value;

            // On Save, null is sent in place of the row's own PledgeVlId; on Update, that ID is
            // passed along with the account and date.
            string strTopPledgeVLID = getTopPledgeVLID(drLnVLTaxMastDS["AcmastId"].ToString(), drLnVLTaxMastDS["Dt"].ToString(), (entry == EntryEnum.Save ? null : drLnVLTaxMastDS["PledgeVlId"].ToString()));
            // When no parent is found, ParentId keeps whatever value the row already had.
            if (!String.IsNullOrEmpty(strTopPledgeVLID))
            {
                drLnVLTaxMastDS["ParentId"] = strTopPledgeVLID;
            }
        }

        private bool validate(LnVLTaxMastDS lnVLTaxMastDS, ErrorData errorData, EntryEnum entry)
        {
            bool isValidated = true;

            DataRow dr = lnVLTaxMastDS.Tables["PledgeVL"].Rows[0];
            // The parent is loaded again by ParentId; an empty result skips the due date check.
            DataSet ds = getByPledgeVLID(dr["ParentId"].ToString());
                        
            // The comparison is <=, so a due date equal to the parent's fails as well as an
            // earlier one. Both dates go through DateTime.Parse, which throws on text it cannot
            // read.
            if(ds.Tables[0].Rows.Count > 0 && DateTime.Parse(dr["MatDt"].ToString()) <= DateTime.Parse(ds.Tables[0].Rows[0]["MatDt"].ToString()))
            {
                // isValidated is ANDed with logerror's return, and the message shows the parent's
                // due date formatted by Utility.setDMYdtFormat.
                isValidated &= BusinessHelper.logerror(String.Empty, "Due date is Lesser than Previous Entry Due date [" + Utility.setDMYdtFormat(ds.Tables[0].Rows[0]["MatDt"].ToString()) + "] is not Valid,Verify", errorData);
            }

            return isValidated;
        }

        public bool validateDelete(LnVLTaxMastDS lnVLTaxMastDS)
        {
            bool isValidated = true;
            LnVLTaxMastDB lnvltaxmastdb = new LnVLTaxMastDB();
            // Any count above zero from getTotRefRec blocks deletion; delete itself does not call
            // this method.
            if (lnvltaxmastdb.getTotRefRec(lnVLTaxMastDS.Tables["PledgeVL"].Rows[0]["PledgeVLId"].ToString()) > 0)
            {
                isValidated = false;
            }
            return isValidated;
        }

        public void fillByID(LnVLTaxMastDS lnVLTaxMastDS, string pledgeVlId)
        {
            LnVLTaxMastDB lnVLTaxMastDB = new LnVLTaxMastDB();
            lnVLTaxMastDB.fillByID(lnVLTaxMastDS, pledgeVlId);
        }

        public DataSet getEntityproperty(string pledgeVlId)
        {
            LnVLTaxMastDB lnVLTaxMastDB = new LnVLTaxMastDB();
            return lnVLTaxMastDB.getentityproperty(pledgeVlId);
        }
      
        public DataSet getLnVLTaxMastRenewalList(string filterConditions)
        {
            LnVLTaxMastDB lnVLTaxMastDB = new LnVLTaxMastDB();
            return lnVLTaxMastDB.getLnVLTaxMastRenewalList(filterConditions);
        }

        public DataSet getParentRefByCondi(string filterCondiString)
        {
            LnVLTaxMastDB lnVLTaxMastDB = new LnVLTaxMastDB();
            return lnVLTaxMastDB.getParentRefByCondi(filterCondiString);
        }

        public DataSet getByPledgeVLID(string pledgeVlId)
        {
            LnVLTaxMastDB lnVLTaxMastDB = new LnVLTaxMastDB();
            return lnVLTaxMastDB.getByPledgeVLID(pledgeVlId);
        }


        public DataSet getLnVLTaxMastStatus(string filterCondiString, string dtCondiString, string orderString)
        {
            LnVLTaxMastDB lnVLTaxMastDB = new LnVLTaxMastDB();
            return lnVLTaxMastDB.getLnVLTaxMastStatus(filterCondiString, dtCondiString, orderString);
        }

        public DataSet getVehicleProperty(string factAcmastid)
        {
            LnVLTaxMastDB lnVLTaxMastDB = new LnVLTaxMastDB();
            return lnVLTaxMastDB.getVehicleProperty(factAcmastid);
        }

        public string getTopPledgeVLID(string acmastid, string dt, string pledgeVLId) {
            // Only the date is normalised by Utility.CleanDate; the IDs reach the data layer as
            // given.
            dt = Utility.CleanDate(dt);
            LnVLTaxMastDB lnVLTaxMastDB = new LnVLTaxMastDB();
            return lnVLTaxMastDB.getTopPledgeVLID(acmastid, dt, pledgeVLId);
        }
    }
}
