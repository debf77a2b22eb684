using DataAccess;

namespace Common
{
	/// <summary>The places (villages, towns) with the taluk, district and state each lies in.</summary>
	public class PlaceMast
	{
		/// <summary>The district (DistrictId) of a place; empty when the place or its district is not known.</summary>
		public string getDistictIDByPlaceMastID(string placeMastID)
		{
			return ParameterQuery.text("SELECT DistrictId FROM PlaceMast WHERE PlaceMastId = @placeMastId", "@placeMastId", placeMastID);
		}
	}
}
