/*
 * Describes the DataExchangeConfigurationPreset table and registers it under its model type in the
 * base class's DatabaseTablesDictionary. The table is built once, behind a double-checked lock,
 * using the builder passed to the constructor.
 */
namespace QuareVel.DataAccessLayer.Tsql.Schemas;

using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.DataExchangeManagement.Model;
using System;

/// <summary>
///     Task = To provide data exchange table description to create in Microsoft SQL database.
/// </summary>
internal class DataExchangeSchemaInformationService : ProvideSchemaInformationServiceBase
{
    /// <summary>
    /// Typed builder, so the lambdas below bind to DataExchangeConfigurationPreset's properties.
    /// </summary>
    private readonly ICreateDatabaseSchemaDefinitionService<DataExchangeConfigurationPreset> _dataExchangeConfigurationPresetSchemaDefinitionService;
    /// <summary>
    /// Set only inside the lock, after the table is added, so later Initialize calls return at
    /// once.
    /// </summary>
    private bool _isInitialized;
    private readonly object _isInitializedLocker = new object();

    /// <summary>
	///     Creates an instance of <see cref="DataExchangeSchemaInformationService" />.
	/// </summary>
	/// <param name="dataExchangeConfigurationPresetSchemaDefinitionService">
	///     The service to write sql schema definition for data exchange configuration preset
	///     <see cref="DataExchangeConfigurationPreset" />.
	/// </param>
    public DataExchangeSchemaInformationService(ICreateDatabaseSchemaDefinitionService<DataExchangeConfigurationPreset> dataExchangeConfigurationPresetSchemaDefinitionService)
    {
        // Fails at construction rather than later inside Initialize.
        if (dataExchangeConfigurationPresetSchemaDefinitionService is null)
        {
			throw new ArgumentNullException(nameof(dataExchangeConfigurationPresetSchemaDefinitionService));
		}

        _dataExchangeConfigurationPresetSchemaDefinitionService = dataExchangeConfigurationPresetSchemaDefinitionService;
    }

    /// <summary>
    ///     Initializes table metadata.
    /// </summary>
    protected override void Initialize()
    {
        if (_isInitialized is true)
        {
            return;
        }

        lock (_isInitializedLocker)
        {
            // Re-checked under the lock, so a thread that waited does not add the table a second
            // time.
            if (_isInitialized is true)
            {
                return;
            }

            // Name, Description, ConfigurationBlob and DataExchangeSystemTypeId are marked
            // required. Name and Description are capped at 255, and ConfigurationBlob gets the
            // largest int length; requiredness and length are mapped by separate calls.
            var dataExchangeConfigurationPresetTable = _dataExchangeConfigurationPresetSchemaDefinitionService.CreateTableUsingPropertyNames("DataExchangeConfigurationPreset")
                .SetPrimaryKey("PK_DataExchangeConfigurationPreset", pc => pc.Id)
                .MapColumnIsRequired(pc => pc.Name, true)
                .MapColumnIsRequired(pc => pc.Description, true)
                .MapColumnIsRequired(pc => pc.ConfigurationBlob, true)
                .MapColumnIsRequired(pc => pc.DataExchangeSystemTypeId, true)
                .MapColumnDataLength(pc => pc.Name, 255)
                .MapColumnDataLength(pc => pc.Description, 255)
                .MapColumnDataLength(pc => pc.ConfigurationBlob, int.MaxValue)
                .Get();
            DatabaseTablesDictionary.Value.Add(typeof(DataExchangeConfigurationPreset), dataExchangeConfigurationPresetTable);

            // Flipped last, after the table is in the dictionary.
            _isInitialized = true;
        }
    }
}
