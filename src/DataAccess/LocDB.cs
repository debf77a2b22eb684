namespace DataAccess
{
	/// <summary>Data class of the locations and sections (LocSec).</summary>
	public class LocDB
	{
		/// <summary>The branch prefix (BrPfix) of a location or section; empty when it has none.</summary>
		public string getBrPfix(string locSecID)
		{
			return ParameterQuery.text("SELECT BrPfix FROM LocSec WHERE LocSecId = @locSecId", "@locSecId", locSecID).Trim();
		}
	}
}
