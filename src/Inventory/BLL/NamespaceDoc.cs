// The business classes of the inventory, which LnSecurityOut imports but does not use: declared
// so that the import resolves, with none of its classes.
namespace Inventory.BLL
{
}
