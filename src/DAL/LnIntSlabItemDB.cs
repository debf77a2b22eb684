/*
 * Lists the ID and name of IntSlabItem entries of Type 2, with R and T both 0, that belong to one
 * IntSlabParentID.
 */
using System;
using System.Data;
using System.Data.SqlClient; 
using Loan.DS; 
using DataAccess;
using Loan.SDL;
using Common; 

namespace Loan.DAL
{
	public class LnIntSlabItemDB
	{
		#region Public Function
		public DataSet getIntSlabItemListByParentID(string paraIntSlabParentID)
		{
			string sqlCmd =
				"SELECT IntSlabItemID, IntSlabItemName "+
				"FROM IntSlabItem "+
				Settings.dbNoLockString+
				" WHERE R = 0 AND T = 0 " +
				" AND Type = 2 AND IntSlabParentID = '" + (paraIntSlabParentID ?? string.Empty).Replace("'", "''") + "'";

				DataSet myDataSet ;
				DataBase dataBase = new DataBase();

				IDbConnection connection = dataBase.GetConnection();
				try		{
					myDataSet =dataBase.ExecuteDataset(connection, CommandType.Text,sqlCmd);
				}

				finally {
					if  (connection!=null)
						connection.Dispose();
				}

				return myDataSet;

		}			

		#endregion
	}
}
