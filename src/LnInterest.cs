/*
 * An empty subclass that takes all its behaviour from LnInterestBase.
 */
namespace Loan
{
	public class LnInterest : LnInterestBase
	{
		public LnInterest()
		{

		}
	}
}
