namespace Common
{
	/// <summary>
	/// Shared literals: "#ALL" stands for every location or section, and the CMnnn ids are the
	/// config settings (ConfigMast) as the rest of the code writes them, "#CMnnn".
	/// </summary>
	public class Constants
	{
		public const string ALL_CONST = "#ALL";

		public const string CM451 = "#CM451";
		public const string CM478 = "#CM478";
		public const string CM499 = "#CM499";
		public const string CM554 = "#CM554";
		public const string CM680 = "#CM680";
		public const string CM696 = "#CM696";
		public const string CM708 = "#CM708";
		public const string CM799 = "#CM799";
		public const string CM808 = "#CM808";
		public const string CM817 = "#CM817";
	}

	/// <summary>Codes of the NPA reports.</summary>
	public class CommonConstants
	{
		/// <summary>
		/// SLABCODE of the rows of the NPA provision proforma, in report order; the totals before
		/// them have 0 and the Gross NPA row after them LossAssets + 1.
		/// </summary>
		public enum NpaProformaRow
		{
			StandardAssets = 1,
			DoubtfulAssets = 2,
			Upto1Year = 3,
			From1to3Year = 4,
			Above3Year = 5,
			TotalDoubtful = 6,
			DoubtfulSecured = 7,
			DoubtfulUnSecured = 8,
			LossAssets = 9
		}

		/// <summary>ISBOLD of a proforma row.</summary>
		public enum NpaProformaRowType
		{
			DataRow = 0,
			TotalRow = 1
		}

		/// <summary>Loan.LoanType; 0, the column default, is a term loan.</summary>
		public enum constLoanType
		{
			CC = 1,
			OD = 2,
			CCL = 3
		}
	}
}
