using System.Data;
using DataAccess;

namespace BusinessRules
{
	/// <summary>
	/// The code lists (PLCodeMast): each code (Type 2) belongs to a list (PLEntityId) and has an
	/// IntCode and/or StrCode, a name (PLCodeName) and its regional name (PLCodeNameK).
	/// </summary>
	public class PLCodeMast
	{
		/// <summary>List of the loan types (Loan.LoanType, IntCode) that are cash-credit kinds.</summary>
		private const string cclLoanSubTypeEntity = "#CCLLOANSUBTYPE";
		/// <summary>List of the asset classes of the product slabs (PrdSlabTrDet.PrdSlSubType, IntCode).</summary>
		private const string prdSlabSubTypeEntity = "#PRDSLSUBTYPE";

		/// <summary>The cash-credit loan types, with the condition (on PLCodeMast.*) when one is given.</summary>
		public DataSet getCCLLoanSubType(string condition)
		{
			return getCodeList(cclLoanSubTypeEntity, condition);
		}

		/// <summary>The asset classes of the product slabs, with the condition (on PLCodeMast.*) when one is given.</summary>
		public DataSet getPrdSlabTrSheduleSubCategory(string condition)
		{
			return getCodeList(prdSlabSubTypeEntity, condition);
		}

		/// <summary>The regional name of the code named name in the list; empty when there is none.</summary>
		public string getNameK(string name, string plEntityID)
		{
			return ParameterQuery.text("SELECT PLCodeNameK FROM PLCodeMast WHERE PLEntityId = @plEntityId AND Type = 2 AND PLCodeName = @name",
				"@plEntityId", plEntityID, "@name", name);
		}

		private DataSet getCodeList(string plEntityID, string condition)
		{
			return BusinessHelper.readDataSet("SELECT * FROM PLCodeMast WHERE PLEntityId = @plEntityId AND Type = 2"
				+ (string.IsNullOrEmpty(condition) ? string.Empty : " AND " + condition) + " ORDER BY IntCode", "@plEntityId", plEntityID);
		}
	}
}
