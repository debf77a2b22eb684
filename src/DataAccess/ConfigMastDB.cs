using System;

namespace DataAccess
{
	/// <summary>Data class of the settings (ConfigMast, one row a setting with its NumValue, StrValue and ConfigDt).</summary>
	public class ConfigMastDB
	{
		/// <summary>
		/// The number value of a setting, 0 when it is not set. The settings are the bank's, the
		/// same for every user, so the user id ("#ADMIN") does not change the value.
		/// </summary>
		public double getConfigNByID(string configMastID, string userID)
		{
			object value = ParameterQuery.value("SELECT NumValue FROM ConfigMast WHERE ConfigMastId = @configMastId", "@configMastId", configMastID);
			return value == null || value == DBNull.Value ? 0 : Convert.ToDouble(value);
		}
	}
}
