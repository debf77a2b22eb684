using System.Data;
using Common;
using DataAccess;

namespace BusinessRules
{
	/// <summary>
	/// The customers (PartyMast, with their regional-language names in PartyMastK by Lang) and
	/// the fields their accounts share with them: Salute, Name, Prelation, Pname and, in the
	/// session's language, SaluteK, NameK, PnameK.
	/// </summary>
	public class Party
	{
		private static readonly string[] sharedFields = { "Salute", "Name", "Prelation", "Pname" };
		private static readonly string[] sharedFieldsK = { "SaluteK", "NameK", "PnameK" };

		/// <summary>The customer (PartyMastId) of an account; empty when it has none.</summary>
		public string getPartyMastIDbyAcmastID(string acmastID)
		{
			return new SubAccountDB().getPartyMastID(acmastID);
		}

		/// <summary>The shared fields of the customer, one row.</summary>
		public DataSet getPartySharedFieldList(string partyMastID)
		{
			return BusinessHelper.readDataSet("SELECT PartyMast.PartyMastId, PartyMast.Salute, PartyMast.Name, PartyMast.Prelation, PartyMast.Pname,"
				+ " PartyMastK.SaluteK, PartyMastK.NameK, PartyMastK.PnameK FROM PartyMast LEFT OUTER JOIN PartyMastK"
				+ " ON PartyMastK.PartyMastId = PartyMast.PartyMastId AND PartyMastK.Lang = @lang AND PartyMastK.R = 0"
				+ " WHERE PartyMast.PartyMastId = @partyMastId", "@lang", Settings.generalSetting.lang, "@partyMastId", partyMastID);
		}

		/// <summary>
		/// Copies the customer's shared fields into the account's Acmast row and its AcmastK row
		/// (a regional name the customer lacks becomes empty). Nothing changes for an unknown customer.
		/// </summary>
		public void updatePartySharedFieldList(DataSet ds, string partyMastID)
		{
			DataTable party = getPartySharedFieldList(partyMastID).Tables[0];
			if (party.Rows.Count == 0)
				return;
			foreach (string field in sharedFields)
				ds.Tables["Acmast"].Rows[0][field] = party.Rows[0][field];
			foreach (string field in sharedFieldsK)
				ds.Tables["AcmastK"].Rows[0][field] = party.Rows[0].IsNull(field) ? string.Empty : party.Rows[0][field];
		}
	}
}
