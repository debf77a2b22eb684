/*
 * Business-layer handling of security-out records held in the "SecurityOut" table of a DataSet.
 * Inserts and updates run setData, then validate, and pass the DataSet to LnSecurityOutDB.post
 * only when validation succeeds. Deletes skip validation, set delete flags through
 * BusinessHelper.FillDeleteFlag and post with EntryEnum.Delete. Every read or lookup method
 * creates a fresh LnSecurityOutDB and forwards the call. The only state kept between calls is
 * isValidated, which each insert or update overwrites.
 */
using System.Data;

using BusinessRules;
using Loan.DAL;
using Common;
using DataAccess;
using Inventory.BLL;

namespace Loan
{
    public class LnSecurityOut
    {//Validation boolean variables
        /// <summary>
        /// Holds the outcome of the most recent insert or update on this instance, covering both
        /// validation and the post.
        /// </summary>
        private bool isValidated;
        public bool insert(DataSet lnSecurityOutDS, ErrorData errorData)
        {
            return insert(lnSecurityOutDS, errorData, null);
        }
        /// <summary>
        /// tempReleaseds goes to post unchanged; the two-argument overload passes null for it.
        /// </summary>
        public bool insert(DataSet lnSecurityOutDS, ErrorData errorData,DataSet tempReleaseds)
        {
            setData(lnSecurityOutDS, EntryEnum.New);
            // validate reads Rows[0] of "SecurityOut", so that table needs at least one row.
            // Exceptions are not caught here, unlike in delete.
            isValidated = validate(lnSecurityOutDS, errorData, EntryEnum.New);
            if (isValidated)
            {
                LnSecurityOutDB lnSecurityOutDB = new LnSecurityOutDB();
                // The post result replaces the validation result, so true means both validation
                // and the post succeeded.
                isValidated = lnSecurityOutDB.post(lnSecurityOutDS, EntryEnum.New,tempReleaseds);
            }
            return isValidated;
        }
        public bool update(DataSet lnSecurityOutDS, ErrorData errorData)
        {
            setData(lnSecurityOutDS, EntryEnum.Modify);
            isValidated = validate(lnSecurityOutDS, errorData, EntryEnum.Modify);
            if (isValidated)
            {
                LnSecurityOutDB lnSecurityOutDB = new LnSecurityOutDB();
                // Unlike insert and delete, update uses the post overload without a tempReleaseds
                // argument.
                isValidated = lnSecurityOutDB.post(lnSecurityOutDS, EntryEnum.Modify);
            }
            return isValidated;
        }
        public bool delete(DataSet lnSecurityOutDS, ErrorData errorData)
        {
            return delete(lnSecurityOutDS, errorData, null);
        }
        public bool delete(DataSet lnSecurityOutDS, ErrorData errorData,DataSet tempReleaseds)
        {
            try
            {
                // Any exception from flagging or posting is swallowed and returned as false, with
                // nothing written to errorData.
                BusinessHelper.FillDeleteFlag(lnSecurityOutDS, "SecurityOut", "SecurityOutId");
                LnSecurityOutDB lnSecurityOutDB = new LnSecurityOutDB();
                return lnSecurityOutDB.post(lnSecurityOutDS, EntryEnum.Delete,tempReleaseds);
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Bypasses setData and validate and writes through DataBase.postanyway. Any exception
        /// becomes false.
        /// </summary>
        public bool postAnyWay(DataSet lnSecurityOutDS, EntryEnum entry)
        {
            try
            {
                DataBase dataBase = new DataBase();
                dataBase.postanyway(lnSecurityOutDS, entry);
                return true;
            }
            catch
            {
                return false;
            }
        }
        private void setData(DataSet lnSecurityOutDS, EntryEnum entry)
        {

        }
        private bool validate(DataSet lnSecurityOutDS, ErrorData errorData, EntryEnum entry)
        {
            bool retValue = true;
            DataRow drSecurityOut = lnSecurityOutDS.Tables["SecurityOut"].Rows[0];
            string securityType = drSecurityOut["SecurityType"].ToString();
            // The zero-balance rule is skipped when SecurityType is "#DL" or OutModeId is "#H4";
            // every other combination is checked.
            if( securityType != "#DL" && drSecurityOut["OutModeId"].ToString() != "#H4")
            {
                BusinessRules.Account account = new BusinessRules.Account();
                // Total balance for the record's account head and master, with "#ALL" for the last
                // two filters.
                decimal stamt=account.getTotAcBalance(drSecurityOut["Acheadid"].ToString(), drSecurityOut["AcheadId"], drSecurityOut["AcmastId"], "#ALL", "#ALL");
                // Any nonzero total blocks the release. For example, a total of 150.00 logs
                // "Amount : 150.00 Balance Found ..." and ANDs the result of logerror into
                // retValue.
                if( stamt != 0)
                {
                    retValue&=BusinessHelper.logerror(string.Empty, "Amount : " + stamt + " Balance Found  Without making balance amount Zero, You canlt Release the Security", errorData);
                }
            }
            return retValue;
        }
        public void fillByID(DataSet lnSecurityOutDS, string securityOutId)
        {
            LnSecurityOutDB lnSecurityOutDB = new LnSecurityOutDB();
            lnSecurityOutDB.fillByID(lnSecurityOutDS, securityOutId);
        }
        public DataSet getentityproperty(string securityOutId)
        {
            LnSecurityOutDB lnSecurityOutDB = new LnSecurityOutDB();
            return lnSecurityOutDB.getBySecurityOutID(securityOutId);
        }
        public string getLastSecurityOutID(string filterCondiString)
        {
            LnSecurityOutDB securityOutDB = new LnSecurityOutDB();
            return securityOutDB.getLastSecurityOutID(filterCondiString);
        }
        
        public DataSet getSecurityOutList(string filterCondiString)
        {
            LnSecurityOutDB lnSecurityOutDB = new LnSecurityOutDB();
            return lnSecurityOutDB.getSecurityOutList(filterCondiString);
        }
        /// <summary>
        /// Both isSecurityOut methods return the integer from LnSecurityOutDB as is, with no
        /// interpretation in this layer.
        /// </summary>
        public int isSecurityOut(string acmastID)
        {
            LnSecurityOutDB lnSecurityOutDB = new LnSecurityOutDB();
            return lnSecurityOutDB.isSecurityOut(acmastID);

        }
        public int isSecurityOutByAuction(string acmastID)
        {
            LnSecurityOutDB lnSecurityOutDB = new LnSecurityOutDB();
            return lnSecurityOutDB.isSecurityOutByAuction(acmastID);
        }
    }
}
