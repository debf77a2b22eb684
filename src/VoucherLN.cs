/*
 * Loan voucher class that takes all its validation unchanged from VoucherLoanBase.
 */
using DataAccess;
using Common;
using Share;
using BusinessRules;

namespace Loan
{
	public class VoucherLN : VoucherLoanBase
	{
	}
}
