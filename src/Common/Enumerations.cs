namespace Common
{
	/// <summary>The period an interest rate is quoted for (LoanXtn.calculateEMI).</summary>
	public enum RateTypeEnum
	{
		Monthly = 1,
		Daily = 2,
		Yearly = 3
	}

	/// <summary>The unit of a loan term, numbered as the interval types of the loan layouts.</summary>
	public enum TermEnum
	{
		Months = 1,
		Days = 2,
		Years = 3
	}

	/// <summary>PaySalDmdDet.AmountType: what a salary-demand line recovers. Due is the column default.</summary>
	public enum AmountTypeEnum
	{
		Due = 0,
		Principal = 1,
		Interest = 2,
		InitiationFee = 3,
		ExcessEmi = 4
	}

	/// <summary>The kind of text Utility.dbNullCheck makes of a value.</summary>
	public enum QueryEnum
	{
		DateStr = 1
	}

	/// <summary>RPayMast.RpayType: 0 single instalment, 1 EMI, 2 flat interest.</summary>
	public enum EnumRepayType
	{
		EMI = 1
	}

	/// <summary>Config #CM652: the loan amount a share-to-loan percentage is taken on.</summary>
	public enum ShareLoanCalType
	{
		Loan = 1,
		LoanDish = 2,
		LoanBal = 3
	}

	/// <summary>BillMast.VoFormType: the voucher form an entry was made in.</summary>
	public enum VoucherForm
	{
		Contra = 4
	}

	/// <summary>An account head's interest-to-principal setting (Account.intToPr); 0 is none.</summary>
	public enum toPrProcess
	{
		intToPrOnly = 1
	}
}
