using DataAccess;

namespace Common
{
	/// <summary>The share accounts of the members: sub-accounts (Acmast) under a share head.</summary>
	public abstract class ShareBase
	{
		/// <summary>The live, open share account of a customer under the share head; empty when there is none.</summary>
		public string getAcMastIDByPartyMastID(string acParentID, string partyMastID)
		{
			return ParameterQuery.text("SELECT AcmastId FROM Acmast WHERE R = 0 AND IsClosed = 0 AND AcParentId = @acParentId"
				+ " AND PartyMastId = @partyMastId ORDER BY AcOpenDt", "@acParentId", acParentID, "@partyMastId", partyMastID);
		}
	}
}
