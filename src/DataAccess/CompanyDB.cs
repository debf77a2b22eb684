namespace DataAccess
{
	/// <summary>
	/// Data class of the company. The data classes of the module create one, but take the active
	/// company from Common.Settings.companyInfo, so none of its members is used here.
	/// </summary>
	public class CompanyDB
	{
	}
}
