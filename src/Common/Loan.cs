namespace Common
{
	/// <summary>
	/// The codes of the loan layouts, used as Common.Loan.*: the files of namespace Loan cannot
	/// name this class without the namespace.
	/// </summary>
	public static class Loan
	{
		/// <summary>
		/// Loan.SecurityType, numbered as the balance registers by security are
		/// (LnStatus.getLoanBalStatusWithSecurityByCondi). BusinessRules.Enumerations.SecurityType
		/// has the same numbers.
		/// </summary>
		public enum SecurityType
		{
			Gold = 1,
			DP = 2,
			Other = 3,
			VL = 4,
			PL = 5,
			LandOwn = 6,
			Sal = 7,
			Crop = 8
		}

		/// <summary>PledgePL.RefType / PledgePLDet.RefType: why the stock row was made; 0 is none.</summary>
		public enum RefTypePledgePLs
		{
			Pledge = 1
		}

		/// <summary>A deposit account's OperateType (1 a single holder).</summary>
		public enum OperetorType
		{
			JOINT = 2
		}

		/// <summary>Loan.AcopMode: how the loan account was opened; 0, the column default, is a new loan.</summary>
		public enum AccountOpMode
		{
			RENEW = 1
		}
	}
}
