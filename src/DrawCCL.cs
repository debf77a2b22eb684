/*
 * Handles draw entries for CCL accounts. Insert and update first fill derived fields on the first
 * DrawCCLMast and DrawCCLDet rows, then check the effect date against the account's other draws,
 * and post through DrawCCLDB only if that check passes. Delete and postAnyWay skip both steps. The
 * read methods pass their arguments straight to DrawCCLDB.
 */
using System;
using System.Data;
using Loan.DS;
using Common;

namespace Loan
{
    public class DrawCCL
    {
        /// <summary>
        /// Set by insert and update, each of which overwrites it with its own outcome; delete and
        /// postAnyWay leave it untouched.
        /// </summary>
        private bool isValidated;

        public bool insert(DrawCCLDS drawCCLDS, ErrorData errorData)
        {
            // setData must run first, because validate reads AcmastId and EffectDt on the detail
            // row, and setData copies those from the master.
            setData(drawCCLDS, EntryEnum.NEW);
            isValidated = validate(drawCCLDS, errorData, EntryEnum.NEW);
            if (isValidated)
            {
                Loan.DAL.DrawCCLDB drawCCLDB = new Loan.DAL.DrawCCLDB();
                // The post result replaces the validation flag, so a failed post also makes insert
                // return false.
                isValidated = drawCCLDB.post(drawCCLDS, EntryEnum.NEW);
            }
            return isValidated;
        }

        public bool update(DrawCCLDS drawCCLDS, ErrorData errorData)
        {
            // Same order as insert: derived fields, then the effect-date check, then a post with
            // UPDATE.
            setData(drawCCLDS, EntryEnum.UPDATE);
            isValidated = validate(drawCCLDS, errorData, EntryEnum.UPDATE);
            if (isValidated)
            {
                Loan.DAL.DrawCCLDB drawCCLDB = new Loan.DAL.DrawCCLDB();
                isValidated = drawCCLDB.post(drawCCLDS, EntryEnum.UPDATE);
            }
            return isValidated;
        }

        /// <summary>
        /// Delete skips validation; it only marks the DrawCCLMast rows by DrawCCLMastId and posts
        /// them. Any exception becomes a false return; otherwise the post's own result is returned.
        /// </summary>
        public bool delete(DrawCCLDS drawCCLDS, ErrorData errorData)
        {
            try
            {
                BusinessRules.BusinessHelper.FillDeleteFlag(
                    drawCCLDS, "DrawCCLMast", "DrawCCLMastId");
                Loan.DAL.DrawCCLDB drawCCLDB = new Loan.DAL.DrawCCLDB();
                return drawCCLDB.post(drawCCLDS, EntryEnum.DELETE);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Posts through the generic DataBase.postanyway with neither setData nor validate. Any
        /// exception is caught and reported as false; otherwise the result is true.
        /// </summary>
        public bool postAnyWay(DrawCCLDS drawCCLDS, EntryEnum entry)
        {
            try
            {
                DataAccess.DataBase postDB = new DataAccess.DataBase();
                postDB.postanyway(drawCCLDS, entry);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Works only on the first row of each table, so both tables need at least one row, or
        /// Rows[0] throws.
        /// </summary>
        private void setData(DrawCCLDS drawCCLDS, EntryEnum entry)
        {
            DataRow drawCclMastRow = drawCCLDS.Tables["DrawCCLMast"].Rows[0];
            BusinessRules.SubAccount subAccount = new BusinessRules.SubAccount();
            // SecID is derived from the master's AcmastId, so AcmastId must already be set before
            // insert or update.
            drawCclMastRow["SecID"] = subAccount.getSecID(drawCclMastRow["AcmastId"].ToString());

            //Factoring field
            drawCclMastRow["FactAcmastId"] = DBNull.Value;

            DataRow drawCCLDetRow = drawCCLDS.Tables["DrawCCLDet"].Rows[0];

            // The detail row takes the account, date and effect date from the master, overwriting
            // whatever it held, so callers only need to set these on the master.
            drawCCLDetRow["AcmastId"] = drawCclMastRow["AcmastId"];

            drawCCLDetRow["FactAcmastId"] = DBNull.Value;

            // ADO.NET matches column names case-insensitively when no other column differs only in
            // case, so "dt" reads the same Dt value as the next line.
            drawCCLDetRow["Dt"] = drawCclMastRow["dt"];

            drawCCLDetRow["EffectDt"] = drawCclMastRow["Dt"];

            LoanBase loanBase = new LoanBase();

            // LoanType is looked up from the account through LoanBase.getLoanType.
            drawCCLDetRow["LoanType"] = loanBase.getLoanType(drawCclMastRow["AcmastId"].ToString());
        }

        /// <summary>
        /// Checks only the detail's effect date, which must be strictly later than the latest
        /// effect date among the account's other draws. Example: if another draw is dated 10 March,
        /// an entry dated 10 March fails and one dated 11 March passes. When getMaxEffectDt returns
        /// null or empty, no check is made.
        /// </summary>
        private bool validate(DrawCCLDS drawCCLDS, ErrorData errorData, EntryEnum entry)
        {
            bool isValid = true;
            DataRow drawCCLDetRow = drawCCLDS.Tables["DrawCCLDet"].Rows[0];

            // DateTime.Parse throws if EffectDt is empty or unparsable, so that case ends in an
            // exception rather than an entry in errorData.
            DateTime effectDt = DateTime.Parse(drawCCLDetRow["EffectDt"].ToString());

            // Quotes are doubled because the ID is spliced into filter text. Excluding the entry's
            // own DrawCCLMastId stops an update from being compared with its own stored date.
            string drawCCLMastId = drawCCLDetRow["DrawCCLMastId"].ToString().Replace("'", "''");
            string maxEffectDt = getMaxEffectDt(drawCCLDetRow["AcmastId"].ToString(), "DrawCCLDet.DrawCCLMastId <>'" + drawCCLMastId + "'");
           
            if(!String.IsNullOrEmpty(maxEffectDt))
            {
                if (effectDt <= DateTime.Parse(maxEffectDt))
                {
                    // isValid is ANDed with logerror's return value, so the outcome follows what
                    // logerror gives back after receiving the message and errorData.
                    isValid &= BusinessRules.BusinessHelper.logerror(String.Empty, "Invalid Effect Date, Effect date should greater than: " + Utility.setDMYdtFormat(maxEffectDt), errorData);
                }
            }

            return isValid;
        }

        public void fillByID(DrawCCLDS drawCCLDS, string drawCCLMastId)
        {
            Loan.DAL.DrawCCLDB db = new Loan.DAL.DrawCCLDB();
            db.fillByID(drawCCLDS, drawCCLMastId);
        }

        public DataSet getEntityproperty(string drawCCLMastId)
        {
            Loan.DAL.DrawCCLDB db = new Loan.DAL.DrawCCLDB();
            return db.getentityproperty(drawCCLMastId);
        }

        public DataSet getCCLRenewalList(string filterConditions)
        {
            Loan.DAL.DrawCCLDB db = new Loan.DAL.DrawCCLDB();
            return db.getDrawCCLRenewalList(filterConditions);
        }

        public decimal getCCLDrawLimitAmount(string paraAcSubID, string paraDate)
        {
            Loan.DAL.DrawCCLDB db = new Loan.DAL.DrawCCLDB();
            return db.getCCLDrawLimitAmount(paraAcSubID, paraDate);
        }

        public DataSet getDrawCCLList(string paraAcSubId)
        {
            Loan.DAL.DrawCCLDB db = new Loan.DAL.DrawCCLDB();
            return db.getDrawCCLList(paraAcSubId);
        }

        public DataSet getLastDrawSecurity(String acmastId, String effectDt)
        {
            Loan.DAL.DrawCCLDB db = new Loan.DAL.DrawCCLDB();
            // The effect date goes through Utility.CleanDate before reaching DrawCCLDB.
            return db.getLastDrawSecurity(acmastId, Utility.CleanDate(effectDt));
        }

        /// <summary>
        /// filterCondiString is raw filter text passed on unchanged; validate builds it with the
        /// ID's quotes already doubled.
        /// </summary>
        public string getMaxEffectDt(String acmastId, String filterCondiString)
        {
            Loan.DAL.DrawCCLDB db = new Loan.DAL.DrawCCLDB();
            return db.getMaxEffectDt(acmastId, filterCondiString);
        }
    }
}
