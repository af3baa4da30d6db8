/*
 * Keeps connection information for each data store in the application settings storage, under a
 * key built from a fixed prefix and the data store id. There is no fallback entry here. Load
 * throws when nothing is stored for the id, and Save throws when the settings storage refuses the
 * value.
 */
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Settings.Contracts.Services;

namespace QuareVel.DataStore.Services;

/// <summary>
/// Implements <see cref="IProvideDataStoreConnectionInformationService"/> in
/// a way that provides data store connection information from
/// the application settings storage.
/// </summary>
internal class InternalStoreDataStoreConnectionInformationService : IProvideDataStoreConnectionInformationService
{
    private readonly ILogger _logger;
    private readonly IProvideSettingsStorage _settingsStorage;
    private readonly string _servicePrefix = "IDSCI";

    public InternalStoreDataStoreConnectionInformationService(ILogFactoryService logFactoryService, IProvideSettingsStorage settingsStorage)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _settingsStorage = settingsStorage ?? throw new ArgumentNullException(nameof(settingsStorage));
        _logger = logFactoryService.Create(Model.Constants.LoggerName);
    }

    public DataStoreConnectionInformation? Load(Guid dataStoreId)
    {
        // The result of TryGet is not checked; a failed lookup is detected through the null out
        // value instead.
        _settingsStorage.TryGet(GetInternalStorageKey(_servicePrefix, dataStoreId), out DataStoreConnectionInformation? o);
        if (o == null)
        {
            throw new DataStoreException($"Failure while loading connection information for data store with ID \"{dataStoreId}\"");
        }

        return o;
    }

    public void Save(DataStoreConnectionInformation dataStoreConnectionInformation)
    {
        try
        {
            // The settings storage reports failure by returning false rather than throwing, so
            // that result is turned into a DataStoreException here.
            if (!_settingsStorage.TryStore(GetInternalStorageKey(_servicePrefix, dataStoreConnectionInformation.DataStoreId), dataStoreConnectionInformation))
            {
                _logger.Error($"Connection information for data store with ID \"{dataStoreConnectionInformation.DataStoreId}\" can't be saved..");
                throw new DataStoreException($"Failure while saving connection information for data store \"{dataStoreConnectionInformation.DataStoreId}\".");
            }
        }
        catch (Exception e)
        {
            // This also catches the DataStoreException thrown above, so that failure is logged
            // twice before it propagates.
            _logger.Error(e, $"Failure while saving data store connection information for data store \"{dataStoreConnectionInformation.DataStoreId}\".");
            throw;
        }
    }

    private static string GetInternalStorageKey(string servicePrefix, Guid dataStoreId)
    {
        // Example: prefix IDSCI and an id formatted by Guid's default ToString give IDSCI__
        // followed by the lowercase hyphenated id. Load and Save build the same key for the same
        // id.
        return $"{servicePrefix}__{dataStoreId}";
    }
}
