/*
 * Stores and reads pay salary demand masters, and reports on the accounts pledged to them. post
 * checks Name against masters with R = 0, then prepares, tracks, writes and passes on the
 * PaySalDmdMast table within one ReadCommitted transaction. rePostPayDMDIDToPledgeSalary replaces
 * an account's pledge rows in one transaction: current R = 0 rows are read, marked and rewritten,
 * then the caller's new rows are added. The list and report methods build text queries from
 * caller-supplied filter and order fragments, plus a balance expression from the SubAcClBal
 * function. Each runs on its own connection, disposed before returning.
 */
using System;
using System.Data;


using Loan.DS;
namespace Loan.DAL
{
	internal class PaySalDmdMastDB	
	{
		public bool post(PaySalDmdMastDS paySalDmdMastDS ,Common.EntryEnum entry)
		{
			DataAccess.DataBase dataBase = new DataAccess.DataBase();
			IDbTransaction tran = null;
			try
			{
				using(IDbConnection conn = dataBase.GetConnection() )
				{
					tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);
					// Validation runs before prepareDsForUpdation here. A duplicate throws with
					// the dataset not yet prepared and no write made.
					if(!validatePaySalDmdMastName(paySalDmdMastDS.Tables["PaySalDmdMast"].Rows[0],entry,tran, dataBase))
						throw new Exception("DUPLICATE NAME");

					dataBase.prepareDsForUpdation(paySalDmdMastDS,"PaySalDmdMast",entry);
					dataBase.TrackUpdate(paySalDmdMastDS,entry,tran,"PaySalDmdMast","PaySalDmdMastId");
					dataBase.UpdateDataset(paySalDmdMastDS,entry,tran,"PaySalDmdMast","PaySalDmdMastId");
					dataBase.UpdateDataForHO(paySalDmdMastDS,entry,tran,"PaySalDmdMast","PaySalDmdMastId");
					// Reached only after all four calls return. Any exception skips it, and
					// finally disposes the uncommitted transaction.
					tran.Commit();
					return true;
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (tran != null) tran.Dispose();
			}
		}

		/// <summary>
		/// Loads the typed dataset for one PaySalDmdMastId through FillDatasetByID.
		/// </summary>
		public void fillByID(PaySalDmdMastDS paySalDmdMastDS,string paySalDmdMastId)
		{
			DataAccess.DataBase dataBase = new DataAccess.DataBase();
			using(IDbConnection conn = dataBase.GetConnection() )
			{
				dataBase.FillDatasetByID(paySalDmdMastDS ,conn, "PaySalDmdMastId",paySalDmdMastId);
			}
		}

		private static string sqlValue(string value)
		{
			return value == null ? value : value.Replace("'", "''");
		}

		/// <summary>
		/// An empty Name passes. On Add, any R = 0 match fails. On other entries, a match fails
		/// only when its id string differs from the row's PaySalDmdMastId.
		/// </summary>
		private bool validatePaySalDmdMastName(DataRow myPaySalDmdMastRow,Common.EntryEnum entry,IDbTransaction tran, DataAccess.DataBase dataBase)
		{
			bool status = true;
			if(myPaySalDmdMastRow["Name"].ToString() != string.Empty)
			{
				// The raw name is passed; CleanString is applied inside getPaySalDmdMastIdByName.
				string paySalDmdMastId = this.getPaySalDmdMastIdByName(myPaySalDmdMastRow["Name"].ToString());				
				if(paySalDmdMastId != null && paySalDmdMastId != string.Empty)
				{
					if(entry == Common.EntryEnum.Add)
					{
						status = false;
					}
					else if(paySalDmdMastId != myPaySalDmdMastRow["PaySalDmdMastId"].ToString())
					{
						status = false;
					}
				}
			}
			return status;
		}

		private string getPaySalDmdMastIdByName(string name)
		{
			string sqlCmd = "SELECT PaySalDmdMastId FROM PaySalDmdMast " 
				+ Common.Settings.dbNoLockString 
				+ " WHERE R = 0 AND Name = '" + Common.Utility.CleanString(name)  + "'";
			DataAccess.DataBase dataBase = new DataAccess.DataBase();			
			IDbConnection conn = dataBase.GetConnection();
			object o;
			try {
				o = dataBase.ExecuteScalar(conn,CommandType.Text,sqlCmd);
			}
			finally
			{
				if(conn != null)conn.Dispose();
			}
			// The first match's id, or an empty string for no row or DBNull.
			return o == null ? string.Empty : o.ToString();
		}


		public DataSet getByPaySalDmdMastID(string paySalDmdMastId)
		{
			// Every column of one master among R = 0 rows, with quotes in the id doubled.
			string sqlCmd = "SELECT PaySalDmdMast.* FROM PaySalDmdMast "  + Common.Settings.dbNoLockString 
				+ " WHERE R=0"
				+" AND PaySalDmdMastId ='" + sqlValue(paySalDmdMastId) + "'";
			DataAccess.DataBase dataBase = new DataAccess.DataBase();
			IDbConnection conn = dataBase.GetConnection();
			DataSet partyDS;
			try {
				partyDS = dataBase.ExecuteDataset(conn,CommandType.Text,sqlCmd);
			}
			finally
			{
				if(conn != null)conn.Dispose();
			}						
			return partyDS;
		}

        public DataSet getPaySalDmdMastList(string filterCondiString)
        {
            // filterCondiString follows AND as raw SQL. Rows are sorted by TNO descending.
            string sqlCmd = "SELECT PaySalDmdMastID, LocID, MID, UN, UC, AP, Name, PayOrgMastId  FROM PaySalDmdMast "
                + Common.Settings.dbNoLockString
                + " WHERE R = 0 AND "
                + filterCondiString + " ORDER BY TNO DESC";
            DataAccess.DataBase dataBase = new DataAccess.DataBase();
            IDbConnection conn = dataBase.GetConnection();
            DataSet partyDS;
            try
            {
                partyDS = dataBase.ExecuteDataset(conn, CommandType.Text, sqlCmd);
            }
            finally
            {
                if (conn != null) conn.Dispose();
            }
            return partyDS;
        }

        public string getPayOrgMastID(string paySalDmdMastID)
		{
			// Looks up a master's PayOrgMastId, requiring both R = 0 and T = 0. Returns an empty
			// string when nothing matches.
			string sqlCmd = "SELECT PayOrgMastId FROM PaySalDmdMast " 
				+ Common.Settings.dbNoLockString 
				+ " WHERE R = 0 AND T = 0 AND PaySalDmdMastId = '" + sqlValue(paySalDmdMastID)  + "'";
			DataAccess.DataBase dataBase = new DataAccess.DataBase();			
			IDbConnection conn = dataBase.GetConnection();
			object o;
			try {
				o = dataBase.ExecuteScalar(conn,CommandType.Text,sqlCmd);
			}
			finally
			{
				if(conn != null)conn.Dispose();
			}
			return o == null ? string.Empty : o.ToString();
		}

        public string getPaySalDmdMastID(string payOrgMastId)
		{
			// The inverse lookup. If several masters share the org id, only the first row the
			// database returns is used.
			string sqlCmd = "SELECT PaySalDmdMastId FROM PaySalDmdMast " 
				+ Common.Settings.dbNoLockString 
				+ " WHERE R = 0 AND T = 0 AND payOrgMastId = '" + sqlValue(payOrgMastId)  + "'";
			DataAccess.DataBase dataBase = new DataAccess.DataBase();			
			IDbConnection conn = dataBase.GetConnection();
			object o;
			try {
				o = dataBase.ExecuteScalar(conn,CommandType.Text,sqlCmd);
			}
			finally
			{
				if(conn != null)conn.Dispose();
			}
			return o == null ? string.Empty : o.ToString();
		}

        public DataSet getPaySalDmdDetList(string paySalDmdMastId, string orderString)
        {
            // The inner joins keep only detail rows whose column id matches an AllMast row with R
            // = 0 and whose AcmastId has an Account row. DmdColName carries that AllMast name.
            // orderString follows ORDER BY raw, so it must not be empty.
            string sqlCmd = "SELECT PaySalDmdMast.PayOrgMastId , PaySalDmdDet.*, AllMast.Name AS DmdColName, " 
                + " Account.AcSuperId, Account.AcActId " 
                + " FROM PaySalDmdMast " + Common.Settings.dbNoLockString
                + " INNER JOIN PaySalDmdDet " + Common.Settings.dbNoLockString
                + " ON PaySalDmdMast.PaySalDmdMastId = PaySalDmdDet.PaySalDmdMastId " 
                + " INNER JOIN AllMast " + Common.Settings.dbNoLockString 
                + " ON PaySalDmdDet.PaySalDmdColId = AllMast.AllMastId AND AllMast.R = 0"
			    + " INNER JOIN Account " + Common.Settings.dbNoLockString 
                + " ON PaySalDmdDet.AcmastId = Account.AcmastId " 

            + " WHERE PaySalDmdMast.R = 0 AND PaySalDmdMast.T = 0 AND PaySalDmdDet.R= 0 AND PaySalDmdDet.T = 0"
    				+ " AND PaySalDmdDet.paySalDmdMastId = '" + sqlValue(paySalDmdMastId) + "'" 
				+ " ORDER BY " + orderString;
            DataAccess.DataBase dataBase = new DataAccess.DataBase();
            IDbConnection conn = dataBase.GetConnection();
            DataSet payDemandDS;
            try
            {
                payDemandDS = dataBase.ExecuteDataset(conn, CommandType.Text, sqlCmd);
            }
            finally
            {
                if (conn != null) conn.Dispose();
            }
            return payDemandDS;
        }

		public DataSet getPayDemandEmpMastList(string statusDt,string filterCondiString ,string orderCondiString, string yrStartDt)
		{			
			// BAL calls the SubAcClBal function named with the dbFuncPfix prefix, passing statusDt
			// and yrStartDt as quoted literals and '#ALL' twice; ISNULL turns a null balance into
			// 0. The inner joins drop accounts lacking an R = 0 pledge, an R = 0 employee, a
			// department, a sub-department or a designation. The left join keeps accounts with no
			// DepoSitView row, leaving those columns null. Only accounts with IsClosed = 0 appear.
			string sqlCmd="SELECT AcSubAll.*, " 
            + " ISNULL(" + Common.Settings.dbFuncPfix + "SubAcClBal(AcSubAll.AcmastId,AcSubAll.AcParentId,'" + sqlValue(statusDt) + "'" 
				+ ",'" + sqlValue(yrStartDt) + "','#ALL','#ALL'),0) AS BAL, " 
				+ " DepoSitView.InstAmt, DepoSitView.DpAmt, DepoSitView.InstPrd, DepoSitView.InstPrdtype,DepoSitView.IsCqFacilty,"
				+ " PledgeSalary.PaySalDmdMastID, PledgeSalary.Remark AS PledgeSalaryRemark,"
				+ " PayOrgEmp.PayOrgEmpID, PayOrgEmp.EmpNo, PayOrgEmp.PayDeptId, PayOrgEmp.PaySubDeptId, PayOrgEmp.PrintOrdName,"
				+ " PayOrgEmp.PrintOrder, PayDepartMent.Name As PayDepartMentName, PayDepartMent.PayDeptOrder,"
				+ " PaySubDepartMent.Name As PaySubDepartMentName, PaySubDepartMent.PaySubDeptOrder, Designation.Name AS EmpDesignationName, "
				+ " PayOrgEmp.DesignationId AS EmpDesignationId "
				+ " FROM AcSubAll " +  Common.Settings.dbNoLockString  
				+ " INNER JOIN  PledgeSalary " + Common.Settings.dbNoLockString + " ON AcSubAll.AcMastId = PledgeSalary.AcmastId AND PledgeSalary.R = 0" 
				+ " INNER JOIN  PayOrgEmp " + Common.Settings.dbNoLockString + " ON AcSubAll.PartyMastId = PayOrgEmp.PartyMastId AND PayOrgEmp.R =0" 
   				+ " INNER JOIN  PayDepartMent " + Common.Settings.dbNoLockString + " ON PayOrgEmp.PayDeptId = PayDepartMent.PayDepartMentiD"
				+ " INNER JOIN  PaySubDepartMent " + Common.Settings.dbNoLockString + " ON PayOrgEmp.PaySubDeptId = PaySubDepartMent.PaySubDepartMentID"
				+ " INNER JOIN  Designation " + Common.Settings.dbNoLockString + " ON PayOrgEmp.DesignationId = Designation.DesignationId"
				+ " LEFT OUTER JOIN  DepoSitView " + Common.Settings.dbNoLockString + " ON AcSubAll.AcmastId = DepoSitView.AcmastId " 
				+ " WHERE AcSubAll.IsClosed = 0 AND " + filterCondiString + " ORDER BY " + orderCondiString;
			               				
			DataAccess.DataBase dataBase = new DataAccess.DataBase();
			IDbConnection conn = dataBase.GetConnection();
			DataSet cashCollSlipDS;
			try {
				cashCollSlipDS = dataBase.ExecuteDataset(conn,CommandType.Text,sqlCmd);
			}
			finally
			{
				if(conn != null)conn.Dispose();
			}						
			return cashCollSlipDS; 

		}

        /// <summary>
        /// The first R = 0 pledge's master id for the account, or an empty string when none exists.
        /// </summary>
        public string getPledgedPaySalDmdMastID(string acmastId)
        {
            string sqlCmd = "SELECT PaySalDmdMastID FROM Pledgesalary "
                    + Common.Settings.dbNoLockString
                    + " WHERE AcmastID ='" + sqlValue(acmastId) + "' AND R=0";
            DataAccess.DataBase dataBase = new DataAccess.DataBase();
            IDbConnection conn = dataBase.GetConnection();
            object o;
            try
            {
                o = dataBase.ExecuteScalar(conn, CommandType.Text, sqlCmd);
            }
            finally
            {
                if (conn != null) conn.Dispose();
            }
            return o == null ? string.Empty : o.ToString();
        }


        /// <summary>
        /// Within one transaction, marks an account's current pledge rows and then adds the
        /// caller's new pledge rows. Returns true once committed. Any failure propagates, and the
        /// transaction is disposed uncommitted.
        /// </summary>
        public bool rePostPayDMDIDToPledgeSalary(DataSet pledgeSalaryDS, string acmastId, string edt)
        {
            
            DataAccess.DataBase dataBase = new DataAccess.DataBase();
            IDbTransaction tran = null;
            try
            {
                using (IDbConnection conn = dataBase.GetConnection())
                {
                    tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                    // This read runs through getPledgeSalaryByAcMastId on a separate connection,
                    // not inside tran.
                    DataSet ds = getPledgeSalaryByAcMastId(acmastId);
                    // Renames the table to "PledgeSalary" so the loop and UpdateDataForHO can find
                    // it by that name. Tables[0] requires the query to return a table.
                    ds.Tables[0].TableName = "PledgeSalary";
                    foreach (DataRow row in ds.Tables["PledgeSalary"].Rows)
                    {
                        // Every current R = 0 row gets r = 5 and the caller's edt. With no rows,
                        // the loop does nothing and the calls below receive an empty table.
                        row["r"] = 5;
                        row["Edt"] = edt;
                    }
                    // The marked rows are written as modifications before the new rows are added,
                    // both under the same transaction.
                    dataBase.updateDataSetDirect(ds, Common.EntryEnum.Modify, tran);
                    dataBase.UpdateDataForHO(ds, Common.EntryEnum.Modify, tran, "PledgeSalary", "PledgeSalaryID");

                    // now save
                    dataBase.prepareDsForUpdation(pledgeSalaryDS, "PledgeSalary", Common.EntryEnum.Add);
                    // Unlike the other update calls, this one passes no table or key name.
                    dataBase.UpdateDataset(pledgeSalaryDS, Common.EntryEnum.Add, tran);

                    tran.Commit();
                }
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (tran != null) tran.Dispose();
            }
        }

        private DataSet getPledgeSalaryByAcMastId(string strAcMastID)
        {
            string sqlCmd = "SELECT PledgeSalary.*  FROM PledgeSalary "
            + Common.Settings.dbNoLockString
            + " WHERE AcmastID ='" + sqlValue(strAcMastID) + "' AND R=0";
            DataAccess.DataBase dataBase = new DataAccess.DataBase();
            IDbConnection conn = dataBase.GetConnection();
            DataSet payDemandDS;
            try
            {
                payDemandDS = dataBase.ExecuteDataset(conn, CommandType.Text, sqlCmd);
            }
            finally
            {
                if (conn != null) conn.Dispose();
            }
            return payDemandDS;
        }

            public DataSet getPayDemandLoanMastStatusByCondi(string filterCondiString, string balCondiString,
               string statusDate, string orderString, string yrStartDt)
            {
                // A null, empty or "1=1" orderString is replaced by a fixed column list starting
                // with PaySalDmdMast.NAME. Callers passing the no-filter placeholder "1=1"
                // therefore get this default sort.
                if (orderString == null || orderString == string.Empty || orderString == "1=1")
                {
                    orderString = "PaySalDmdMast.NAME,LoanViewAll.AcParentid,LoanViewAll.BrPfix,LoanViewAll.PrintOrder,LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
                }
                // BAL has its sign flipped by * -1. The AcSubK left join takes rows in the trimmed
                // general language whose PartyLang is null or the same, and loans without such a
                // row keep null *K columns. The inner joins keep only loans with an R = 0 pledge
                // to an R = 0 master. filterCondiString follows WHERE raw.
                string sqlCmd = "SELECT LoanViewAll.*,LoanViewAll.Eccno as refNo," 
                    + " ISNULL("  + Common.Settings.dbFuncPfix
                    + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'"
                    + sqlValue(statusDate) + "','" + sqlValue(yrStartDt) + "','#ALL','#ALL'),0) * -1 AS BAL, "
                    + " AcSubK.SaluteK, AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK " 
                    + ", PledgeSalary.PaySalDmdMastID,PledgeSalary.Remark AS PledgeSalaryRemark"
                    + ", PaySalDmdMast.NAME AS PaySalDmdMastNAME "
                    + " FROM LoanViewAll " 
                    + Common.Settings.dbNoLockString
                    + " LEFT OUTER JOIN AcSubK " + Common.Settings.dbNoLockString 
                    + " ON LoanViewAll.AcMastId = AcSubK.AcMastId "
                    + " AND AcSubK.Lang ='" + Common.Settings.generalSetting.lang.Trim() + "'"
                    + " AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Common.Settings.generalSetting.lang.Trim() + "')"
                    + " INNER JOIN PledgeSalary ON LoanViewAll.ACMASTID = PledgeSalary.AcmastId"
                    + " AND PledgeSalary.R = 0 "
                    + " INNER JOIN PaySalDmdMast ON PledgeSalary.PaySalDmdMastID = PaySalDmdMast.PaySalDmdMastId"
                    + " AND PaySalDmdMast.R = 0"
                    + " WHERE " + filterCondiString;

                // begin: balance condition
                if (balCondiString != "#ALL")
                {
                    // Each "LEDGBALANCE.BAL" is replaced by the same signed balance used for BAL,
                    // e.g. "LEDGBALANCE.BAL > 0" becomes "ISNULL(...SubAcClBal(...),0) * -1 > 0".
                    // balCondiString must not be null, since null differs from "#ALL" and Replace
                    // would then throw.
                    balCondiString = balCondiString.Replace("LEDGBALANCE.BAL", "ISNULL(" 
                        + Common.Settings.dbFuncPfix 
                        + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'"
                        + sqlValue(statusDate) + "','" + sqlValue(yrStartDt) + "','#ALL','#ALL'),0) * -1");
                    // Appended with AND after filterCondiString and before ORDER BY, so it narrows
                    // the caller's filter.
                    sqlCmd = sqlCmd + " AND " + balCondiString;
                }
                // end: balance condition

                sqlCmd = sqlCmd + " ORDER BY " + orderString;
                DataAccess.DataBase dataBase = new DataAccess.DataBase();
                IDbConnection conn = dataBase.GetConnection();
                DataSet loanViewDS;
                try
                {
                    loanViewDS = dataBase.ExecuteDataset(conn, CommandType.Text, sqlCmd);
                }
                finally
                {
                    if (conn != null) conn.Dispose();
                }
                return loanViewDS;
            }

	}
}
