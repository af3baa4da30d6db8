/*
 * Builds the table definitions for four instrument-related model types and stores each one in the
 * base class's DatabaseTablesDictionary, keyed by its CLR type. Each definition comes from a
 * fluent builder that is injected separately for each model type. Initialize uses a flag and a
 * lock so that the four definitions are built and added at most once per instance.
 */
namespace QuareVel.DataAccessLayer.Tsql.Schemas;

using System;
using System.Linq.Expressions;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.InstrumentManagement.Model;

/// <summary>
/// SchemaDefinitionService that is used to register the generic create database definition for
/// storing the instrument management elements within a database.
/// </summary>
internal class InstrumentSchemaInformationService : ProvideSchemaInformationServiceBase
{
    /// <summary>
    /// There is one schema builder per model type, and each is used exactly once, in Initialize.
    /// </summary>
    private readonly ICreateDatabaseSchemaDefinitionService<Instrument> _instrumentSchemaDefinitionService;
    private readonly ICreateDatabaseSchemaDefinitionService<InstrumentUserAssociation> _instrumentUserAssociationSchemaDefinitionService;
    private readonly ICreateDatabaseSchemaDefinitionService<InstrumentFacilityAssociation> _instrumentFacilityAssociationSchemaDefinitionService;
    private readonly ICreateDatabaseSchemaDefinitionService<InstrumentMeasurementPreset> _instrumentMeasurementPresetSchemaDefinitionService;

    // Used to indicate if the current instance is already initialized.
    private bool _isInitialized;

    // Used to guard against multiple threads within the critical region.
    private readonly object _isInitializedLocker = new();

    /// <summary>
    /// The parameters list the facility builder before the user builder, the reverse of the field
    /// order, so code that constructs this class directly must pass them in this order. A null
    /// argument throws immediately.
    /// </summary>
    public InstrumentSchemaInformationService(
        ICreateDatabaseSchemaDefinitionService<Instrument> instrumentSchemaDefinitionService,
        ICreateDatabaseSchemaDefinitionService<InstrumentFacilityAssociation> instrumentFacilityAssociationSchemaDefinitionService,
        ICreateDatabaseSchemaDefinitionService<InstrumentUserAssociation> instrumentUserAssociationSchemaDefinitionService,
        ICreateDatabaseSchemaDefinitionService<InstrumentMeasurementPreset> instrumentMeasurementPresetSchemaDefinitionService)
    {
        _instrumentSchemaDefinitionService = instrumentSchemaDefinitionService ?? throw new ArgumentNullException(nameof(instrumentSchemaDefinitionService));
        _instrumentFacilityAssociationSchemaDefinitionService = instrumentFacilityAssociationSchemaDefinitionService ?? throw new ArgumentNullException(nameof(instrumentFacilityAssociationSchemaDefinitionService));
        _instrumentUserAssociationSchemaDefinitionService = instrumentUserAssociationSchemaDefinitionService ?? throw new ArgumentNullException(nameof(instrumentUserAssociationSchemaDefinitionService));
        _instrumentMeasurementPresetSchemaDefinitionService = instrumentMeasurementPresetSchemaDefinitionService ?? throw new ArgumentNullException(nameof(instrumentMeasurementPresetSchemaDefinitionService));
    }

    /// <inheritdoc />
    protected override void Initialize()
    {
        // Once the flag is set, this check lets callers return without taking the lock.
        if (_isInitialized)
        {
            return;
        }

        lock (_isInitializedLocker)
        {
            // A thread that waited on the lock while another thread finished initializing returns
            // here. Without this second check it would build the tables again and add the same
            // type keys to the dictionary a second time.
            if (_isInitialized)    // race conditions: check again
            {
                return;
            }


            // The Instrument table uses Id as its primary key and Modified as the concurrency
            // check column. The Serial property is stored in a column named "SerialNumber", yet
            // its length is still set through the property expression. Most string columns get
            // length 255, but Name gets 50 and Language gets 20.
            var instrumentTable = _instrumentSchemaDefinitionService
                .CreateTableUsingPropertyNames("Instrument")
                .SetPrimaryKey("PK_Instrument", i => i.Id)
                .SetConcurrencyCheckColumn(i => i.Modified)

                .MapColumnName(i => i.Serial, "SerialNumber")

                .MapColumnDataLength(i => i.Name, 50)
                .MapColumnDataLength(i => i.Description, 255)
                .MapColumnDataLength(i => i.Code, 255)
                .MapColumnDataLength(i => i.Serial, 255)
                .MapColumnDataLength(i => i.LanguagePackName, 255)
                .MapColumnDataLength(i => i.Language, 20)
                .MapColumnDataLength(i => i.HardwareVersion, 255)
                .MapColumnDataLength(i => i.SoftwareVersion, 255)

                .Get();

            // Add the created definition to the service dictionary; to make it accessible by the base class
            DatabaseTablesDictionary.Value.Add(typeof(Instrument), instrumentTable);

            // The composite key on InstrumentId and UserId permits only one row per
            // instrument-user pair. No other columns are mapped, so all of them keep the
            // property-name defaults.
            var instrumentUserAssociationTable = _instrumentUserAssociationSchemaDefinitionService
                .CreateTableUsingPropertyNames("InstrumentUserAssociation")
                .SetCombinedPrimaryKey("PK_InstrumentUserAssociation", new Expression<Func<InstrumentUserAssociation, object>>[] { ua => ua.InstrumentId, ua => ua.UserId })
                .Get();

            // Add the created definition to the service dictionary; to make it accessible by the base class
            DatabaseTablesDictionary.Value.Add(typeof(InstrumentUserAssociation), instrumentUserAssociationTable);

            // This follows the same pattern as the user association: the composite key on
            // InstrumentId and FacilityId allows one row per instrument-facility pair.
            var instrumentFacilityAssociationTable = _instrumentFacilityAssociationSchemaDefinitionService
                .CreateTableUsingPropertyNames("InstrumentFacilityAssociation")
                .SetCombinedPrimaryKey("PK_InstrumentFacilityAssociation", new Expression<Func<InstrumentFacilityAssociation, object>>[] { ua => ua.InstrumentId, ua => ua.FacilityId })
                .Get();

            // Add the created definition to the service dictionary; to make it accessible by the base class
            DatabaseTablesDictionary.Value.Add(typeof(InstrumentFacilityAssociation), instrumentFacilityAssociationTable);

            // Name, PresetTypeId, DeviceType and IsActive are marked as required.
            // ConfigurationBlob is given length int.MaxValue rather than a bounded size like the
            // 255 used for Name and Description.
            var instrumentMeasurementPresetTable = _instrumentMeasurementPresetSchemaDefinitionService
                .CreateTableUsingPropertyNames("InstrumentMeasurementPreset")
                .SetPrimaryKey("PK_InstrumentMeasurementPreset", x => x.Id)
                .MapColumnIsRequired(pc => pc.Name, true)
                .MapColumnIsRequired(pc => pc.PresetTypeId, true)
                .MapColumnIsRequired(pc => pc.DeviceType, true)
                .MapColumnIsRequired(pc => pc.IsActive, true)
                .MapColumnDataLength(pc => pc.Name, 255)
                .MapColumnDataLength(pc => pc.Description, 255)
                .MapColumnDataLength(pc => pc.ConfigurationBlob, int.MaxValue)
                .Get();

            // This is the last of the four tables added before the flag is set.
            DatabaseTablesDictionary.Value.Add(typeof(InstrumentMeasurementPreset), instrumentMeasurementPresetTable);

            // The flag is set only after all four definitions have been added. If any builder or
            // Add throws, the flag stays false, and a later call runs all four builds again from
            // the start.
            _isInitialized = true;
        }
    }
}
