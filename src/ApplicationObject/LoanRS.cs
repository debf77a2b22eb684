using System;
using DataAccess;

namespace ApplicationObject
{
	/// <summary>Loan figures read for the loan extensions (Loan.LoanXtn), through one shared instance.</summary>
	public class LoanRS
	{
		private static readonly LoanRS instance = new LoanRS();

		public static LoanRS Instance
		{
			get { return instance; }
		}

		/// <summary>The instalment (RPayDetAll.Amount) due on the loan on that date, as text; "0" when none is due.</summary>
		public string Inst_getLastDueDateAmount(string acMastID, string date)
		{
			object amount = ParameterQuery.value("SELECT SUM(Amount) FROM RPayDetAll WHERE AcmastId = @acmastId AND Dt = @dt",
				"@acmastId", acMastID, "@dt", DateTime.Parse(date));
			return amount == null || amount == DBNull.Value ? "0" : amount.ToString();
		}
	}
}
