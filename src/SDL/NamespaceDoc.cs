// The loan module's SQL data layer, which LnIntSlabItemDB, LnInsuMastDB, LnNPADB and LnOpBalDB
// import but build their SQL themselves: declared so that the import resolves, with none of its classes.
namespace Loan.SDL
{
}
