/*
 * Business layer for PayOrgMast records held in a PayOrgMastDS, which has a main PayOrgMast table
 * and a localized PayOrgMastK table, each read through its first row. Insert and update first run
 * setData, which stamps numbering data and copies party names and localized lookups into both
 * rows. They then run validate, and post through PayOrgMastDB only when validation passes. Delete
 * and postAnyWay skip both steps. The remaining methods each create a fresh PayOrgMastDB and pass
 * their arguments straight through.
 */
using System;
using System.Data;
using Loan.DS;
using BusinessRules;
using Common;
using Loan.DAL;
using DataAccess;

namespace Loan
{
	/// <summary>
	/// This is Business class for PayOrgMast details 
	/// </summary>
	public class PayOrgMast
	{
		/// <summary>
		/// Overwritten by every insert and update call. validate declares a local of the same name,
		/// so it never touches this field.
		/// </summary>
		bool isValidated;

		#region Public Methods

		/// <summary>
		/// Inserts PayOrgMast DataSet
		/// </summary>
		/// <param name="payOrgMastDS"></param>
		/// <param name="errorData"></param>
		/// <returns></returns>
		public bool insert(PayOrgMastDS payOrgMastDS, ErrorData errorData)
		{
			// setData must run before validate because it fills the name columns from the linked
			// party, and validate then checks them for blank.
			setData(payOrgMastDS, EntryEnum.Add);

			isValidated = validate(payOrgMastDS, errorData, EntryEnum.Add);

			if (isValidated)
			{
                PayOrgMastDB payOrgMastDB = new PayOrgMastDB();
				// Reached only when validate returned true, and the post result replaces the
				// validation result as the return value.
				isValidated = payOrgMastDB.post(payOrgMastDS, EntryEnum.Add);
			}
			return isValidated;
		}

		/// <summary>
		/// Updates PayOrgMast DataSet
		/// </summary>
		/// <param name="payOrgMastDS"></param>
		/// <param name="errorData"></param>
		/// <returns></returns>
		public bool update(PayOrgMastDS payOrgMastDS, ErrorData errorData)
		{
			setData(payOrgMastDS, EntryEnum.Update);

			isValidated = validate(payOrgMastDS, errorData, EntryEnum.Update);

			if (isValidated)
			{
                PayOrgMastDB officerMastDB = new PayOrgMastDB();
				// Same flow as insert, but the rows are posted with EntryEnum.Update.
				isValidated = officerMastDB.post(payOrgMastDS, EntryEnum.Update);
			}
			return isValidated;
		}

		/// <summary>
		/// Deletes PayOrgMast DataSet
		/// </summary>
		/// <param name="payOrgMastDS"></param>
		/// <param name="errorData"></param>
		/// <returns></returns>
		public bool delete(PayOrgMastDS payOrgMastDS, ErrorData errorData)
		{
			try
			{
				// Neither setData nor validate runs on delete. The rows are only flagged through
				// BusinessHelper.FillDeleteFlag, using table PayOrgMast and key PayOrgMastId,
				// before posting.
				BusinessHelper.FillDeleteFlag(payOrgMastDS, "PayOrgMast", "PayOrgMastId");
                PayOrgMastDB payOrgMastDB = new PayOrgMastDB();
				return payOrgMastDB.post(payOrgMastDS, EntryEnum.Delete);
			}
			catch
			{
				// Any exception from flagging or posting is caught and reported only as false,
				// with nothing added to errorData.
				return false;
			}
		}

		/// <summary>
		/// Posts payOrgMastDS
		/// </summary>
		/// <param name="payOrgMastDS"></param>
		/// <param name="entry"></param>
		/// <returns></returns>
		public bool postAnyWay(PayOrgMastDS payOrgMastDS, EntryEnum entry)
		{
			try
			{
				DataBase database = new DataBase();
				// Posts the DataSet as given through DataBase.postanyway, with no setData or
				// validate step. Any exception yields false.
				database.postanyway(payOrgMastDS, entry);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Sets the formatted data
		/// </summary>
		/// <param name="payOrgMastDS"></param>
		/// <param name="entry"></param>
		protected virtual void setData(PayOrgMastDS payOrgMastDS, Common.EntryEnum entry)
		{
			// Both tables must hold at least one row. With an empty table the Rows[0] indexer
			// throws IndexOutOfRangeException, which insert and update do not catch.
			DataRow drPayOrgMast = payOrgMastDS.PayOrgMast.Rows[0];
			DataRow drPayOrgMastK = payOrgMastDS.PayOrgMastK.Rows[0];

			string noMastId = "#PAYORGMAST";
			// Dt is parsed with DateTime.Parse under the current culture. A DBNull Dt turns into
			// an empty string and throws FormatException.
			DateTime noMastDt = System.DateTime.Parse(drPayOrgMast["Dt"].ToString());

			Nomast nomast = new Nomast();
			// The numbering configuration is looked up for the #PAYORGMAST key as of the record's
			// own date, and its noEntryType is copied onto the row.
			Common.Model.Number num = nomast.getNoConfig(noMastId, noMastDt);

            drPayOrgMast["noEntryType"] = num.noEntryType;
            drPayOrgMast["NoMastId"] = "#PAYORGMAST";
			// Only when a party is linked are salute and name copied from the first row of the
			// party's shared fields, overwriting whatever the row held.
			if (drPayOrgMast["PartyMastId"] != null && drPayOrgMast["PartyMastId"] != System.DBNull.Value)
			{
				Party Party = new Party();
				DataSet ds = Party.getPartySharedFieldList(drPayOrgMast["PartyMastId"].ToString());
				DataRow dr = ds.Tables[0].Rows[0];
				drPayOrgMast["salute"] = dr["salute"];

				drPayOrgMast["name"] = dr["name"];

				//Fill localized Name for printing
				drPayOrgMastK["SaluteK"] = dr["SaluteK"] == System.DBNull.Value ? 
					string.Empty : dr["SaluteK"];
				// NameK, like SaluteK above, falls back to string.Empty when the party has none,
				// so neither localized field receives DBNull here.
				drPayOrgMastK["NameK"] = dr["NameK"] == System.DBNull.Value ? 
					string.Empty : dr["NameK"];

			}
			// These two lines run whether or not a party is linked, so PartyMastId in the K row
			// mirrors the main row, DBNull included.
			drPayOrgMastK["lang"] = Settings.generalSetting.lang;
            drPayOrgMastK["PartyMastId"] = drPayOrgMast["PartyMastId"];

                        BusinessRules.PLCodeMast pl=new PLCodeMast();
            // A missing officer salute gives an empty localized salute. Otherwise the localized
            // name is looked up in the #SALUTE code list.
            if(drPayOrgMast["PofSalute"]==System.DBNull.Value)
            {
                drPayOrgMastK["PofSaluteK"]=string.Empty;
            }
            else
            {
                drPayOrgMastK["PofSaluteK"] = pl.getNameK(drPayOrgMast["PofSalute"].ToString(), "#SALUTE");
            }
            
			// The localized post name is likewise empty without an officer pin. Otherwise it is
			// taken from PostK of the first row the pin lookup returns.
			if (drPayOrgMast["PofPinMastId"] == null || drPayOrgMast["PofPinMastId"] == System.DBNull.Value)
			{
				drPayOrgMastK["PofPostK"] = string.Empty;
			}
			else
			{
				BusinessRules.PinMast pinMast = new PinMast();
				DataSet ds = pinMast.getByPinMastID(drPayOrgMast["PofPinMastId"].ToString());
				drPayOrgMastK["PofPostK"] = ds.Tables[0].Rows[0]["PostK"];
			}
		}


		/// <summary>
		/// Validates PayOrgMast DataSet
		/// </summary>
		/// <param name="payOrgMastDS"></param>
		/// <param name="errorData"></param>
		/// <param name="entry"></param>
		/// <returns></returns>
		protected virtual bool validate(PayOrgMastDS payOrgMastDS, ErrorData errorData, EntryEnum entry)
		{
			// Each check combines its logerror result with &=, so no check stops the later ones
			// and every failing check logs its own message.
			bool isValidated = true;
			DataRow drPayOrgMast = payOrgMastDS.PayOrgMast.Rows[0];

			// DBNull.ToString() returns an empty string, so a DBNull SecId is also reported as
			// missing.
			if (drPayOrgMast["SecId"] == null || drPayOrgMast["SecId"].ToString() == string.Empty)
			{
				isValidated &= BusinessHelper.logerror(string.Empty,
					"Select Section ", errorData);
			}
			// This reads the column setData filled as name. ADO.NET column lookup falls back to a
			// case-insensitive match, so both spellings reach one column.
			if (drPayOrgMast["Name"].ToString() == string.Empty)
			{
				isValidated &= BusinessHelper.logerror(string.Empty,
					"Name is Blank,Select/Enter proper customer number", errorData);
			}

			string pinMastId = drPayOrgMast["PinMastId"] == System.DBNull.Value ? string.Empty : drPayOrgMast["PinMastID"].ToString();
			string villageID = drPayOrgMast["VillageId"] == System.DBNull.Value ? string.Empty:drPayOrgMast["VillageId"].ToString();
			// District consistency is checked only when both the pin and the village are set, and
			// then only when both lookups return a non-empty district.
			if(!string.IsNullOrEmpty(pinMastId) && !string.IsNullOrEmpty(villageID))
			{
				PinMast pinmast=new PinMast();
				String pinMastDistrictID = pinmast.getDistrictIDByPinMastID(pinMastId).Trim();
				PlaceMast palceMast=new PlaceMast();
				String villageDistrictID=palceMast.getDistictIDByPlaceMastID(villageID).Trim();
				if(!string.IsNullOrEmpty(pinMastDistrictID) && !string.IsNullOrEmpty(villageDistrictID))
				{
					// Equals is ordinal and case-sensitive after Trim. Districts D01 and D01 pass,
					// while D01 and D02 log the error.
					if(!pinMastDistrictID.Equals(villageDistrictID))
					{
						
						isValidated &= BusinessHelper.logerror(string.Empty,
							"Oraganisation Village/City-District And Post-District Should be Same,Verify the Post-District And Village-District", errorData);
					}
				}
			}
			 // The same check is repeated for the officer's address, reusing the two local
			 // variables with the Pof columns.
			 pinMastId = drPayOrgMast["PofPinMastId"] == System.DBNull.Value ? string.Empty:drPayOrgMast["PofPinMastId"].ToString();
			 villageID = drPayOrgMast["PofVillageId"] == System.DBNull.Value ? string.Empty : drPayOrgMast["PofVillageId"].ToString();
			if(!string.IsNullOrEmpty(pinMastId) && !string.IsNullOrEmpty(villageID))
			{
				PinMast pinmast=new PinMast();
				String pinMastDistrictID = pinmast.getDistrictIDByPinMastID(pinMastId).Trim();
				PlaceMast palceMast=new PlaceMast();
				String villageDistrictID=palceMast.getDistictIDByPlaceMastID(villageID).Trim();
				if(!string.IsNullOrEmpty(pinMastDistrictID) && !string.IsNullOrEmpty(villageDistrictID))
				{

					if(!pinMastDistrictID.Equals(villageDistrictID))
					{
						isValidated &= BusinessHelper.logerror(string.Empty,
							"Pay Disp.Officer Address Village/City-District And Post-District Should be Same,Verify the Post-District And Village-District", errorData);
					}
				}
			}


            BusinessHelper businessHelper = new BusinessHelper();
            // The date check runs last and does not depend on earlier results, so one record can
            // collect several errors in a single pass.
            if (!businessHelper.validateFutureDateMasterEntry(drPayOrgMast["Dt"].ToString()))
            {
                isValidated &= BusinessHelper.logerror(string.Empty, "Date is future date , is not allowed", errorData);
            }
            return isValidated;
		}

		/// <summary>
		/// Fills a PayOrgMast by ID
		/// </summary>
		/// <param name="payOrgMastDS"></param>
		/// <param name="payOrgMastID"></param>
		public void fillByID(PayOrgMastDS payOrgMastDS, string payOrgMastID)
		{
            PayOrgMastDB payOrgMastDB = new PayOrgMastDB();
			// Fills the caller's DataSet in place rather than returning a new one.
			payOrgMastDB.fillByID(payOrgMastDS, payOrgMastID);
		}

		/// <summary>
		/// Returns PayOrgMast List by Condition
		/// </summary>
		/// <param name="paraCondiString"></param>
		/// <returns></returns>
		public DataSet getPayOrgMastListByCondi(string paraCondiString)
		{
            PayOrgMastDB payOrgMastDB = new PayOrgMastDB();
			return payOrgMastDB.getPayOrgMastListByCondi(paraCondiString);
		}

		/// <summary>
		/// Returns PayOrgMast entity properties
		/// </summary>
		/// <param name="paraPayOrgMastID"></param>
		/// <returns></returns>
		public DataSet getentityproperty(string paraPayOrgMastID)
		{
            PayOrgMastDB payOrgMastDB = new PayOrgMastDB();
			return payOrgMastDB.getentityproperty(paraPayOrgMastID);
		}
		/// <summary>
		/// Returns Last PayOrgMastID that satisfies the parameter
		/// </summary>
		/// <param name="paraCondiString"></param>
		/// <returns></returns>
		public string getLastPayOrgMastID(string paraCondiString)
		{
            PayOrgMastDB payOrgMastDB = new PayOrgMastDB();
			return payOrgMastDB.getLastPayOrgMastID(paraCondiString);
		}

		/// <summary>
		/// Returns wether the PayOrg is inactive
		/// </summary>
		/// <param name="paraPayOrgMastID"></param>
		/// <returns></returns>
		public int isInActive(string paraPayOrgMastID)
		{
            PayOrgMastDB payOrgMastDB = new PayOrgMastDB();
			return payOrgMastDB.getIsInActive(paraPayOrgMastID);
		}

		public DataSet getPayOrgALL(string condistring)
		{
			// Passes a null order string through to PayOrgMastDB.
			return getPayOrgALL(condistring,null);
		}
		/// <summary>
		/// Returns all the Pay Organisations filtered
		/// </summary>
		/// <param name="condistring"></param>
		/// <param name="orderstring"></param>
		/// <returns></returns>
		public DataSet getPayOrgALL(string condistring,string orderstring)
		{
            PayOrgMastDB payOrgMastDB = new PayOrgMastDB();
			return payOrgMastDB.getPayOrgALL(condistring,orderstring);
		}

		public DataSet getPayOrgDispOfALL(string condistring)
		{
			return getPayOrgDispOfALL(condistring,null);
		}
		/// <summary>
		/// Returns all the Payorgs and Diposing officers filtered 
		/// </summary>
		/// <param name="condistring"></param>
		/// <param name="orderstring"></param>
		/// <returns></returns>
		public DataSet getPayOrgDispOfALL(string condistring,string orderstring)
		{
            PayOrgMastDB payOrgMastDB = new PayOrgMastDB();
			return payOrgMastDB.getPayOrgDispOfALL(condistring,orderstring);
		}

		public DataSet getPayOrgAndDispOfALL(string condstring)
		{
			return getPayOrgAndDispOfALL(condstring,null);
		}
		/// <summary>
		/// Returns all the Payorgs and Diposing officers filtered 
		/// </summary>
		/// <param name="condistring"></param>
		/// <param name="orderstring"></param>
		/// <returns></returns>
		public DataSet getPayOrgAndDispOfALL(string condstring,string orderstring)
		{
            PayOrgMastDB payOrgMastDB = new PayOrgMastDB();
			return payOrgMastDB.getPayOrgAndDispOfALL(condstring,orderstring);
		}
        /// <summary>
        /// As with the other lookups, a new PayOrgMastDB is created per call, and no PayOrgMastDB
        /// is kept between calls.
        /// </summary>
        public string getPayOrgMastIDByPartyMastID(string partyMastID)
        {

            PayOrgMastDB payOrgMastDB = new PayOrgMastDB();
            return payOrgMastDB.getPayOrgMastIDByPartyMastID(partyMastID);
        }

		/// <summary>
		/// Gets the Pay Org Employee and Pledge Accounts of him for printing list
		/// </summary>
		/// <param name="ds"></param>
		/// <param name="filterString"></param>
		public void fillPayOrgEmpList(DataSet ds, string filterString)
		{
            PayOrgMastDB payOrgMastDB = new PayOrgMastDB();
			payOrgMastDB.fillPayOrgEmpList(ds, filterString);
		}

		public DataSet getPayOrgEmpListWithSubAc(string filterString)
		{
            PayOrgMastDB payOrgMastDB = new PayOrgMastDB();
			return payOrgMastDB.getPayOrgEmpListWithSubAc(filterString);
		}

        /// <summary>
        /// bulk update printordername 
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
		public bool updatePrintOrdName(DataSet ds)
		{
            PayOrgMastDB payOrgMastDB = new PayOrgMastDB();
			// Posts the print order rows directly, with no setData or validate step.
			return payOrgMastDB.postPrintOrdName(ds);
		}

        #endregion Public Methods
    }
}
