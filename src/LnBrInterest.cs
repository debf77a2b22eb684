/*
 * Makes LnInterestBase instantiable; adds only an empty constructor, inheriting everything else.
 */
using Loan.DAL;

namespace Loan
{
	public class LnBrInterest : LnInterestBase
	{
		public LnBrInterest()
		{
		}	
	}
}
