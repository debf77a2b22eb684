using DataAccess;

namespace Common
{
	/// <summary>
	/// The general master (AllMast): castes, relations, voucher subtypes and the like, one row each,
	/// with the code the programs test (ActId) and, for a voucher subtype, its number series (NoMastId).
	/// </summary>
	public class Allmast
	{
		/// <summary>The code (ActId) of a master row, such as "#SC" for a caste; empty when there is none.</summary>
		public string getActIdByID(string allMastID)
		{
			return ParameterQuery.text("SELECT ActId FROM AllMast WHERE AllMastId = @allMastId", "@allMastId", allMastID);
		}

		/// <summary>The number series (NoMastId) of a voucher subtype; empty when there is none.</summary>
		public string getNOID(string vcTypeSubID)
		{
			return ParameterQuery.text("SELECT NoMastId FROM AllMast WHERE AllMastId = @allMastId", "@allMastId", vcTypeSubID);
		}
	}
}
