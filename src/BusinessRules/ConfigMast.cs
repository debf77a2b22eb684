using System;
using DataAccess;

namespace BusinessRules
{
	/// <summary>
	/// The configuration settings, by id such as "#CM549". A setting's value for the whole bank
	/// is its ConfigMast row (NumValue, StrValue, ConfigDt); its value for an account head is the
	/// head's live UserConfig row (AcmastId). A setting that is not there reads 0, empty or
	/// DateTime.MinValue.
	/// </summary>
	public class ConfigMast
	{
		private const string bankValue = "SELECT {0} FROM ConfigMast WHERE ConfigMastId = @configMastId";
		private const string headValue = "SELECT {0} FROM UserConfig WHERE ConfigMastId = @configMastId AND AcmastId = @acmastId AND R = 0";

		public double getConfigNByID(string configMastID)
		{
			return new ConfigMastDB().getConfigNByID(configMastID, "#ADMIN");
		}

		public string getConfigSByID(string configMastID)
		{
			return ParameterQuery.text(string.Format(bankValue, "StrValue"), "@configMastId", configMastID);
		}

		public DateTime getConfigDByID(string configMastID)
		{
			return toDate(ParameterQuery.value(string.Format(bankValue, "ConfigDt"), "@configMastId", configMastID));
		}

		public double getAcConfigNByAcMastID(string configMastID, string acmastID)
		{
			return toDouble(ParameterQuery.value(string.Format(headValue, "NumValue"), "@configMastId", configMastID, "@acmastId", acmastID));
		}

		public string getAcConfigSByAcMastID(string configMastID, string acmastID)
		{
			return ParameterQuery.text(string.Format(headValue, "StrValue"), "@configMastId", configMastID, "@acmastId", acmastID);
		}

		public DateTime getAcConfigDByAcMastID(string configMastID, string acmastID)
		{
			return toDate(ParameterQuery.value(string.Format(headValue, "ConfigDt"), "@configMastId", configMastID, "@acmastId", acmastID));
		}

		private static double toDouble(object value)
		{
			return value == null || value == DBNull.Value ? 0 : Convert.ToDouble(value);
		}

		private static DateTime toDate(object value)
		{
			return value == null || value == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(value);
		}
	}
}
