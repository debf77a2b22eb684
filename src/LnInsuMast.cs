/*
 * Manages rows of the LnInsuMast table carried in an LnInsuMastDS. insert and update work on the
 * first row only: they fill derived columns, check its maturity date against the parent entry, and
 * post through LnInsuMastDB only when that check passes. delete marks the row for deletion and
 * posts it, and postAnyWay writes through DataBase with no checks. The remaining methods pass ids
 * and filter strings straight to LnInsuMastDB.
 */
using System;
using System.Data;
using Common;
using BusinessRules;
using Loan.DS;
using Loan.DAL;
using DataAccess;

namespace Loan
{
	public class LnInsuMast
	{
		/// <summary>
		/// Shared by insert and update and overwritten on each call, so it only holds the outcome
		/// of the latest call.
		/// </summary>
		bool isValidated;

		#region insert
		public bool insert( LnInsuMastDS lnInsuMastDS , ErrorData errorData)
		{
			// setData runs before validation, so the row keeps its new SecID and cleared
			// FactAcmastId even when validation fails and nothing is posted.
			setData(lnInsuMastDS, EntryEnum.Insert);
			
			isValidated = validate(lnInsuMastDS, errorData, EntryEnum.Insert);
			if (isValidated)
			{
				LnInsuMastDB lnInsuMastDB = new LnInsuMastDB();
				isValidated = lnInsuMastDB.post(lnInsuMastDS,EntryEnum.Insert);
			}
			return isValidated;
		
		}
		#endregion

		#region update
		public bool update( LnInsuMastDS lnInsuMastDS, ErrorData errorData)
		{
			setData(lnInsuMastDS, EntryEnum.Update);
			
			isValidated = validate(lnInsuMastDS, errorData, EntryEnum.Update);
			if (isValidated)
			{
				LnInsuMastDB lnInsuMastDB = new LnInsuMastDB();
				isValidated = lnInsuMastDB.post(lnInsuMastDS,EntryEnum.Update);
			}
			return isValidated;            
		}
		#endregion

		#region delete
		public bool delete( LnInsuMastDS lnInsuMastDS, ErrorData errorData)
		{
			try
			{
				// Reference checks belong to validateDelete, which this method does not call. Any
				// exception here or in post is swallowed and reported as false.
				BusinessHelper.FillDeleteFlag(lnInsuMastDS,"LnInsuMast","LnInsuMastId");
				LnInsuMastDB lnInsuMastDB = new LnInsuMastDB();
				return lnInsuMastDB.post(lnInsuMastDS,EntryEnum.Delete);
			}
			catch
			{
				return false;
			}
		}
		#endregion

		#region postAnyWay
		public bool postAnyWay(LnInsuMastDS lnInsuMastDS, EntryEnum entry)
		{
			try
			{
				DataBase dataBase = new DataBase();
				// Skips setData and validate entirely. Any failure is turned into false, with no
				// message added.
				dataBase.postanyway(lnInsuMastDS, entry);
				return true;
			}
			catch
			{
				return false;
			}
		}
		#endregion

		#region setData
		private void setData(LnInsuMastDS lnInsuMastDS, EntryEnum entry)
		{
			// Rows[0] throws when the table is empty, so callers must supply at least one row.
			System.Data.DataRow dr = lnInsuMastDS.Tables["LnInsuMast"].Rows[0];

			SubAccount oSubAccount = new SubAccount();
			// SecID is always recomputed from AcmastId, so any value the caller put in it is
			// replaced.
			dr["SecID"] = oSubAccount.getSecID(dr["AcmastId"].ToString());

			dr["FactAcmastId"] = System.DBNull.Value;
		}
		#endregion

		#region validate
		private bool validate( LnInsuMastDS lnInsuMastDS, ErrorData errorData, EntryEnum entry)
		{
			bool flag = true;
			DataRow dr = lnInsuMastDS.Tables["LnInsuMast"].Rows[0];

			// Loads the entry whose id is this row's ParentId. If it returns no rows, the date
			// check is skipped and validation passes.
			DataSet dsInsuNew = getByLnInsuMastID(dr["ParentId"].ToString());

			// The comparison uses <=, so a due date on the same day as the parent's due date is
			// rejected. Only a strictly later date passes.
			if (dsInsuNew.Tables[0].Rows.Count > 0 && DateTime.Parse(dr["MatDt"].ToString()) <= DateTime.Parse(dsInsuNew.Tables[0].Rows[0]["MatDt"].ToString()))
			{
				flag &= BusinessHelper.logerror(string.Empty,"Due date is Lesser than Previous Entry Due date [" 
					+ Utility.setDMYdtFormat(dsInsuNew.Tables[0].Rows[0]["MatDt"].ToString())
					+ "] is not Valid,Verify",errorData);
				
			}

			return flag;
							
		}
		#endregion

		#region ValiDelete
		public bool validateDelete( LnInsuMastDS lnInsuMastDS )
		{
			bool flag = true;

			LnInsuMastDB lnInsuMastDB = new LnInsuMastDB();
			// Returns false when getTotRefRec reports one or more rows that refer to this id.
			if (lnInsuMastDB.getTotRefRec(lnInsuMastDS.Tables["LnInsuMast"].Rows[0]["LnInsuMastId"].ToString())>0 )
			{
				flag = false;
			}

			return flag;
		}
		#endregion

		#region fillByID
		public void fillByID(LnInsuMastDS lnInsuMastDS, string lnInsuMastId)
		{
			LnInsuMastDB lnInsuMastDB = new LnInsuMastDB();
			lnInsuMastDB.fillByID(lnInsuMastDS, lnInsuMastId);
		}
		#endregion

		#region getEntityProperty
		public DataSet getEntityproperty(string lnInsuMastId)
		{
			LnInsuMastDB lnInsuMastDB = new LnInsuMastDB();
			return lnInsuMastDB.getentityproperty(lnInsuMastId);
		}
		#endregion

		#region getLnInsuMastRenewalList
		public DataSet getLnInsuMastRenewalList(string filterConditions)
		{
			LnInsuMastDB lnInsuMastDB = new LnInsuMastDB();
			return lnInsuMastDB.getLnInsuMastRenewalList(filterConditions);
		}
		#endregion

		#region getParentRefByCondi
		public DataSet getParentRefByCondi(string filterCondiString)
		{
			LnInsuMastDB lnInsuMastDB = new LnInsuMastDB();
			return lnInsuMastDB.getParentRefByCondi(filterCondiString);
		}
		#endregion

		#region getByLnInsuMastID
		public DataSet getByLnInsuMastID(string lnInsuMastID)
		{
			LnInsuMastDB lnInsuMastDB = new LnInsuMastDB();
			return lnInsuMastDB.getByLnInsuMastID(lnInsuMastID);
		}
		#endregion

		#region getLnInsuMastStatus
		public DataSet getLnInsuMastStatus(string filterCondiString, string dtCondiString, string orderString)
		{
			LnInsuMastDB lnInsuMastDB = new LnInsuMastDB();
			return lnInsuMastDB.getLnInsuMastStatus(filterCondiString,dtCondiString,orderString);
		}
		#endregion
	}
}
