using DataAccess;

namespace Common
{
	/// <summary>
	/// The elements of a loan (#PRINCIPLE, #INT-NORMAL, #INT-PENAL, #INT-REBATE, ...). Each loan head
	/// posts an element to an account of its own, set in AcElement (AcMastId the head, ElementId,
	/// ElementAcMastId the account).
	/// </summary>
	public class Element
	{
		/// <summary>The account a loan head posts the element to; empty when none is set.</summary>
		public string getElementAccount(string acMastID, string elementID)
		{
			return ParameterQuery.text("SELECT ElementAcMastId FROM AcElement WHERE R = 0 AND AcMastId = @acMastId AND ElementId = @elementId",
				"@acMastId", acMastID, "@elementId", elementID);
		}
	}
}
