/*
 * Holds the id of the storage type used for connection information. It starts as the Windows
 * registry type and can be replaced through Set, which stores any Guid without checking it.
 */
using QuareVel.DataStore.Contracts.Services;
using static QuareVel.DataStore.Model.Constants;

namespace QuareVel.DataStore.Services;

/// <summary>
/// Implements <see cref="IProvideConnectionInformationStorageTypeService"/> and 
/// defines the active implementation for storing the selected 
/// database connection information.
/// </summary>
internal class DataStoreConnectionInformationStorageTypeProviderService : IProvideConnectionInformationStorageTypeService
{
    private Guid _dataStoreDbConnectionInformationStorageType;

    public DataStoreConnectionInformationStorageTypeProviderService()
    {
        _dataStoreDbConnectionInformationStorageType = DataStoreConnectionInformationStorageTypeWindowsRegistry;
    }

    public Guid Get()
    {
        return _dataStoreDbConnectionInformationStorageType;
    }

    public void Set(Guid dataStoreConnectionInformationServiceId)
    {
        // Only factories created afterwards see the new value, since the factory reads it once in
        // its constructor.
        _dataStoreDbConnectionInformationStorageType = dataStoreConnectionInformationServiceId;
    }
}
