/*
 * Hands out data store services by data store id. At construction it resolves the connection
 * information provider registered for the currently selected storage type. Each Get then loads
 * that store's connection information and resolves the data store service keyed by provider id and
 * data store id. The generic overloads add a type check and a started check on top of Get.
 */
using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.DataStore.Services;

internal class DataStoreProviderFactoryService : IProvideDataStoreFactoryService
{
    private readonly IProvideDataStoreConnectionInformationService _provideDataStoreConnectionInformationService;
    private readonly ITypeResolverService _typeResolverService;

    public DataStoreProviderFactoryService(ITypeResolverService typeResolverService, IProvideConnectionInformationStorageTypeService dataStoreStorageTypeService)
    {
        _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));

        // The storage type is read only here, so later changes to it do not affect this instance.
        // If no provider is registered under that id, construction throws.
        _provideDataStoreConnectionInformationService =
            _typeResolverService.Resolve<IProvideDataStoreConnectionInformationService>(dataStoreStorageTypeService.Get())
            ?? throw new InvalidOperationException();
    }

    public IProvideDataStoreService Get(Guid dataStoreId)
    {
        var dataConnection = _provideDataStoreConnectionInformationService.Load(dataStoreId);
        if (dataConnection == null)
        {
            throw new InvalidOperationException($"Undefined connection information for data store \"{dataStoreId}\"");
        }

        // The key is the tuple of provider id and data store id, so one lookup selects both the
        // kind of provider and the specific store.
        var dataStoreService = _typeResolverService.Resolve<IProvideDataStoreService>((dataConnection.ProviderId, dataStoreId));
        if (dataStoreService == null)
        {
            throw new InvalidOperationException($"Undefined data store \"{dataStoreId}\"");
        }

        return dataStoreService;
    }

    public T Get<T>(Guid dataStoreId) where T : class, IProvideDataStoreService
    {
        var dataStoreService = Get(dataStoreId);
        // A store that resolves but does not implement T is reported as a type mismatch rather
        // than returned as null.
        if (dataStoreService is not T typedDataStoreService)
        {
            throw new InvalidOperationException($"The requested data store service with ID \"{dataStoreId}\" is available but not of the requested type {typeof(T)}.");
        }
            
        return typedDataStoreService;
    }

    public T GetStarted<T>(Guid dataStoreId) where T : class, IProvideDataStoreService
    {
        var dataStoreService = Get<T>(dataStoreId);
        // A store that resolves and has the right type is still rejected while IsStarted is false.
        if (!dataStoreService.IsStarted)
        {
            throw new InvalidOperationException($"Data store \"{dataStoreId}\" not started yet.");
        }

        return dataStoreService;
    }
}
