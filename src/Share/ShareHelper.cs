using System.Data;

namespace Share
{
	/// <summary>Rules the share module lays on the accounts of its members.</summary>
	public class ShareHelper
	{
		/// <summary>The setting, per account head, that an account of the head must have a nominee (1).</summary>
		private const string nomineeMandatoryConfig = "#CMNOMINEE";

		/// <summary>
		/// False when the head makes a nominee mandatory and the table has no live nominee with a
		/// name; true otherwise.
		/// </summary>
		public bool validateNomineeMandatory(string acParentID, DataTable nomineeTable)
		{
			if (new BusinessRules.ConfigMast().getAcConfigNByAcMastID(nomineeMandatoryConfig, acParentID) != 1)
				return true;
			return nomineeTable.Select("Name IS NOT NULL AND Name <> ''").Length > 0;
		}
	}
}
