namespace Share
{
	/// <summary>
	/// The customer (party) master of the share module. LoanBase.validateSurity creates one but
	/// reads the sureties from the loan's own tables, so none of its members is used here.
	/// </summary>
	public class PartyMast
	{
	}
}
