using System.Data;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.ContactAddresses;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.ContactAddresses;

/// <summary>
/// This class allows storing contact information into a MS SQL database which has been created using TSQL scripts.
/// </summary>
internal class AddContactAddressDataAccessService : IAddContactAddressDataAccessService
{
    #region Fields

    private readonly ILogger _logger;

    private readonly IProvideDateTimeInformation _dateTimeInformationService;

    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    #endregion

    #region Constructors

    /// <summary>
    /// Instantiates a new object of the type <see cref="AddContactAddressDataAccessService"/>.
    /// </summary>
    /// <param name="logFactoryService">An instance of the type <see cref="ILogFactoryService"/> used for creating logger objects.</param>
    /// <param name="dateTimeInformationService">An instance of the type <see cref="IProvideDateTimeInformation"/> used for getting date and time information.</param>
    /// <param name="dataStoreFactoryService">An instance of the type <see cref="IProvideDataStoreFactoryService"/> used for creating <see cref="IProvideDataStoreService"/> instances.</param>
    public AddContactAddressDataAccessService(ILogFactoryService logFactoryService, IProvideDateTimeInformation dateTimeInformationService, IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        if (logFactoryService == null)
            throw new ArgumentNullException(nameof(logFactoryService));
        _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion

    #region Methods

    /// <summary>
    /// The method adds a new contact address into the contact address store.
    /// <para>Please note: Missing ID and/or creation date values will be set to new values depending whether an ID and / or creation date value is provided.</para>
    /// </summary>
    /// <param name="contactAddress">An instance of the type <see cref="ContactAddress"/> that represents the contact address that shall be added.</param>
    public void Add(ContactAddress contactAddress)
    {
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            // An empty GUID counts as "no ID", so a new ID is generated. Any other value is kept,
            // and a duplicate ID then fails at the database on insert.
            contactAddress.Id = contactAddress.Id != Guid.Empty ? contactAddress.Id : Guid.NewGuid();
            // DateTime.MinValue counts as "not set", so the creation time becomes the current
            // time. Any other value the caller supplies is kept unchanged.
            contactAddress.Created = contactAddress.Created != DateTime.MinValue ? contactAddress.Created : _dateTimeInformationService.Now;
            // Modified is always overwritten with the current time. This value is what later
            // updates compare against for concurrency detection.
            contactAddress.Modified = _dateTimeInformationService.Now;

            // The fields are filled in before the command is built because the insert uses all
            // columns. The changes stay on the caller's object even if the insert fails.
            var command = GetDbCommand(databaseStoreService, contactAddress);

            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(command);
        }
        catch (Exception exception)
        {
            // The contactAddress parameter is dereferenced before any null check, so a null
            // argument throws a NullReferenceException here rather than an ArgumentNullException.
            _logger.Error(exception, $"Failure while storing new patient contact address with ID \"{contactAddress.Id}\" (sync).");
            throw;
        }
    }

    /// <summary>
    /// The method asynchronously adds a new contact address into the contact address store.
    /// <para>This method is the asynchronous variant of the <see cref="Add"/> method.</para>
    /// <para>Please note: Missing ID and/or creation date values will be set to new values depending whether an ID and / or creation date value is provided.</para>
    /// </summary>
    /// <param name="contactAddress">An instance of the type <see cref="ContactAddress"/> that represents the contact address that shall be added.</param>
    /// <param name="cancellationToken">An instance of the type <see cref="CancellationToken"/> used for cancelling the task.</param>
    /// <returns>An instance of the type <see cref="Task"/> suitable for awaiting the asynchronous operation.</returns>
    public async Task AddAsync(ContactAddress contactAddress, CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            // The ID and timestamp defaults are the same as in the synchronous Add method, so both
            // variants store identical values.
            contactAddress.Id = contactAddress.Id != Guid.Empty ? contactAddress.Id : Guid.NewGuid();
            contactAddress.Created = contactAddress.Created != DateTime.MinValue ? contactAddress.Created : _dateTimeInformationService.Now;
            contactAddress.Modified = _dateTimeInformationService.Now;

            var command = GetDbCommand(databaseStoreService, contactAddress);

            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(command, cancellationToken);
        }
        catch (Exception exception)
        {
            _logger.Error(exception, $"Failure while storing new patient contact address with ID \"{contactAddress.Id}\" (async).");
            throw;
        }
    }

    /// <summary>
    /// The method gets the <see cref="IDbCommand"/> to store a contact address into our backing storage.
    /// </summary>
    /// <param name="databaseStoreService">An instance of the type <see cref="IProvideDatabaseDataStoreService"/>.</param>
    /// <param name="contactAddress">An instance of the type <see cref="ContactAddress"/> that shall be stored.</param>
    /// <returns>The method returns an instance of the type <see cref="IDbCommand"/> that can be used for creating the contact address in our storage.</returns>
    private static IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, ContactAddress contactAddress)
    {
        if (databaseStoreService == null)
            throw new ArgumentNullException(nameof(databaseStoreService));
        if (contactAddress == null)
            throw new ArgumentNullException(nameof(contactAddress));

        var dataManipulationService = databaseStoreService.GetDataManipulationService<ContactAddress>();
        // All columns are written, including the ID and both timestamps that were just filled in.
        var command = dataManipulationService.UseAllColumns().GetInsertCommand(databaseStoreService, contactAddress);
        return command;
    }

    #endregion
}
