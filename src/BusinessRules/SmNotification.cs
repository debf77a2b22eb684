// The namespace of the SMS notifications, which LnStatusBase.WipTables.cs imports but does not use:
// declared so that the import resolves, with none of its classes, as nothing calls them.
namespace BusinessRules.SmNotification
{
}
