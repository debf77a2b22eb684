using System.Data;
using DataAccess;

namespace BusinessRules
{
	/// <summary>The postal pin codes (PinMast): the post office, its regional name and its district.</summary>
	public class PinMast
	{
		public DataSet getByPinMastID(string pinMastID)
		{
			return BusinessHelper.readDataSet("SELECT * FROM PinMast WHERE PinMastId = @pinMastId", "@pinMastId", pinMastID);
		}

		/// <summary>The district (DistrictId) of a pin code; empty when it is not known.</summary>
		public string getDistrictIDByPinMastID(string pinMastID)
		{
			return ParameterQuery.text("SELECT DistrictId FROM PinMast WHERE PinMastId = @pinMastId", "@pinMastId", pinMastID);
		}
	}
}
