using System.Data;
using System.Data.Common;
using DataAccess;

namespace Common
{
	/// <summary>A share account and what hangs on an account of a member, such as its nominees.</summary>
	public class ShareMast : ShareBase
	{
		/// <summary>
		/// Adds the live nominees of an account to the DataSet as its table "Nominee", each with
		/// the name of the relation (RelationName).
		/// </summary>
		public void fillNominee(DataSet ds, string acMastID)
		{
			DataBase dataBase = new DataBase();
			DbCommand cmd = dataBase.getSqlStringCommand("SELECT Nominee.*, AllMast.Name AS RelationName FROM Nominee "
				+ Settings.dbNoLockString + " LEFT OUTER JOIN AllMast " + Settings.dbNoLockString + " ON Nominee.RelationId = AllMast.AllMastId"
				+ " WHERE Nominee.R = 0 AND Nominee.AcmastId = @acmastId ORDER BY Nominee.SlNo");
			dataBase.addInParameter(cmd, "@acmastId", DbType.String, acMastID);
			dataBase.FillDataset(cmd, ds, "Nominee");
		}
	}
}
