namespace Share.UTILITY
{
	/// <summary>
	/// The share module's utilities. LnSecurityOutDB imports the namespace but takes its helpers
	/// from Common.Utility, so this documentation class is all the namespace holds here.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
