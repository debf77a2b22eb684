namespace DataAccess
{
	/// <summary>Data class of the sub-accounts (Acmast rows under their head).</summary>
	public class SubAccountDB
	{
		/// <summary>The customer (PartyMastId) of a sub-account; empty when it has none.</summary>
		public string getPartyMastID(string acMastID)
		{
			return ParameterQuery.text("SELECT PartyMastId FROM Acmast WHERE AcmastId = @acmastId", "@acmastId", acMastID);
		}
	}
}
