using Loan.DS;

/// <summary>
/// Summary description for LnStatus.
/// </summary>
namespace Loan
{
	/// <summary>
	/// Adds nothing to LnStatusBase; it exists so the Loan namespace can expose it as LnStatus.
	/// </summary>
	public class LnStatus : LnStatusBase
	{
		public LnStatus():base(){}
	}
}
