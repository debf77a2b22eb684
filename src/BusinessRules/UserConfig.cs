using System.Data;

namespace BusinessRules
{
	/// <summary>The settings made per account head (UserConfig): one row a head, or a dated row each.</summary>
	public class UserConfig
	{
		/// <summary>The live rows of a setting: AcmastId, NumValue, StrValue, ConfigDt.</summary>
		public DataSet getUserConfigByConfigMastID(string configMastID)
		{
			return BusinessHelper.readDataSet("SELECT * FROM UserConfig WHERE ConfigMastId = @configMastId AND R = 0", "@configMastId", configMastID);
		}
	}
}
