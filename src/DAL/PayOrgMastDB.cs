/*
 * Reads and saves pay-organisation records. `post` saves the first PayOrgMast row of a dataset
 * inside one read-committed transaction. For a new entry it first assigns a number and an id, then
 * rejects a PayOrgNo already held by another record, and runs the shared DataBase link, tracking,
 * update and head-office steps before committing. The remaining methods build SQL text over
 * PayOrgMast, the PayOrgAll and PayOrgDispOfAll views, PayOrgEmp and AcSub. Every public method
 * creates its own DataBase and connection, and the class keeps no fields, so calls share no state.
 */
using System;
using System.Data;
using System.Data.OleDb;
using Common;
using Common.Model;
using Loan.DS;
using DataAccess;
namespace Loan.DAL {
	public class PayOrgMastDB {
			/// <summary>
			/// Only Rows[0] of the PayOrgMast table is posted. The method returns true after a
			/// commit; otherwise it throws.
			/// </summary>
			public bool post(PayOrgMastDS payOrgMastDS, EntryEnum entry){
				DataBase database=new DataBase();
				IDbTransaction tran = null;
				try {
					DataRow myPayOrgMastRow = payOrgMastDS.Tables["PayOrgMast"].Rows[0];
					using(IDbConnection conn = database.GetConnection())	{
						// All reads and writes below run on this transaction. If any step throws,
						// Commit is never reached and nothing is kept.
						tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);
						// Numbering happens before validation, so a freshly generated or manually
						// built PayOrgNo is the value checked for duplicates.
						if (entry==EntryEnum.New) {
							NomastDB nomastDB = new NomastDB();
							Number pNumber = this.replanceNewNo(payOrgMastDS,tran, database);
							// The row's PayOrgMastId is derived from the number just assigned,
							// which is why a new id is only available after replanceNewNo.
							myPayOrgMastRow["PayOrgMastId"] = nomastDB.getIdForOrgMast(pNumber);
						}
						// The lookup runs on the same transaction, so it sees the number reserved
						// in step 20.
						if (!validatePayOrgNumber(myPayOrgMastRow, entry, tran, database)) {  // payorg no already exists even if in another unit
							throw new Exception("DUPLICATE REF.NUMBER");
						}
						// The entry date comes from the database object rather than the client
						// clock.
						Utility.FillLink(payOrgMastDS,"PayOrgMast", "PayOrgMastId", database.GetEntrydt());
						database.prepareDsForUpdation(payOrgMastDS,"PayOrgMast",entry);
						// These four calls run in a fixed order on the same transaction and
						// table/key names, after the row has been prepared for the given entry
						// type.
						database.TrackUpdate(payOrgMastDS, entry, tran,"PayOrgMast", "PayOrgMastId");
						database.UpdateDataset(payOrgMastDS, entry, tran,"PayOrgMast", "PayOrgMastId");
						database.UpdateDataForHO(payOrgMastDS, entry, tran,"PayOrgMast", "PayOrgMastId");
						tran.Commit();
					}
					return true;
				}
				catch (Exception ex) {
					throw ex ;
				}
				finally	{
					// Runs whether or not the commit happened. tran stays null if the row access
					// or connection failed before BeginTransaction.
					if (tran != null) tran.Dispose();
				}
			}
		/// <summary>
		/// Loads the record whose PayOrgMastId matches into the caller's dataset.
		/// </summary>
		public void fillByID(PayOrgMastDS payOrgMastDS, string payOrgMastId) {
			DataBase dataBase = new DataBase();
			using (IDbConnection conn = dataBase.GetConnection()) {
				dataBase.FillDatasetByID(payOrgMastDS,conn,"PayOrgMastId", payOrgMastId);
			}
		}
		/// <summary>
		/// Fills PayOrgNo and its parts on the first row and returns the Number used to derive the
		/// new id. The branch prefixes of both LOCID and SECID are looked up first, because both
		/// numbering paths need them.
		/// </summary>
		private Number replanceNewNo(PayOrgMastDS payOrgMastDS,IDbTransaction tran, DataBase database){
			DataRow myPayOrgMastRow = payOrgMastDS.Tables["PayOrgMast"].Rows[0];
			LocDB locDB = new LocDB();
			string brPfixOfLoc = locDB.getBrPfix(myPayOrgMastRow["LOCID"].ToString());
			string brPfixOfSec = locDB.getBrPfix(myPayOrgMastRow["SECID"].ToString());

			Number newNo;
      NomastDB nomastDB =new NomastDB();
			// NoEntryType "0" takes the next number from the NoMast series and writes back all
			// five parts. Any other value keeps the user's Pfix, Vcno and Sfix and only sets Pzero
			// and PayOrgNo.
			if((myPayOrgMastRow["NoEntryType"].ToString())=="0"){
				AllmastDB allmastDB = new AllmastDB();
				string noMastID =myPayOrgMastRow["NoMastId"].ToString();
				string locID =myPayOrgMastRow["LOCID"].ToString();
				string secID =myPayOrgMastRow["SECID"].ToString();
        DateTime dt= DateTime.Parse(myPayOrgMastRow["Dt"].ToString());

				newNo =nomastDB.newPayOrgNo(noMastID, locID,secID, brPfixOfLoc,brPfixOfSec,  tran, database);
				myPayOrgMastRow["PayOrgNo"] = newNo.no ;
				myPayOrgMastRow["Pfix"] = newNo.pPfix;
				myPayOrgMastRow["Pzero"] = newNo.pZero;
				myPayOrgMastRow["Vcno"] = newNo.vcNo;
				myPayOrgMastRow["Sfix"] = newNo.sPfix;
			}else{
    	  // Vcno must hold an integer string here, or Convert.ToInt32 throws and the whole post
    	  // fails.
    	  newNo =nomastDB.newPayOrgNoByMannual(brPfixOfLoc,brPfixOfSec,myPayOrgMastRow["Pfix"].ToString().Trim(),Convert.ToInt32(myPayOrgMastRow["Vcno"].ToString()),myPayOrgMastRow["Sfix"].ToString().Trim(), tran, database);
				myPayOrgMastRow["Pzero"] = newNo.pZero;
				myPayOrgMastRow["PayOrgNo"] = newNo.no ;
			}
			return newNo;
		}
		/// <summary>
		/// An empty PayOrgNo is always accepted. A new entry fails if any record already has the
		/// number. A modification fails only if the holder is a different record. For example,
		/// editing record A while keeping its own number finds A's id and passes, but taking B's
		/// number finds B's id and fails.
		/// </summary>
		private bool validatePayOrgNumber(DataRow myPayOrgMastRow, EntryEnum entry, IDbTransaction tran, DataBase dataBase) {
			string number;
			string existedPayOrgId;				
			bool result = true;	// true is valid, false is not valid
			if(myPayOrgMastRow["PayOrgNo"].ToString()!=string.Empty){
				number = myPayOrgMastRow["PayOrgNo"].ToString();				
				existedPayOrgId = getPayOrgMastIDByPayOrgNo(number,tran, dataBase);
				if (existedPayOrgId != null && existedPayOrgId!=string.Empty) { // if exists
					if (entry == EntryEnum.New) {
						result = false;
					}
					else if (existedPayOrgId != myPayOrgMastRow["PayOrgMastId"].ToString()) {// PayOrgMastId is not the same, so PayOrgno is duplicate
							result = false;
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Saves every table of the dataset as a modification, using the variant of preparation
		/// without an entry date. Any failure is rethrown as a DALException carrying the dataset.
		/// </summary>
		public bool postPrintOrdName(DataSet ds) {
			try {
				DataBase dataBase = new DataBase();
				dataBase.prepareDsForUpdationWithoutEDT(ds);
				using (IDbConnection conn = dataBase.GetConnection())		{
					IDbTransaction tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);
					dataBase.UpdateDataset(ds, EntryEnum.Modify, tran);
					tran.Commit();
					return true;
				}
			}
			catch(Exception ex) {
				throw new DALException("Updataion failure", ex, ds);
			}
		}

			#region queries
			/// <summary>
			/// Doubles each single quote so the value stays inside one quoted SQL literal, so
			/// O'Neil becomes O''Neil. Null is returned unchanged.
			/// </summary>
			private static string escapeSql(string value) {
				return value == null ? null : value.Replace("'", "''");
			}
			/// <summary>
			/// Returns the PayOrgMastID of the first row with this number, read inside the caller's
			/// transaction.
			/// </summary>
			private string getPayOrgMastIDByPayOrgNo(string paraPayOrgNo, IDbTransaction tran, DataBase dataBase) {
				string rtnString;
				string strQry;

					strQry = "SELECT PayOrgMastID FROM PayOrgMast "
						+ Settings.dbNoLockString + " WHERE  PayOrgNo ='"
						+ escapeSql(paraPayOrgNo) + "'";
				rtnString = (string)dataBase.ExecuteScalar(tran, CommandType.Text, strQry);
				return rtnString;
			}

			/// <summary>
			/// Only links where the master has R = 0 and T = 0 and the employee row has R = 0
			/// count. If the party has several such links, the first row returned is used, and an
			/// empty string means none was found.
			/// </summary>
			public string getPayOrgMastIDByPartyMastID(string partyMastID ) {
				string strQry ="SELECT PayOrgMast.PayOrgMastID FROM PayOrgMast INNER JOIN "
					+" PayOrgEmp ON PayOrgMast.PayOrgMastID = PayOrgEmp.PayOrgMastID "
					+" WHERE PayOrgMast.R = 0 AND PayOrgMast.T = 0 AND PayOrgEmp.R = 0 "
					+" AND PayOrgEmp.PartymastId ='" +escapeSql(partyMastID) +"'";
				object val;
				DataBase dataBase = new DataBase();
				using (IDbConnection conn = dataBase.GetConnection()) {
					val= dataBase.ExecuteScalar(conn, CommandType.Text, strQry);
				}
				return val==null?string.Empty:val.ToString();
			}
			/// <summary>
			/// paraCondiString is placed after WHERE as given and must be a complete SQL condition.
			/// Rows come newest first by TNO.
			/// </summary>
			public DataSet getPayOrgMastListByCondi(string paraCondiString)	{
				string strQry;
				DataSet myDataSet;
			
					
					strQry = "SELECT PayOrgMastID, PayOrgNo, VcNo, Name, Add1, Add2, Add3, Post, PinCode " 
						+ " FROM PayOrgAll " + Settings.dbNoLockString
						+ " WHERE " + paraCondiString
						+ " ORDER BY TNO DESC";
				DataBase dataBase = new DataBase();
				using (IDbConnection conn = dataBase.GetConnection()) {
					myDataSet = dataBase.ExecuteDataset(conn, CommandType.Text, strQry);
				}
				return myDataSet;
			}
			/// <summary>
			/// Same columns as the list query plus mid, for the single record with this id.
			/// </summary>
			public DataSet getentityproperty(string paraPayOrgMastID) {
				string strQry;
				DataSet myDataSet;
				
				strQry = "SELECT PayOrgMastID, PayOrgNo, VcNo, Name, Add1, Add2, Add3, Post, PinCode,mid " 
					+ " FROM PayOrgAll " + Settings.dbNoLockString + " WHERE PayOrgMastID ='"+escapeSql(paraPayOrgMastID)+"'";
				DataBase dataBase = new DataBase();
				using (IDbConnection conn = dataBase.GetConnection()) {
					myDataSet =dataBase.ExecuteDataset(conn, CommandType.Text, strQry);
				}
				return myDataSet;
			}
			// Added Company condition 
			public string getLastPayOrgMastID(string paraCondiString) {
				// Works in two steps. It finds the highest Tno among non-removed rows matching the
				// condition in the active PhId, then reads the id of the row with that Tno under
				// the same filters. An empty string means no row matched.
				CompanyDB companyDB=new CompanyDB();
				string strQry;
				object myObject,valObj;
				string rtnString;
					
					strQry = "SELECT MAX(Tno) AS Tno From PayOrgMast " + Settings.dbNoLockString 
						+ " WHERE R = 0 AND " + paraCondiString + " AND PhId ='" 
						+ Settings.companyInfo.ActivePHID	+ "'";

				valObj=null;
				rtnString = string.Empty;
				DataBase dataBase = new DataBase();
				using (IDbConnection conn = dataBase.GetConnection()) {	
					myObject = dataBase.ExecuteScalar(conn, CommandType.Text, strQry);
					if (myObject == null || myObject == System.DBNull.Value)	{
						valObj = null;
					}
					else {
						strQry = "Select PayOrgMastId From PayOrgMast " 
							+ Settings.dbNoLockString + " Where Tno = '" + myObject
							+ "' AND R = 0 AND " + paraCondiString
							+ " AND PhId ='" + Settings.companyInfo.ActivePHID + "'";
						valObj = dataBase.ExecuteScalar(conn, CommandType.Text, strQry);
					}
				}
				if(valObj == null || valObj == System.DBNull.Value){
					rtnString = string.Empty;
				}
				else {
					rtnString = valObj.ToString();
				}	
				return rtnString;
			}
			/// <summary>
			/// Returns PayOrgMast.T as an integer, or 0 when no record has this id.
			/// </summary>
			public int getIsInActive(string paraPayOrgMastID) {
				string strQry;
				object myObject;
				DataBase dataBase = new DataBase();
					
					strQry = "SELECT T FROM PayOrgMast " + Settings.dbNoLockString
						+ " WHERE PayOrgMastID = '" + escapeSql(paraPayOrgMastID) + "'";
				using (IDbConnection conn = dataBase.GetConnection()) {
					myObject = dataBase.ExecuteScalar(conn, CommandType.Text, strQry);
				}
				return myObject == null ? 0 : int.Parse(myObject.ToString());
			}
			public DataSet getPayOrgALL(string condistring, string orderstring){
				string qrystr;

			// Without a caller order, rows sort by the number parts Pfix, Vcno, Sfix.
			if (string.IsNullOrEmpty(orderstring))
			{
				orderstring = "Pfix,Vcno,Sfix";
			}
				qrystr = "SELECT PayOrgAll.* "
					+ "FROM PayOrgAll " + Settings.dbNoLockString + " WHERE "
					+ condistring + " ORDER BY " + orderstring ;
					DataSet myDataSet;
				DataBase database = new DataBase();
				using (System.Data.IDbConnection conn = database.GetConnection()) {
					myDataSet = database.ExecuteDataset(conn, CommandType.Text, qrystr);
				}
				return myDataSet;
			}
			public DataSet getPayOrgDispOfALL(string condistring, string orderstring){
				string qrystr;

				// Same default ordering as getPayOrgALL, applied to the display-of view.
				if (string.IsNullOrEmpty(orderstring))
				{
					orderstring = "Pfix,Vcno,Sfix";
				}

				qrystr = "SELECT PayOrgDispOfAll.* "  + "FROM PayOrgDispOfAll " 
					+ Settings.dbNoLockString + " WHERE " + condistring + " ORDER BY "+orderstring;
				DataSet myDataSet;
				DataBase database = new DataBase();
				using (System.Data.IDbConnection conn = database.GetConnection()) {
					myDataSet = database.ExecuteDataset(conn, CommandType.Text, qrystr);
				}
				return myDataSet;
			}
			/// <summary>
			/// Joins each PayOrgAll row to its PayOrgDispOfAll row. The second view's place, area
			/// and name columns are aliased with a Pof prefix so they do not collide with
			/// PayOrgAll.* columns of the same name.
			/// </summary>
			public DataSet getPayOrgAndDispOfALL(string condstring, string orderstring){
				string qrystr;
				if (string.IsNullOrEmpty(orderstring)) {
					// The default order is qualified because both views carry Pfix, Vcno and Sfix,
					// and unqualified names would be ambiguous in the join.
					orderstring = "PayOrgAll.Pfix,PayOrgAll.Vcno,PayOrgAll.Sfix";
				}
				qrystr = "SELECT PayOrgAll.*,PayOrgDispOfAll.POfName, PayOrgDispOfAll.PofAdd1, "
					+ " PayOrgDispOfAll.PofAdd2, PayOrgDispOfAll.PofAdd3, PayOrgDispOfAll.PofPost, "
					+ " PayOrgDispOfAll.PofPinCode, PayOrgDispOfAll.PofPinMastId, PayOrgDispOfAll.PofAreaId, "
					+ "PayOrgDispOfAll.PofVillageId, PayOrgDispOfAll.PofPhoneCode, PayOrgDispOfAll.PofPhoneNo, "
					+ "PayOrgDispOfAll.PofSalute, "
					+"PayOrgDispOfAll.PlaceName AS PofPlaceName, PayOrgDispOfAll.Talukname AS PofTalukname, "
					+"PayOrgDispOfAll.DistrictName AS PofDistrictName, PayOrgDispOfAll.StateName AS PofStateName,"
					+"PayOrgDispOfAll.CountryName AS PofCountryName, PayOrgDispOfAll.PlaceNameK AS PofPlaceNameK, "
					+"PayOrgDispOfAll.TaluknameK AS PofTaluknameK, PayOrgDispOfAll.DistrictNameK AS PofDistrictNameK, "
					+"PayOrgDispOfAll.StateNameK AS PofStateNameK, PayOrgDispOfAll.CountryNameK AS PofCountryNameK,"
					+"PayOrgDispOfAll.AreaName AS PofAreaName, PayOrgDispOfAll.AreaNameK AS PofAreaNameK, "
					+ "PayOrgDispOfAll.DesignationName, PayOrgDispOfAll.DesignationNameK "

					+ " FROM PayOrgAll " + Settings.dbNoLockString
					+ " INNER JOIN PayOrgDispOfAll " + Settings.dbNoLockString
					+ " ON PayOrgAll.PayOrgMastID = PayOrgDispOfAll.PayOrgMastID " 
					+ " WHERE "
					+ condstring
					+ " ORDER BY " + orderstring ;
					DataSet myDataSet;
				DataBase database = new DataBase();
				using (System.Data.IDbConnection conn = database.GetConnection()) {
					myDataSet = database.ExecuteDataset(conn, CommandType.Text, qrystr);
				}
				return myDataSet;
			}

			/// <summary>
			/// First reads the pay organisation of an active salary demand. It then looks for an
			/// active PayOrgEmp row linking the party to that organisation. True means the second
			/// query returned a non-null value.
			/// </summary>
			public bool isValidPaySalDMDIDforParty(string paySalDmdMastID , string partyMastID ){
				string strQry;
				object myObject,partyObject;

				strQry = "SELECT PayOrgMastId FROM PaySalDmdMast " + Settings.dbNoLockString 
					+ " WHERE R = 0 AND T =0 AND PaySalDmdMastID = '" + escapeSql(paySalDmdMastID) + "'";
				DataBase dataBase = new DataBase();
				using (IDbConnection conn = dataBase.GetConnection()) {
					myObject = dataBase.ExecuteScalar(conn, CommandType.Text, strQry);
					strQry = "SELECT PayOrgEmpID FROM PayOrgEmp " 
						+ Settings.dbNoLockString + " WHERE R = 0 AND T = 0 AND PartyMastId ='" 
						+ escapeSql(partyMastID) + "' AND PayOrgMastID = '" + myObject + "'";
					partyObject = dataBase.ExecuteScalar(conn, CommandType.Text, strQry);
				}
				if (partyObject == null || partyObject == System.DBNull.Value)	{
					return false;
				}
				else {
					return true;
				}
			}	
			/// <summary>
			/// Fills the caller's PayOrgEmp table with active employee links, adding MemberNo, Name
			/// and PartyNo from PartyList. Rows are ordered by PrintOrdName, the field that
			/// postPrintOrdName saves.
			/// </summary>
			public void fillPayOrgEmpList(DataSet ds, string filterString){
				string qrystr;
				qrystr = "SELECT PayOrgEmp.*,PartyList.MemberNo, PartyList.Name, PartyList.PartyNo "
					+ " FROM PayOrgEmp " + Settings.dbNoLockString + " INNER JOIN "
					+ " PartyList " + Settings.dbNoLockString + " ON PayOrgEmp.PartyMastId "
					+ " = PartyList.PartyMastId "
					+ " WHERE PayOrgEmp.R = 0 AND PayOrgEmp.T =0 AND " + filterString
					+ " ORDER BY PayOrgEmp.PrintOrdName";
				DataBase dataBase = new DataBase();
				using (IDbConnection conn = dataBase.GetConnection()) {
					dataBase.FillDataset(conn, CommandType.Text, qrystr, ds, new string[] { "PayOrgEmp" });
				}
			}
			/// <summary>
			/// Lists sub-accounts of parties linked to pay organisations. Accounts flagged
			/// IgnorePayD, closed accounts and removed employee links are left out. filterString is
			/// appended with AND as given.
			/// </summary>
			public DataSet getPayOrgEmpListWithSubAc(string filterString){
				string strQry;
				DataSet myDataSet;
				strQry = "SELECT "
					+ " PayOrgEmp.PayOrgMastID, AcSub.AcMastId, AcSub.AcParentId, AcSub.Account, AcSub.TNO,AcSub.LocId,AcSub.PhId,AcSub.SecId "
					+ " FROM AcSub " + Settings.dbNoLockString + " INNER JOIN PayOrgEmp "
					+ Settings.dbNoLockString + " ON AcSub.PartymastId = PayOrgEmp.PartyMastId " 
					+ " WHERE AcSub.IgnorePayD =0  AND PayOrgEmp.R = 0 AND AcSub.IsClosed =0 AND "
					+ filterString;
					DataBase database = new DataBase();
				using (System.Data.IDbConnection conn = database.GetConnection()) {
					myDataSet = database.ExecuteDataset(conn, CommandType.Text, strQry);
				}
				return myDataSet;
			}
			#endregion		

	}//end of class
}//end of namespace
