namespace Common
{
	/// <summary>
	/// The session's settings, which the host sets at login. The SQL text of the module is built
	/// with dbNoLockString and dbFuncPfix; their defaults are SQL Server's.
	/// </summary>
	public static class Settings
	{
		public static string dbNoLockString = " WITH (NOLOCK) ";
		public static string dbFuncPfix = "dbo.";
		public static string queryDateFormat = "yyyy-MM-dd";
		public static GeneralSetting generalSetting = new GeneralSetting();
		public static CompanyInfo companyInfo = new CompanyInfo();
		public static LocationInfo locationInfo = new LocationInfo();
		public static UserInfo userInfo = new UserInfo();
	}

	public class GeneralSetting
	{
		public string lang = "E";
	}

	public class CompanyInfo
	{
		public string ActivePHID;
		public string aiscustomerID;
	}

	public class LocationInfo
	{
		public string locationID;
		public string yearStartDt;
		public string bookBeginDT;
	}

	public class UserInfo
	{
		public string today;
	}
}
