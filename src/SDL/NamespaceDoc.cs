namespace Loan.SDL
{
	/// <summary>
	/// The loan module's SQL data layer. LnIntSlabItemDB, LnInsuMastDB, LnNPADB and LnOpBalDB
	/// import the namespace but build their SQL themselves, so this documentation class is all the
	/// namespace holds here.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
