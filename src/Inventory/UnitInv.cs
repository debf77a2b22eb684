using System.Data;
using DataAccess;

namespace Inventory
{
	/// <summary>The units of measure of the items (Unit): a unit of type "#C1" converts to ConvQty of ConvUnitId.</summary>
	public class UnitInv
	{
		/// <summary>The units (UnitId, Name, UnitTypeId, ConvUnitId, ConvQty) that meet the SQL condition.</summary>
		public DataSet getUnitList(string filterCondition)
		{
			DataBase dataBase = new DataBase();
			using (IDbConnection conn = dataBase.GetConnection())
			{
				return dataBase.ExecuteDataset(conn, CommandType.Text, "SELECT UnitId, Name, UnitTypeId, ConvUnitId, ConvQty FROM Unit "
					+ Common.Settings.dbNoLockString + " WHERE " + filterCondition + " ORDER BY Name");
			}
		}
	}
}
