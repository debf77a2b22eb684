namespace DataAccess
{
	/// <summary>
	/// Data class of the general master (AllMast). PayOrgMastDB creates one while numbering, but
	/// uses none of its members; the lookups the module makes are on Common.Allmast.
	/// </summary>
	public class AllmastDB
	{
	}
}
