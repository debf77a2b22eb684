namespace BusinessRules
{
	/// <summary>The values of the settings and codes that the business classes test.</summary>
	public class Enumerations
	{
		/// <summary>Loan.SecurityType, numbered as Common.Loan.SecurityType.</summary>
		public enum SecurityType
		{
			PL = (int)Common.Loan.SecurityType.PL
		}

		/// <summary>#CM478, whose deposits a deposit loan may pledge: "none of above" allows only the borrower's own or joint ones.</summary>
		public enum CM478
		{
			option_column_options_noneofabove = 0
		}

		/// <summary>#CM554: the pledged products must cover the sanction of a PL loan.</summary>
		public enum CM554
		{
			ModeOfPymnt_Yes = 1
		}

		/// <summary>#CM808 (per head): a finger impression is required of the customer.</summary>
		public enum CM808
		{
			YES = 1
		}
	}
}
