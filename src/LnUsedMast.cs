/*
 * Saves, updates, deletes and reads LnUsedMast records held in an LnUsedMastDS by delegating to
 * LnUsedMastDB. Insert and update each run setData, then validate, and post to the database only
 * when validation passes. Delete runs validateDelete, fills the delete flag and then posts. The
 * read methods forward their arguments to the data layer.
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
    public class LnUsedMast
    {
        /// <summary>
        /// Overwritten by every insert, update or delete, so it reflects only the latest call.
        /// </summary>
        private bool isValidated;

        public bool insert(LnUsedMastDS lnUsedMastDS, ErrorData errorData)
        {
            setData(lnUsedMastDS);

            isValidated = validate(lnUsedMastDS, errorData);

            if (isValidated == true)
            {
                LnUsedMastDB lnUsedMastDB = new LnUsedMastDB();
                // The post result replaces the validation result, so false comes back whether
                // validation or posting failed.
                isValidated = lnUsedMastDB.post(lnUsedMastDS, EntryEnum.Save);
            }

            return isValidated;
        }

        public bool update(LnUsedMastDS lnUsedMastDS, ErrorData errorData)
        {
            setData(lnUsedMastDS);

            isValidated = validate(lnUsedMastDS, errorData);

            if (isValidated == true)
            {
                LnUsedMastDB lnUsedMastDB = new LnUsedMastDB();
                isValidated = lnUsedMastDB.post(lnUsedMastDS, EntryEnum.Update);
            }

            return isValidated;
        }

        public bool delete(LnUsedMastDS lnUsedMastDS, ErrorData errorData)
        {
            isValidated = validateDelete(lnUsedMastDS);

            if (isValidated == true)
            {
                // The delete flag is filled on the LnUsedMast table, keyed by LnUsedMastId, before
                // posting with EntryEnum.Delete.
                BusinessHelper.FillDeleteFlag(lnUsedMastDS, "LnUsedMast", "LnUsedMastId");

                LnUsedMastDB lnUsedMastDB = new LnUsedMastDB();
                isValidated = lnUsedMastDB.post(lnUsedMastDS, EntryEnum.Delete);
            }

            return isValidated;
        }

        /// <summary>
        /// Writes through the generic DataBase.postanyway without any setData or validate step. Any
        /// exception is caught and turned into false, so the caller gets no detail.
        /// </summary>
        public bool postAnyWay(LnUsedMastDS lnUsedMastDS, EntryEnum entry)
        {
            try
            {
                DataBase db = new DataBase();
                db.postanyway(lnUsedMastDS, entry);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void setData(LnUsedMastDS lnUsedMastDS)
        {
            //no code
        }

        private bool validate(LnUsedMastDS lnUsedMastDS, ErrorData errorData)
        {
            bool isValidated = true;
            return isValidated;
        }

        private bool validateDelete(LnUsedMastDS lnUsedMastDS)
        {
            bool isValidated = true;
            return isValidated;
        }

        public void fillByID(LnUsedMastDS lnUsedMastDS, string lnUsedMastId)
        {
            LnUsedMastDB lnUsedMastDB = new LnUsedMastDB();
            lnUsedMastDB.fillByID(lnUsedMastDS, lnUsedMastId);
        }

        public DataSet getLnUsedMastNameList(string filterConditions)
        {
            LnUsedMastDB lnUsedMastDB = new LnUsedMastDB();
            return lnUsedMastDB.getLnUsedMastNameList(filterConditions);
        }

        public DataSet getLnUsedMastNames()
        {
            LnUsedMastDB lnUsedMastDB = new LnUsedMastDB();
            // 1=1 is an always-true filter, so every name is returned.
            return lnUsedMastDB.getLnUsedMastNames("1=1");
        }

        public DataSet getLnUsedMastNamesByClassCode(string lnUsedClassCode)
        {
            LnUsedMastDB lnUsedMastDB = new LnUsedMastDB();
            // Single quotes are doubled and null becomes an empty string before the class code is
            // placed in the filter.
            return lnUsedMastDB.getLnUsedMastNames("LnUsedClassCode ='" + (lnUsedClassCode ?? String.Empty).Replace("'", "''") + "'");
        }

        public DataSet getPendingLnUsedDetTrackList(string acmastID)
        {
            LnUsedMastDB lnUsedMastDB = new LnUsedMastDB();
            return lnUsedMastDB.getPendingLnUsedDetTrackList(acmastID);
        }

        public DataSet getLnUsedTrackListByVoMastId(string voMastID)
        {
            LnUsedMastDB lnUsedMastDB = new LnUsedMastDB();
            return lnUsedMastDB.getLnUsedTrackListByVoMastId(voMastID);
        }

        public bool isCropTranFound(string acsubid, string lnUsedMastID) {
            LnUsedMastDB lnUsedMastDB = new LnUsedMastDB();
            return lnUsedMastDB.isCropTranFound(acsubid, lnUsedMastID);
        }

    }
}
