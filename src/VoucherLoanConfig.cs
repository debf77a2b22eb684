/*
 * Empty class; voucherLoanTranValidate creates one but uses no members.
 */
namespace Loan
{
	public class VoucherLoanConfig
	{
	}
}
