namespace QuareVel.DataAccessLayer.Tsql.Schemas;

using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.DatabaseSynchronizationManagement.Model;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
///     Task = To provides all sub schema information services.
/// </summary>
internal class ConfigurationsSchemaInformationService : ProvideSchemaInformationServiceBase
{
    private readonly ICreateDatabaseSchemaDefinitionService<DatabaseSynchronization> _databaseSchemaDefinitionService;
    /// <summary>
    /// The child schema services are fixed in the constructor; their tables are merged into this
    /// dictionary during Initialize.
    /// </summary>
    private readonly List<IProvideSchemaInformationService> _children;
    private bool _isInitialized;
    private readonly object _isInitializedLocker = new object();

    /// <summary>
    ///     Creates an instance of <see cref="ConfigurationsSchemaInformationService" />.
    /// </summary>
    /// <param name="databaseSchemaDefinitionService">
    ///     The service to provide column and table definition to manage <see cref="DatabaseSynchronization"/> table.
    /// </param>
    /// <param name="raceTypeSchemaInformationService">
    ///     The service to provide column and table definition for RaceType table.
    /// </param>
    /// <param name="nurseryTypeSchemaInformationService">
    ///     The service to provide column and table definition for NurseryType table.
    /// </param>
    /// <param name="instrumentSchemaInformationService">
    ///     The service to provide column and table definition for Instrument, InstrumentCounter, Geozone tables.
    /// </param>
    /// <param name="resourceSetsSchemaInformationService">
    ///     The service to provide column and table definition for ResourceSets table.
    /// </param>
    /// <param name="dataExchangeSchemaInformationService">
    ///     The service to provide column and table definition for DataExchangeConfigurationPreset table.
    /// </param>
    /// <param name="riskIndicatorSchemaInformationService">
    ///     The service to provide column and table definition for RiskIndicator table.
    /// </param>
    /// <param name="userAndProfileSchemaInformationService">
    ///     The service to provide column and table definition for User, UserProfile table.
    /// </param>
    /// <param name="siteAndFacilitySchemaInformationService">
    ///     The service to provide column and table definition for Site, Facility table.
    /// </param>
    /// <param name="systemConfigurationSchemaInformationService">
    ///     The service to provide column and table definition for SystemConfiguration table.
    /// </param>
    /// <param name="predefinedCommentSchemaInformationService">
    ///     The service to provide column and table definition for PredefinedComment table.
    /// </param>
    /// <param name="predefinedTagSchemaInformationService">
    ///     The service to provide column and table definition for PredefinedTag table.
    /// </param>
    /// <param name="patientManagementSchemaInformationService">
    ///     Tge service to provide column and table definition for PatientManagementConfigurations table.
    /// </param>
    /// <param name="jobExecutionInformationSchemaInformationService">
    ///     The service to provide column and table definition for JobExecutionInformation table.
    /// </param>
    public ConfigurationsSchemaInformationService(
        ICreateDatabaseSchemaDefinitionService<DatabaseSynchronization> databaseSchemaDefinitionService,
        RaceTypeSchemaInformationService raceTypeSchemaInformationService,
        NurseryTypeSchemaInformationService nurseryTypeSchemaInformationService,
        InstrumentSchemaInformationService instrumentSchemaInformationService,
        ResourceSetsSchemaInformationService resourceSetsSchemaInformationService,
        DataExchangeSchemaInformationService dataExchangeSchemaInformationService,
        RiskIndicatorSchemaInformationService riskIndicatorSchemaInformationService,
        UserAndProfileSchemaInformationService userAndProfileSchemaInformationService,
        SiteAndFacilitySchemaInformationService siteAndFacilitySchemaInformationService,
        SystemConfigurationSchemaInformationService systemConfigurationSchemaInformationService,
        PredefinedCommentSchemaInformationService predefinedCommentSchemaInformationService,
        PredefinedTagSchemaInformationService predefinedTagSchemaInformationService,
        PatientManagementConfigurationSchemaInformationService patientManagementSchemaInformationService,
        JobExecutionInformationSchemaInformationService jobExecutionInformationSchemaInformationService)
    {
        if (databaseSchemaDefinitionService is null)
        {
			throw new ArgumentNullException(nameof(databaseSchemaDefinitionService));
		}

        if (raceTypeSchemaInformationService is null)
        {
			throw new ArgumentNullException(nameof(raceTypeSchemaInformationService));
		}

        if (nurseryTypeSchemaInformationService is null)
        {
			throw new ArgumentNullException(nameof(nurseryTypeSchemaInformationService));
		}

        if (instrumentSchemaInformationService is null)
        {
			throw new ArgumentNullException(nameof(instrumentSchemaInformationService));
		}

        if (resourceSetsSchemaInformationService is null)
        {
			throw new ArgumentNullException(nameof(resourceSetsSchemaInformationService));
		}

        if (dataExchangeSchemaInformationService is null)
        {
			throw new ArgumentNullException(nameof(dataExchangeSchemaInformationService));
		}

        if (riskIndicatorSchemaInformationService is null)
        {
			throw new ArgumentNullException(nameof(riskIndicatorSchemaInformationService));
		}

        if (userAndProfileSchemaInformationService is null)
        {
			throw new ArgumentNullException(nameof(userAndProfileSchemaInformationService));
		}

        if (siteAndFacilitySchemaInformationService is null)
        {
			throw new ArgumentNullException(nameof(siteAndFacilitySchemaInformationService));
		}

        if (systemConfigurationSchemaInformationService is null)
        {
			throw new ArgumentNullException(nameof(systemConfigurationSchemaInformationService));
		}

        if (predefinedCommentSchemaInformationService is null)
        {
			throw new ArgumentNullException(nameof(predefinedCommentSchemaInformationService));
        }
        
		if (predefinedTagSchemaInformationService is null)
        {
			throw new ArgumentNullException(nameof(predefinedTagSchemaInformationService));
		}

        if (patientManagementSchemaInformationService is null)
        {
            throw new ArgumentNullException(nameof(patientManagementSchemaInformationService));
        }

        if (jobExecutionInformationSchemaInformationService is null)
        {
            throw new ArgumentNullException(nameof(jobExecutionInformationSchemaInformationService));
        }

        // The synchronization table is built here directly rather than through a child service.
        _databaseSchemaDefinitionService = databaseSchemaDefinitionService;
        // The list order sets the order in which the children's tables are added during
        // Initialize.
        this._children = new List<IProvideSchemaInformationService>(
        [
            raceTypeSchemaInformationService,
            nurseryTypeSchemaInformationService,
            instrumentSchemaInformationService,
            resourceSetsSchemaInformationService,
            dataExchangeSchemaInformationService,
            riskIndicatorSchemaInformationService,
            userAndProfileSchemaInformationService,
            siteAndFacilitySchemaInformationService,
            systemConfigurationSchemaInformationService,
            predefinedCommentSchemaInformationService,
            predefinedTagSchemaInformationService,
            patientManagementSchemaInformationService,
            jobExecutionInformationSchemaInformationService
        ]);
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
            if (_isInitialized is true)
            {
                return;
            }

            // The DatabaseSynchronization table is added first, so a child that also exposes that
            // type would make the later Add throw.
            var databaseSynchronizationTable = _databaseSchemaDefinitionService
                .CreateTableUsingPropertyNames("DatabaseSynchronization")
                .SetPrimaryKey("PK_DatabaseSynchronization", s => s.Id)
                .Get();
            DatabaseTablesDictionary.Value.Add(typeof(DatabaseSynchronization), databaseSynchronizationTable);

            // Enumerating each child runs its own initialization. SelectMany is lazy, so this work
            // happens inside the loop below, while the lock is still held.
            var databaseTables = _children.SelectMany(child =>
            {
                return child.Select(kvp => kvp);
            });

            foreach (var kvp in databaseTables)
            {
                // Entries with a null type key are skipped.
                if ((kvp.Key == default(Type)) is false)
                {
                    // Add throws if two children register the same type; tables added before the
                    // throw stay in the dictionary and the flag stays false.
                    DatabaseTablesDictionary.Value.Add(kvp.Key, kvp.Value);
                }
            }

            // The flag is set only after every child's tables have been merged.
            _isInitialized = true;
        }
    }
}
