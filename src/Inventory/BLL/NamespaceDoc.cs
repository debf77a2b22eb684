namespace Inventory.BLL
{
	/// <summary>
	/// The business classes of the inventory. LnSecurityOut imports the namespace but uses none of
	/// them, so this documentation class is all the namespace holds here.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
