/*
 * Copies the database file of a VistaDB data store into a target folder, in a blocking and an
 * awaitable form. Both methods load the store's connection information and accept it only when its
 * provider id matches the VistaDB signature and it has a connection string. They then read the
 * database file path from that connection string and copy the file only if it exists. Rejected or
 * incomplete input gives false; an exception during parsing or copying is logged and rethrown,
 * unlike the pack service, which swallows its failures. The connection-information service is
 * fixed once, at construction, from the current storage type.
 */
using QuareVel.AdoNetCore.VistaDb.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Threading;
using System.Threading.Tasks;
using VistaDB.Provider;

namespace QuareVel.AdoNetCore.VistaDb.Services.Maintenance
{
    /// <summary>
    /// Vista DB implementation for <see cref="IProvideLocalDataStoreFileBackupService"/>
    /// </summary>
    internal class VistaDbDataStoreFileBackupService : IProvideLocalDataStoreFileBackupService
    {
        private readonly ILogger _logger;
        private readonly IProvideFileSystemOperationsService _fileSystemOperationService;
        /// <summary>
        /// Resolved in the constructor for the storage type returned at that time and reused for
        /// every backup.
        /// </summary>
        private readonly IProvideDataStoreConnectionInformationService _dataStoreConnectionInformationService;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="logFactoryService">Logger creation dependency</param>
        /// <param name="typeResolverService">DI</param>
        /// <param name="dataStoreStorageTypeService">Service to determine the currently used DataStore.</param>
        /// <param name="fileSystemOperationService">DI</param>
        public VistaDbDataStoreFileBackupService(
            ILogFactoryService logFactoryService,
            ITypeResolverService typeResolverService,
            IProvideConnectionInformationStorageTypeService dataStoreStorageTypeService,
            IProvideFileSystemOperationsService fileSystemOperationService)
        {
            if (typeResolverService == null)
            {
                throw new ArgumentNullException(nameof(typeResolverService));
            }

            if (dataStoreStorageTypeService == null)
            {
                throw new ArgumentNullException(nameof(dataStoreStorageTypeService));
            }

            _fileSystemOperationService = fileSystemOperationService ?? throw new ArgumentNullException(nameof(fileSystemOperationService));
            // Get() is called once here, so later changes to the storage type do not reach this
            // instance.
            _dataStoreConnectionInformationService = typeResolverService.Resolve<IProvideDataStoreConnectionInformationService>(dataStoreStorageTypeService.Get());
            _logger = logFactoryService.Create(AdoNetCoreVistaDbConstants.LoggerName);
        }

        /// <inheritdoc />
        public bool TryBackup(Guid dataStoreId, string targetFolder)
        {
            // Load connection information
            var connectionInformation = _dataStoreConnectionInformationService.Load(dataStoreId);
            // If no information is loaded, ProviderId is null and differs from the signature, so
            // the check short-circuits before ConnectionString is read from a null object.
            if (connectionInformation?.ProviderId != VistaDbServiceRegistrations.VistaDbSignature ||
                string.IsNullOrWhiteSpace(connectionInformation.ConnectionString))
            {
                return false;
            }

            // Try to resolve file path from connection string
            try
            {
                // The builder parses the connection string; its DataSource is taken as the path of
                // the database file to copy.
                var connectionStringBuilder = new VistaDBConnectionStringBuilder(connectionInformation.ConnectionString);
                var sourceFilePath = connectionStringBuilder.DataSource;

                // Validate file path
                if (string.IsNullOrWhiteSpace(sourceFilePath) || !_fileSystemOperationService.DoesFileExist(sourceFilePath))
                {
                    // A blank path or a file that does not exist is reported as false without
                    // logging, not as an error.
                    return false;
                }

                // Copy the file to the backup location
                _fileSystemOperationService.CopyFile(sourceFilePath, targetFolder);

                // True means only that the copy call returned without an exception.
                return true;
            }
            catch (Exception e)
            {
                // The exception is logged with the store id and then rethrown unchanged. Errors
                // from Load above lie outside this try, so they propagate without this log entry.
                _logger.Error(e, $"Failure while creating backup for data store {dataStoreId}.");
                throw;
            }
        }

        /// <inheritdoc />
        public async Task<bool> TryBackupAsync(Guid dataStoreId, string targetFolder, CancellationToken cancellationToken)
        {
            // Load connection information
            var connectionInformation = _dataStoreConnectionInformationService.Load(dataStoreId);
            // Same acceptance rule as TryBackup: a matching provider id and a non-blank connection
            // string, with the null check short-circuiting first.
            if (connectionInformation?.ProviderId != VistaDbServiceRegistrations.VistaDbSignature ||
                string.IsNullOrWhiteSpace(connectionInformation.ConnectionString))
            {
                return false;
            }

            // Try to resolve file path from connection string
            try
            {
                // Parsing works the same as in the synchronous method; only the copy below is
                // awaited.
                var connectionStringBuilder = new VistaDBConnectionStringBuilder(connectionInformation.ConnectionString);
                var sourceFilePath = connectionStringBuilder.DataSource;

                // Validate file path
                if (string.IsNullOrWhiteSpace(sourceFilePath) || !_fileSystemOperationService.DoesFileExist(sourceFilePath))
                {
                    return false;
                }

                // Copy the file to the backup location
                await _fileSystemOperationService.CopyFileAsync(sourceFilePath, targetFolder, cancellationToken);

                return true;
            }
            catch (Exception e)
            {
                // An exception from the copy, whatever its type, is logged with an "(async)"
                // marker and rethrown, so callers must still handle it.
                _logger.Error(e, $"Failure while creating backup for data store {dataStoreId} (async).");
                throw;
            }
        }
    }
}
