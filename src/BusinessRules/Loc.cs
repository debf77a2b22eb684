using System;
using System.Data;
using Common;
using DataAccess;

namespace BusinessRules
{
	/// <summary>The locations and sections (LocSec) and the locations each user may view (UserViewLoc).</summary>
	public class Loc
	{
		/// <summary>The date the location's books begin (BookBeginDt), as Utility.CleanDate writes it.</summary>
		public string getBookBeginingDate(string locSecID)
		{
			object date = ParameterQuery.value("SELECT BookBeginDt FROM LocSec WHERE LocSecId = @locSecId", "@locSecId", locSecID);
			return date == null || date == DBNull.Value ? string.Empty : Utility.CleanDate(Convert.ToDateTime(date));
		}

		/// <summary>The locations the user may view: ViewLocId and the location's name (Name), in PrintOrder.</summary>
		public DataSet getViewLocationsByUserID(string userID)
		{
			return BusinessHelper.readDataSet("SELECT UserViewLoc.ViewLocId, LocSec.BrName AS Name FROM UserViewLoc INNER JOIN LocSec ON LocSec.LocSecId = UserViewLoc.ViewLocId"
				+ " WHERE UserViewLoc.UserId = @userId AND UserViewLoc.R = 0 AND LocSec.R = 0 ORDER BY LocSec.PrintOrder", "@userId", userID);
		}

		/// <summary>The properties of a location (LocSec row); of every live one when locSecID is null.</summary>
		public DataSet getentityproperty(string locSecID)
		{
			if (locSecID == null)
				return BusinessHelper.readDataSet("SELECT * FROM LocSec WHERE R = 0");
			return BusinessHelper.readDataSet("SELECT * FROM LocSec WHERE LocSecId = @locSecId", "@locSecId", locSecID);
		}
	}
}
