using System;
using DataAccess;

namespace Share
{
	/// <summary>The finger impressions taken of the customers (FingerMast, one row a finger).</summary>
	public class FingerMast
	{
		/// <summary>True when a live finger impression of the customer is on record.</summary>
		public bool isFingerExists(string partyMastID)
		{
			return Convert.ToInt32(ParameterQuery.value("SELECT COUNT(*) FROM FingerMast WHERE R = 0 AND PartyMastId = @partyMastId",
				"@partyMastId", partyMastID)) > 0;
		}
	}
}
