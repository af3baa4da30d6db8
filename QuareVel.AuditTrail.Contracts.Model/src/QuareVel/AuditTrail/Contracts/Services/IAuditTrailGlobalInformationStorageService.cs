/*
 * Stores and reads typed values by setting name, returning a success flag.
 */
namespace QuareVel.AuditTrail.Contracts.Services
{
    public interface IAuditTrailGlobalInformationStorageService
    {
        bool TryStore<T>(string settingName, T value);

        bool TryGet<T>(string settingName, out T value);
    }
}
