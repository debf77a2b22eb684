/*
 * Loan branch voucher class; it adds nothing to VoucherLoanBase's validation.
 */
using Common;
using DataAccess;
using BusinessRules;

namespace Loan
{
	public class VoucherLnBr : VoucherLoanBase
	{
	}
}
