using System;
using System.Data;
using Loan.DS;
using Common;
using BusinessRules;
using Loan.DAL;
using DataAccess;

namespace Loan
{
	/// <summary>
	/// This is Business class for PaySalDmdMast details 
	/// </summary>
	public class PaySalDmdMast
	{
		/// <summary>
		/// Holds the result of the last call on this instance, so one instance should not be shared
		/// across concurrent calls.
		/// </summary>
		bool isValidated;
		#region Public Methods

		/// <summary>
		/// Inserts a new PaySalDmdMast DataSet
		/// </summary>
		/// <param name="paySalDmdMastDS"></param>
		/// <param name="errorData"></param>
		/// <returns></returns>
		public bool insert(PaySalDmdMastDS paySalDmdMastDS, Common.ErrorData errorData)
		{
			setData(paySalDmdMastDS);
			isValidated = validate(paySalDmdMastDS, errorData); 

			if(isValidated)
			{
                PaySalDmdMastDB paySalDmdMastDB = new PaySalDmdMastDB();
				isValidated = paySalDmdMastDB.post(paySalDmdMastDS,EntryEnum.Add);
			}
			return isValidated;
		}

		/// <summary>
		/// Updates PaySalDmdMast DataSet
		/// </summary>
		/// <param name="paySalDmdMastDS"></param>
		/// <param name="errorData"></param>
		/// <returns></returns>
		public bool update(PaySalDmdMastDS paySalDmdMastDS,Common.ErrorData errorData)
		{
			setData(paySalDmdMastDS);
			isValidated = validate(paySalDmdMastDS, errorData); 
			if(isValidated)
			{
                PaySalDmdMastDB paySalDmdMastDB = new PaySalDmdMastDB();
				isValidated = paySalDmdMastDB.post(paySalDmdMastDS,EntryEnum.Update);
			}
			return isValidated;
		}
		/// <summary>
		/// Deletes PaySalDmdMast DataSet
		/// </summary>
		/// <param name="paySalDmdMastDS"></param>
		/// <param name="errorData"></param>
		/// <returns></returns>
		public bool delete(PaySalDmdMastDS paySalDmdMastDS,Common.ErrorData errorData)
		{
            // validateDelete always returns true, so a delete is never blocked here.
            isValidated = validateDelete(paySalDmdMastDS);
            if (isValidated)
            {
                // The delete flag is keyed on PayOrgMastId, so deletion works per organisation
                // rather than per demand ID.
                BusinessHelper.FillDeleteFlag(paySalDmdMastDS, "PaySalDmdMast", "PayOrgMastId");
                PaySalDmdMastDB paySalDmdMastDB = new PaySalDmdMastDB();
                isValidated = paySalDmdMastDB.post(paySalDmdMastDS, EntryEnum.Delete);
            }
            return isValidated;
		}

	


		/// <summary>
		/// Posts paySalDmdMastDS
		/// </summary>
		/// <param name="paySalDmdMastDS"></param>
		/// <param name="entry"></param>
		/// <returns></returns>
		public bool postAnyWay(PaySalDmdMastDS paySalDmdMastDS,EntryEnum entry)
		{
			try
			{
				DataBase database=new DataBase();
				database.postanyway(paySalDmdMastDS,entry);
				return true;
			}
			catch
			{
				return false;
			}
		}
		#endregion Public Methods

		#region Private Methods

		/// <summary>
		/// Sets Formatted data for inserting /updating into DB
		/// </summary>
		/// <param name="paySalDmdMastDS"></param>
		private void setData(PaySalDmdMastDS paySalDmdMastDS)
		{

        }
		
		/// <summary>
		/// Validates PaySalDmdMast DataSet
		/// </summary>
		/// <param name="paySalDmdMastDS"></param>
		/// <param name="errorData"></param>
		/// <returns></returns>
		private bool validate(PaySalDmdMastDS paySalDmdMastDS,Common.ErrorData errorData)
		{
            bool isValidated = true;
            Account account = new Account();
            string acName;
            // First pass: an account may carry each element code only once. A match count above
            // one means a duplicate; for example, two live rows with the same account and element
            // code "P" give drs.Length of 2.
            foreach (DataRow dr in paySalDmdMastDS.PaySalDmdDet.Rows)
            {
                if (dr.RowState == DataRowState.Deleted)
                {
                    continue;
                }

                // Select also matches rows in the Deleted state, so a deleted duplicate can still
                // count against a live row.
                DataRow[] drs = paySalDmdMastDS.PaySalDmdDet.Select("AcmastId ='" + dr["AcmastId"] + "' AND DmdElementCode ='" + dr["DmdElementCode"] + "'");
                if (drs.Length > 1)
                {
                    acName = account.getAcNameByID(dr["AcmastId"].ToString());
                    isValidated &= BusinessHelper.logerror(string.Empty, "Duplicate ElementCode [" + dr["DmdElementCode"] + "] found for Account Head :" + acName, errorData);
                    // Only the first duplicate is reported, because the loop stops there.
                    break;
                }
            }
            string elementCode;
            int amountType;


            // Second pass: the allowed amount types and element codes depend on the account's
            // super head.
            foreach (DataRow dr in paySalDmdMastDS.PaySalDmdDet.Rows)
            {
                if (dr.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                Common.Model.Account acProperties = account.getAcProperties(dr["AcmastId"].ToString());
                // AmountType must be a non-null integer, otherwise int.Parse throws.
                amountType = int.Parse(dr["AmountType"].ToString());
                elementCode = dr["DmdElementCode"].ToString();
                switch (acProperties.acsuperid)
                {
                    case "#ACMASLOANSASSET":
                        switch (amountType)
                        {
                            case (int)AmountTypeEnum.Due:
                            case (int)AmountTypeEnum.Principal:
                            case (int)AmountTypeEnum.InitiationFee:
                            case (int)AmountTypeEnum.Interest:
                                break;
                            default:
                                // On loan heads, ExcessEmi is accepted alongside the four listed
                                // types; any other type is logged.
                                if (amountType != (int)AmountTypeEnum.ExcessEmi)
                                {
                                    isValidated &= BusinessHelper.logerror(string.Empty,
                                        "Invalid Amount Type for Loan Account Head :" + acProperties.account
                                        + " [Due only allowed]", errorData);
                                }
                                break;
                        }
                        // The Interest amount type on a loan head is valid only with element code
                        // "I".
                        if (amountType == (int)AmountTypeEnum.Interest && elementCode != "I")
                        {
                            isValidated &= BusinessHelper.logerror(string.Empty, 
                                "Invalid Amount Type for Loan Account Head :" + acProperties.account
                                +" [This amount type allowed only for Interest]", errorData);
                        }
                        break;
                    case "#ACMASDEPOSITLIABILITIES":
                        // A deposit head accepts only element code "P", and with that code the
                        // Principal amount type is rejected.
                        if (elementCode != "P")
                        {
                            isValidated &= BusinessHelper.logerror(string.Empty, 
                                "Invalid ElementCode for Account Head :" + acProperties.account
                                + ". PRINCIPLE Only allowed", errorData);
                        }
                        else if (amountType == (int)AmountTypeEnum.Principal)
                        {
                            isValidated &= BusinessHelper.logerror(string.Empty,
                                "Invalid Amount Type for Account Head :" + acProperties.account, errorData);
                        }
                        break;
                    default:
                        // Other heads accept any amount type except Interest.
                        if (amountType == (int)AmountTypeEnum.Interest)
                        {
                            isValidated &= BusinessHelper.logerror(string.Empty,
                                "Invalid Amount Type for Account Head :" + acProperties.account, errorData);
                        }
                        break;
                }
            }
            return isValidated;
		}
		/// <summary>
		/// Validates before deleting a PaySalDmdMast DataSet
		/// </summary>
		/// <param name="paySalDmdMastDS"></param>
		/// <returns></returns>
		private bool validateDelete(PaySalDmdMastDS paySalDmdMastDS)
		{
			bool isValidated=true;
			return isValidated;
		}

		/// <summary>
		/// Doubles single quotes of a value placed inside a quoted condition
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private static string escapeQuote(string value)
		{
			// Doubling quotes keeps a value inside its quoted literal in a filter string; null
			// passes through unchanged.
			return value == null ? null : value.Replace("'", "''");
		}
	
		#endregion Private Methods

        #region ArchitechtureException
        /// <summary>
		/// Fills a PaySalDmdMast by ID
		/// </summary>
		/// <param name="paySalDmdMastDS"></param>
		/// <param name="payOrgMastId"></param>
		public void fillByID(PaySalDmdMastDS paySalDmdMastDS,string payOrgMastId)
		{
            PaySalDmdMastDB paySalDmdMastDB = new PaySalDmdMastDB();
			paySalDmdMastDB.fillByID(paySalDmdMastDS,payOrgMastId);
		}
        #endregion ArchitechtureException

		#region DataAccessMethods

		/// <summary>
		/// Links each open employee sub-account of the organisation, on a head set in #CM451, to the given demand list, adding a
		/// pledge-salary row only where the account is not yet linked. Returns the result of the
		/// last post only.
		/// </summary>
		public bool bulkUpdatePayDmdRefToSubAc(string orgmastid,string dmdMastid)
		{
			//Get Valid Empmast Linked with this org
			
			string condiPayOrg = "PayOrgEmp.PayOrgMastId ='" + escapeQuote(orgmastid) + "'";

			//Add condition to chk only Pledge acccounts
			UserConfig configBR = new UserConfig();

			DataSet dsBalConfig = configBR.getUserConfigByConfigMastID("#CM451");
			string empAcTypes = BusinessHelper.getInListString( 
				dsBalConfig.Tables[0].Select("NumValue =1"),"AcmastId");

			condiPayOrg += " AND AcSub.AcParentId IN(" + empAcTypes + ")";
			
			PayOrgMast payOrgMast = new PayOrgMast();
			DataSet acSubDs = payOrgMast.getPayOrgEmpListWithSubAc(condiPayOrg);
            PaySalDmdMastDB paySalDmdMastDB = new PaySalDmdMastDB();
			string payDmdMastID;
			Loan.DS.Schema schema = new Loan.DS.Schema();
			DataSet pledgeSalDS = new DataSet();
			pledgeSalDS.Tables.Add(schema.pledgeSalary());
			DataRow newRow;
			string pledgeSalaryDt;
			bool isPosted = true;
			foreach(DataRow dr in acSubDs.Tables[0].Rows)
			{
				payDmdMastID = paySalDmdMastDB.getPledgedPaySalDmdMastID(dr["AcmastId"].ToString()); 
				// Accounts that already have a pledged demand ID are skipped, so repeated runs add
				// no duplicates.
				if(payDmdMastID ==string.Empty)
				{
					//Insert
					pledgeSalDS.Clear();

					pledgeSalaryDt = Utility.CleanDateTime(BusinessHelper.getEntryDt().ToString());

					//Add pledge salary
					newRow =pledgeSalDS.Tables[0].NewRow();
				
					// R, T and Slno are set to zero and the start date is the entry date, cleaned
					// of its time.
					newRow["PledgesalaryId"] = BusinessHelper.NewPrimaryID("Pledgesalary");
					newRow["R"]=0;
					newRow["T"]=0;
					newRow["Slno"]=0;

					newRow["LocId"] =dr["LocId"];
					newRow["Edt"] = pledgeSalaryDt;
					newRow["PHId"] =dr["PhId"];
					newRow["TNO"] =dr["TNO"];
					newRow["SecId"] =dr["SecId"];
					newRow["AcmastId"] =dr["Acmastid"];
					newRow["PaySalDmdMastID"] =dmdMastid;
					
					pledgeSalDS.Tables[0].Rows.Add(newRow);
				

					//Replace end date of this Deposit Account
				
					isPosted = paySalDmdMastDB.rePostPayDMDIDToPledgeSalary(pledgeSalDS,
						dr["AcmastId"].ToString(),pledgeSalaryDt);
				}

			}
			// isPosted is overwritten on every post, so an earlier failure can be hidden by a
			// later success; if nothing was posted, the result is true.
			return isPosted;
		}


		
		/// <summary>
		/// Returns PaySalDmdMast entity properties
		/// </summary>
		/// <param name="paySalDmdMastId"></param>
		/// <returns></returns>
		public DataSet getEntityProperty(string paySalDmdMastId)
		{
            PaySalDmdMastDB paySalDmdMastDB = new PaySalDmdMastDB();
			return paySalDmdMastDB.getByPaySalDmdMastID(paySalDmdMastId);
		}

		/// <summary>
		/// Returns PaySalDmdMast List by Condition
		/// </summary>
		/// <param name="filterCondiString"></param>
		/// <returns></returns>		
		public DataSet getPaySalDmdMastList(string filterCondiString)
		{
            PaySalDmdMastDB paySalDmdMastDB = new PaySalDmdMastDB();
			return paySalDmdMastDB.getPaySalDmdMastList(filterCondiString);
		}

		/// <summary>
		/// Returns PayOrgMastId for given PayDemandMast 
		/// </summary>
		/// <param name="paySalDmdMastID"></param>
		/// <returns></returns>
		public string getPayOrgMastID(string paySalDmdMastID)
		{
            PaySalDmdMastDB paySalDmdMastDB = new PaySalDmdMastDB();
			return paySalDmdMastDB.getPayOrgMastID(paySalDmdMastID);
		}

		/// <summary>
		/// Returns PayDmdMastID for the given Org
		/// </summary>
		/// <param name="payOrgMastId"></param>
		/// <returns></returns>
		public string getPaySalDmdMastID(string payOrgMastId)
		{
            PaySalDmdMastDB paySalDmdMastDB = new PaySalDmdMastDB();
			return paySalDmdMastDB.getPaySalDmdMastID(payOrgMastId);
		}

		/// <summary>
		/// Returns the Demand List filtered with additional details
		/// </summary>
		/// <param name="paySalDmdMastId"></param>
		/// <param name="orderString"></param>
		/// <returns></returns>
		public DataSet getPaySalDmdDetList(string paySalDmdMastId, string orderString)
		{
            PaySalDmdMastDB paySalDmdMastDB = new PaySalDmdMastDB();
			// When the order string is null or empty, results are sorted by print order.
			if(orderString == null || orderString == string.Empty)
			{
				orderString = "PaySalDmdDet.PrintOrder";
			}
			return paySalDmdMastDB.getPaySalDmdDetList(paySalDmdMastId,orderString);
		}

		/// <summary>
		/// Returns Pay Demand Master List For Printing Purpose for the Pay Entity
		/// </summary>
		/// <param name="statusDt"></param>
		/// <param name="filterCondiString"></param>
		/// <param name="orderCondiString"></param>
		/// <returns></returns>
		public DataSet getPayDemandEmpMastList(string statusDt, string filterCondiString,
			string orderCondiString, string yrStartDt)
		{
            PaySalDmdMastDB paySalDmdMastDB = new PaySalDmdMastDB();
			return paySalDmdMastDB.getPayDemandEmpMastList(statusDt,filterCondiString,orderCondiString, yrStartDt);
		}

		/// <summary>
		/// Returns Loan and its Guarantees, required for Printing Demand Loan Register
		/// </summary>
		/// <param name="filterCondiString"></param>
		/// <param name="balCondiString"></param>
		/// <param name="statusDate"></param>
		/// <param name="orderString"></param>
		/// <param name="bookBeginDT"></param>
		/// <param name="strLocID"></param>
		/// <returns></returns>
		public DataSet getPayDemandLoanMastStatusByCondi(string filterCondiString, string balCondiString, 
			string statusDate, string orderString,  string strLocId, string bookBeginDT, string yrStartDt)
		{
            PaySalDmdMastDB paySalDmdMastDB = new PaySalDmdMastDB();
			DataSet paydmdLnMastDS = paySalDmdMastDB.getPayDemandLoanMastStatusByCondi(filterCondiString,
				balCondiString, statusDate, orderString, yrStartDt);

			LnStatusConfig lnStatusConfig = new LnStatusConfig();
			// Interest and other charges are computed up to statusDate after the rows are loaded.
			lnStatusConfig.processInterest = true;
			lnStatusConfig.lnStatusUpToDate =statusDate;
			lnStatusConfig.processOtherCharges = true;

			LnStatus lnStatus = new LnStatus();
			lnStatus.fillLoanStatus(paydmdLnMastDS,lnStatusConfig,strLocId,bookBeginDT);

			return paydmdLnMastDS;
		}

		#endregion
	}
}
