/*
 * Business layer for repayment schedules, held as one master row in table RPayMast and detail rows
 * in the RpayDet/RPayDet table of a RepayMastDS. insert and update run setData, then validate, and
 * only post through RepayMastDB when validation passes. delete only fills delete flags and posts.
 * postAnyWay posts through DataBase with no setData or validate step. On Add with IsReShedule set,
 * setData reads the account's existing schedule and appends negated detail rows to reverse it,
 * plus one balancing row for EMI loans. Most remaining methods create a new RepayMastDB per call
 * and hand their arguments straight to it.
 */
using System;
using System.Data;
using Common;
using Loan.DS;
using Loan.DAL;
using DataAccess;
using SmUtils;
using BusinessRules ;


namespace Loan
{
	public partial class RepayMast 
	{
		/// <summary>
		/// Result of the latest insert or update. Each of them overwrites it before returning, so
		/// it carries nothing from one call to the next.
		/// </summary>
		private bool isValidated;

			public bool insert(RepayMastDS repayMastDS, ErrorData errorData)
			{
				// setData runs before validation so that any reversal rows it appends are
				// validated and posted together with the caller's rows. It changes the dataset
				// even when validation or posting later fails.
				setData (repayMastDS, EntryEnum.Add);

				// validate as shown returns true in every case, so the outcome rests on post.
				isValidated = validate(repayMastDS,errorData,EntryEnum.Add);
				if (isValidated == true)
				{
				RepayMastDB repayMastDB = new RepayMastDB();

					// The Add post result becomes the return value, and false here means the data
					// layer rejected the post.
					isValidated = repayMastDB.post(repayMastDS,EntryEnum.Add);
				
			
				}
				return isValidated;    
			}
			public bool update(RepayMastDS repayMastDS, ErrorData errorData)
			{
				// With Modify, setData only clears FactAcmastId and copies LnAddsancMId to the
				// details; reschedule reversal rows are added on Add only.
				setData (repayMastDS, EntryEnum.Modify);

				// Same gate as insert: post is reached only when validate returns true.
				isValidated = validate(repayMastDS,errorData,EntryEnum.Modify);
				if (isValidated == true)
				{
					RepayMastDB repayMastDB = new RepayMastDB();
					isValidated = repayMastDB.post(repayMastDS,EntryEnum.Modify);
				}
				return isValidated;
			}
			/// <summary>
			/// delete skips setData and validate.
			/// </summary>
			public bool delete(RepayMastDS repayMastDS, ErrorData errorData)
			{
				// Any exception from flag filling or posting is swallowed and reported as false,
				// and errorData receives nothing.
				try
				{
					// The table name and key column are passed as literal strings, so they must
					// match the dataset's RPayMast table and its RPayMastId column.
					BusinessHelper.FillDeleteFlag(repayMastDS, "RPayMast", "RPayMastId");

					RepayMastDB repayMastDB = new RepayMastDB();
					return repayMastDB.post(repayMastDS,EntryEnum.Delete);
				}
				catch
				{
					return false;
				}
			}
		
			/// <summary>
			/// This method used to Call Post in DataAccess class w/o Validate and w/o Setdata
			/// This Method also, not used Transaction.
			/// <c>postAnyWay</c>
			/// </summary>
			/// <param name="repayMastDS">RepayMastDS contain PayMast and RpayDet</param>
			///  <param name="entry">enum field contain EntryEnum.Add or EntryEnum.Modify or EntryEnum.Delete</param>
			/// <returns></returns>
			public bool postAnyWay(RepayMastDS repayMastDS, EntryEnum entry)
			{
				// Exceptions are caught and turned into false. True means postanyway returned
				// without throwing.
				try
				{

					// Uses the generic DataBase class rather than RepayMastDB, with the entry kind
					// passed straight through.
					DataBase db = new DataBase();
					db.postanyway(repayMastDS,entry);		

					return true;
				}
				catch
				{
					return false;
				}
			}

			/// <summary>
			/// Requires at least one row in RPayMast; row 0 is treated as the master for every
			/// detail row.
			/// </summary>
			protected virtual void setData(RepayMastDS repayMastDS, EntryEnum entry)
			{
				DataRow mastRow = repayMastDS.Tables["RPayMast"].Rows[0];

					// FactAcmastId is cleared on the master and on each live detail row, and any
					// reversal rows added below get DBNull for it as well.
					mastRow["FactAcmastId"] = System.DBNull.Value;
				foreach (DataRow dr in repayMastDS.Tables["RpayDet"].Rows)
				{
					// Deleted rows are skipped because reading or writing a deleted DataRow's
					// current values throws DeletedRowInaccessibleException.
					if( dr.RowState == DataRowState.Deleted)
						continue;
						dr["FactAcmastId"] = System.DBNull.Value;
						// Each live detail row takes the master's LnAddsancMId, which keeps
						// details tied to the same sanction as the master.
						dr["LnAddsancMId"] = mastRow["LnAddsancMId"];
				}

				if (entry == EntryEnum.Add)
				{
					// IsReShedule is read through int.Parse, so a DBNull value (empty string)
					// throws FormatException instead of counting as 0.
					if (int.Parse(mastRow["IsReShedule"].ToString()) == 1)
					{

						LoanBase loanBase = new LoanBase();
						// The repay type decides both which existing schedule rows are reversed
						// and how their amounts are computed.
						int repayType = loanBase.getRepayType(mastRow["AcmastId"].ToString());
						
						// The cleaned date string is reused in DataTable filter expressions and
						// stored as the Dt of the EMI balancing row.
						string sqlDate = Utility.CleanDate(mastRow["Dt"].ToString());

						// Loads the account's current schedule. escapeLiteral keeps a quote in
						// either id from breaking the filter string.
						DataSet ds = getRpaySheduleByCondi("AcParentId ='" + escapeLiteral(mastRow["AcParentId"]) + "'" +
							" AND AcmastId ='" + escapeLiteral(mastRow["AcmastId"]) + "'",null);

						DataRow[] drs = null;
						if (repayType == (int) LoanBase.normalRepayType)
						{
							// Normal repay type reverses every schedule row. Other types reverse
							// only rows dated after the master's Dt and leave earlier installments
							// in place.
							drs = ds.Tables[0].Select();
						}
						else
						{
							drs = ds.Tables[0].Select("Dt >'" + sqlDate + "'");
						}

						// With no matching rows nothing is appended, and only the EMI balancing
						// step below can still add a row.
						if (drs.Length > 0)
						{
							foreach (DataRow dr in drs)
							{
								DataRow newRpayDet = repayMastDS.Tables["RPayDet"].NewRow();

								// Each reversal row gets a fresh primary id and points at the
								// current master's RPayMastId.
								newRpayDet["RPayDetId"] = BusinessHelper.NewPrimaryID("RPayDet");
								newRpayDet["RPayMastId"] = mastRow["RPayMastId"];
								newRpayDet["Dt"] = dr["Dt"];
								if (repayType == (int) LoanBase.normalRepayType)
								{
									// The two steps cancel to minus RpayAmt whatever the schedule
									// row held. For example, Amount 500 and RpayAmt 300 give
									// diffAmt 200, then (500 - 200) * -1 = -300.
									decimal diffAmt = decimal.Parse(dr["Amount"].ToString()) - decimal.Parse(mastRow["RpayAmt"].ToString());
									newRpayDet["Amount"] = (decimal.Parse(dr["Amount"].ToString()) - diffAmt) * new decimal(-1);
								}
								else
								{
									// Non-normal types store the schedule row's own Amount,
									// negated.
									newRpayDet["Amount"] = decimal.Parse(dr["Amount"].ToString()) * new decimal(-1);
								}

							   
								// Interest is negated for every repay type. For example, IntAmt 45
								// becomes -45.
								newRpayDet["IntAmt"] = decimal.Parse(dr["IntAmt"].ToString()) * new decimal(-1);

								newRpayDet["AcmastId"] = dr["AcmastId"];

								newRpayDet["FactAcmastId"] = System.DBNull.Value;

								// Marks the row as produced by rescheduling, then links it to the
								// master row through FillLink before it is added.
								newRpayDet["IsReShedule"] = 1;
								BusinessHelper.FillLink(newRpayDet,mastRow, "RPayMastId",mastRow["RPayMastId"].ToString(),0);

								repayMastDS.Tables["RPayDet"].Rows.Add(newRpayDet);


								
							}

						}

						// For EMI loans, the amount credited to the account up to the master date
						// is compared with the amount scheduled up to that date. Any nonzero gap
						// becomes one extra detail row. For example, scheduled 1200 and credited
						// 1000 give a row of -200 dated sqlDate with IntAmt 0.
						if (repayType == (int) EnumRepayType.EMI)
						{
							object sumObj = ds.Tables[0].Compute("SUM(AMOUNT)", "Dt <='" + sqlDate + "'");
							// Compute returns DBNull when no row matches the date filter, which is
							// treated as 0.
							decimal sheduleAmt = (sumObj == System.DBNull.Value) ? 0 : decimal.Parse(sumObj.ToString());

							SubAccount subAccount = new SubAccount();
							decimal totCr = subAccount.getTotCr(mastRow["AcParentId"].ToString(), mastRow["AcmastId"].ToString(), sqlDate);

							decimal balAmt = totCr - sheduleAmt;

							// When credits equal the scheduled total exactly, no balancing row is
							// added.
							if (balAmt != 0)
							{
								DataRow newRpayDet = repayMastDS.Tables["RPayDet"].NewRow();

								newRpayDet["RPayDetId"] = BusinessHelper.NewPrimaryID("RPayDet");
								newRpayDet["RPayMastId"] = mastRow["RPayMastId"];
								newRpayDet["Dt"] = sqlDate;
								newRpayDet["Amount"] = balAmt;
								newRpayDet["IntAmt"] = 0;
								newRpayDet["AcmastId"] = mastRow["AcmastId"];
								newRpayDet["FactAcmastId"] = System.DBNull.Value;
								newRpayDet["IsReShedule"] = 1;
								BusinessHelper.FillLink(newRpayDet,mastRow, "RPayMastId",mastRow["RPayMastId"].ToString(),0);

								repayMastDS.Tables["RPayDet"].Rows.Add(newRpayDet);
							}
						}

					}
				}

			}


			/// <summary>
			/// Virtual so a derived class can supply checks. As shown, it reads row 0 of RPayMast
			/// (throwing if that table is empty) and returns true.
			/// </summary>
			protected virtual bool validate(RepayMastDS repayMastDS, ErrorData errorData, EntryEnum entry)
			{
				bool isValid=true;

				DataRow mastRow = repayMastDS.Tables["RPayMast"].Rows[0];
				
				return isValid;
			}
			
			/// <summary>
			/// This method used to Fill the DataSet. This DataSet contain RepayMast
			/// and RPayDet.
			/// <c>fillByID</c>
			/// </summary>
			/// <param name="repayMastDS">repayMastDS.</param>
			/// <returns></returns>
			/// 
			public void fillByID(RepayMastDS repayMastDS,string rPayMastID)
			{
				// Fills the given dataset in place by master id, so the caller's instance receives
				// the RPayMast and RPayDet rows.
				RepayMastDB repayMastDB = new RepayMastDB();
				repayMastDB.fillByID(repayMastDS,rPayMastID);
			}

		/// <summary>
		/// This method used to Fill the DataSet. This DataSet contain RepayMast
		/// and RPayDet.
		/// <c>fillBylnAddsancMID</c>
		/// </summary>
		/// <param name="repayMastDS">RPayMastDS.</param>
		/// <param name="lnAddsancMID">contain unique field to select the RPayMast row,
		/// Table RpayDet also.</param>
		/// <returns></returns>
		/// 
		public void fillBylnAddsancMID(RepayMastDS repayMastDS,string lnAddsancMID,string acmastID)
		{
			// Fills in place by sanction id and account id.
			RepayMastDB repayMastDB = new RepayMastDB();
			repayMastDB.fillBylnAddsancMID(repayMastDS,lnAddsancMID,acmastID);
		}

		public DataSet getentityproperty(string rPayMastID)
		{
			RepayMastDB repayMastDB=new RepayMastDB();
			return repayMastDB.getentityproperty(rPayMastID);
		}
			
	
		/// <summary>
		/// The filter string is passed unchanged to the data layer, so callers must build and quote
		/// it themselves.
		/// </summary>
		public DataSet getRepayMastList(string filterCondistring)
		{
			RepayMastDB repayMastDB=new RepayMastDB();
			return repayMastDB.getRepayMastList(filterCondistring);
		}
        /// <summary>
        /// Passes null for lnAddsancMId to the two-argument overload of the data layer.
        /// </summary>
        public decimal getRepayAmount(string paraAcmastID)
        {
            RepayMastDB repayMastDB = new RepayMastDB();
            return repayMastDB.getRepayAmount(paraAcmastID ,null);
        }



        public decimal getRepayAmount(string paraAcmastID,string lnAddsancMId)
        {
            RepayMastDB repayMastDB = new RepayMastDB();
            return repayMastDB.getRepayAmount(paraAcmastID,lnAddsancMId);
        }


        public DataSet getRepayDetList(string paraAcmastID, string fdate,string tdate)
        {
            RepayMastDB repayMastDB = new RepayMastDB();
            return repayMastDB.getRepayDetList(paraAcmastID, fdate,tdate);
        }
        /// <summary>
        /// Passes null for both dates, leaving it to the data layer how an open range is handled.
        /// </summary>
        public DataSet getRepayDetList(string paraAcmastID)
        {
            return getRepayDetList(paraAcmastID, null, null);
        }




        /// <summary>
        /// Both the account id and the date string go through unchanged; unlike the EMI totals
        /// below, the date is not passed through CleanDate here.
        /// </summary>
        public decimal getRepayLimitAmount(string paraAcmastID, string paraDate)
        {
            RepayMastDB repayMastDB = new RepayMastDB();
            return repayMastDB.getRepayLimitAmount(paraAcmastID, paraDate);
        }




		public DataSet getRpayShedule(LnStatusConfig lnStatusConfig)
		{
			// lnAcmastId is matched against AcParentId and lnAcSubId against AcMastId, and an
			// empty order string is passed instead of null.
			string filterConditions =  "AcParentId ='" + escapeLiteral(lnStatusConfig.lnAcmastId) + "'";
			filterConditions += " AND AcMastId ='" + escapeLiteral(lnStatusConfig.lnAcSubId) + "'";
			return getRpaySheduleByCondi(filterConditions,string.Empty);
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted literal; for example
		/// O'Neil becomes O''Neil. Null gives an empty string. DBNull is not null, so it also turns
		/// into an empty string through ToString.
		/// </summary>
		private static string escapeLiteral(object value)
		{
			return value == null ? string.Empty : value.ToString().Replace("'", "''");
		}

		public DataSet getRpaySheduleByCondi(string paraCondition,string paraOrderCondition)
		{
			RepayMastDB repayMastDB = new RepayMastDB();
			return repayMastDB.getRpaySheduleByCondi(paraCondition,paraOrderCondition);
		}

		/// <summary>
		/// The condition, date condition and order strings all go through unchanged.
		/// </summary>
		public DataSet getLnRepaySheduleQuery(string condiString,string dtCondiString,string orderString)
		{
			RepayMastDB repayMastDB = new RepayMastDB();
			return repayMastDB.getLnRepaySheduleQuery(condiString,dtCondiString,orderString);
		}

		public string getLastIntSheduleDate(string filterConditions)
		{
			RepayMastDB	repayMastDB = new RepayMastDB();
			return repayMastDB.getLastIntSheduleDate(filterConditions);
		}	

		public string getLastDueDate(string acmastID)
		{
			RepayMastDB repayMastDB = new RepayMastDB();
			return repayMastDB.getLastDueDate(acmastID);
		}

		public DataSet getLastDueDateList(string filterCondiString)
		{
			RepayMastDB repayMastDB = new RepayMastDB();
			return repayMastDB.getLastDueDateList(filterCondiString);
		}
		public DataSet getLastDueDateAmount(string acmastID)
		{
			RepayMastDB repayMastDB = new RepayMastDB();
			return repayMastDB.getLastDueDateAmount(acmastID);
		}

		public DataSet getFirstDueDateAmount(string acmastID)
		{
			RepayMastDB repayMastDB = new RepayMastDB();
			return repayMastDB.getFirstDueDateAmount(acmastID);
		}




		public void fillLoanLastDueDate(DataSet outputDs,string rpayFilterCondistring)
		{
			// An empty table only gains a LastDueDt DateTime column, and the due-date list is not
			// queried at all.
			if(outputDs.Tables[0].Rows.Count == 0)
			{
				outputDs.Tables[0].Columns.Add("LastDueDt",typeof(DateTime));
			}
			else
			{
			// Setting ACMASTID as the primary key on both tables lets Merge match rows by account
			// and overwrite them in place rather than append copies. Setting it throws if ACMASTID
			// repeats or is null in either table.
			DataColumn[] dc = new DataColumn[1];
			dc[0] = outputDs.Tables[0].Columns["ACMASTID"];
			outputDs.Tables[0].PrimaryKey = dc;


			DataSet repayMastDs = getLastDueDateList(rpayFilterCondistring);
			DataColumn[] dc1 = new DataColumn[1];
			dc1[0] = repayMastDs.Tables[0].Columns["ACMASTID"];
			repayMastDs.Tables[0].PrimaryKey = dc1;
			// preserveChanges false lets incoming values replace current ones, and
			// MissingSchemaAction.Add brings in columns that outputDs lacks.
			outputDs.Merge(repayMastDs,false,System.Data.MissingSchemaAction.Add);

			// After the merge, any row whose Account is null or empty is removed through
			// TableHelper.deleteRows.
			DataRow[] delDr = outputDs.Tables[0].Select("Account IS NULL OR Account =''");
			TableHelper.deleteRows(delDr);
			}

		}	

		public DataSet getRepayMastListByCondi(string filterCondiString)
		{
			RepayMastDB repayMastDB=new RepayMastDB();
			return repayMastDB.getRepayMastListByCondi(filterCondiString);
		}	

		public DataSet getLastRepaySheduleMast(string acmastID,string date)
		{
			RepayMastDB repayMastDB = new RepayMastDB();
			return repayMastDB.getLastRepaySheduleMast(acmastID,date);
		}

		public string getLastRepaySheduleMastId(string acmastID,string date)
		{
			RepayMastDB repayMastDB = new RepayMastDB();
			return repayMastDB.getLastRepaySheduleMastId(acmastID,date);
		}
		

		public decimal getTotEMIAmount(string acmastID,string fromDt,string toDt)
		{
			// Both bounds are cleaned and then placed into an inclusive Dt filter, so installments
			// on either end date are counted.
			fromDt  = Utility.CleanDate(fromDt);
			toDt  = Utility.CleanDate(toDt);
			RepayMastDB repayMastDB = new RepayMastDB();
			return repayMastDB.getTotEMIAmount(acmastID,"Dt >='" + fromDt + "' AND Dt <='" + toDt + "'");
		}

		/// <summary>
		/// The principal and interest due in the inclusive Dt range.
		/// </summary>
		public decimal getTotInstlAmount(string acmastID,string fromDt,string toDt)
		{
			// The range and cleaning work exactly as in getTotEMIAmount.
			fromDt  = Utility.CleanDate(fromDt);
			toDt  = Utility.CleanDate(toDt);
			RepayMastDB repayMastDB = new RepayMastDB();
			return repayMastDB.getTotInstlAmount(acmastID,"Dt >='" + fromDt + "' AND Dt <='" + toDt + "'");
		}


		public string getLastRepaySheduleDate(string acmastID)
		{
			RepayMastDB repayMastDB = new RepayMastDB();
			return repayMastDB.getLastRepaySheduleDate(acmastID);
		}

		public decimal getInstallmentOrEMIAmount(string rpayMastID)
		{
			RepayMastDB repayMastDB = new RepayMastDB();
			return repayMastDB.getInstallmentOrEMIAmount(rpayMastID);
		}

		public int getTotInstallments(string rpayMastID)
		{
			RepayMastDB repayMastDB = new RepayMastDB();
			return repayMastDB.getTotInstallments(rpayMastID);
		}

		public bool isEMIRepayType(string acmastID)
		{
			RepayMastDB repayMastDB = new RepayMastDB();
			return repayMastDB.isEMIRepayType(acmastID);
		}

		/// <summary>
		/// Sums INTAMT over the rows returned for the first topNo installments. A null dataset, an
		/// empty table or a DBNull sum all give 0.
		/// </summary>
		public decimal getTopTotIntAmount(string acmastID,int topNo)
		{
			decimal returnVal = 0;
			RepayMastDB repayMastDB = new RepayMastDB();
			DataSet ds = repayMastDB.getTopIntAmtList(acmastID,topNo);
			if(ds != null && ds.Tables[0].Rows.Count != 0)
			{
				object sumObj = ds.Tables[0].Compute("SUM(INTAMT)",null);
				returnVal = (sumObj == System.DBNull.Value) ? 0 : decimal.Parse(sumObj.ToString());
			}

			return returnVal;
		}

		/// <summary>
		/// Returns whatever object the data layer produces, so callers must handle its type and any
		/// DBNull themselves.
		/// </summary>
		public object getNextRepaySheduleDate(string acmastId,string date)
		{
			RepayMastDB repayMastDB = new RepayMastDB();
			return repayMastDB.getNextRepaySheduleDate(acmastId,date);
		}

		public string getEMIIntFromDt(string acmastID)
		{
			RepayMastDB repayMastDB = new RepayMastDB();
			return repayMastDB.getEMIIntFromDt(acmastID);
		}

		public string getLastRenewalDate(string acmastid,string date)
		{
			RepayMastDB repayMastDB = new RepayMastDB();
			return repayMastDB.getLastRenewalDate(acmastid,date);
		
		}

		public DataSet getTotAmountAndIntAmount(string acmastid,string fdate,string tdate)
		{
			RepayMastDB repayMastDB = new RepayMastDB();
			return repayMastDB.getTotAmountAndIntAmount(acmastid,fdate,tdate);
		}

	}
}
