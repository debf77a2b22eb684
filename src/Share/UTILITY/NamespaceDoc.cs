// The share module's utilities, which LnSecurityOutDB imports but takes its helpers from
// Common.Utility: declared so that the import resolves, with none of its classes.
namespace Share.UTILITY
{
}
