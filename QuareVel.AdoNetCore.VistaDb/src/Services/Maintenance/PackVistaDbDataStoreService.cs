/*
 * Packs a VistaDB data store and clears the lock files left beside its database file. TryPack
 * loads the store's connection information, opens a connection through the connection provider and
 * calls PackDatabase. It then deletes every file in the database's directory that matches the
 * lock-file pattern. Failures are logged and reported as false rather than thrown, and the
 * connection is closed on every exit path after it was opened. The connection-information service
 * is chosen once, in the constructor, from the storage type current at that moment.
 */
using QuareVel.AdoNetCore.VistaDb.Model;
using QuareVel.AdoNetCore.VistaDb.Services.Connection;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Data.Common;
using System.IO;
using VistaDB.Provider;

namespace QuareVel.AdoNetCore.VistaDb.Services.Maintenance
{
    /// <summary>
    ///  Implementation of the <see cref="IPackLocalDataStoreService"/> for VistaDB
    /// </summary>
    internal class PackVistaDbDataStoreService : IPackLocalDataStoreService
    {
        /// <summary>
        /// Extension of the lock files that TryPack deletes after packing, combined with the
        /// database file name into a search pattern.
        /// </summary>
        private const string VistaDbLockFileExtension = "lock";
        private readonly ILogger _logger;
        /// <summary>
        /// Resolved in the constructor for the storage type returned then; a later change of
        /// storage type does not affect this instance.
        /// </summary>
        private readonly IProvideDataStoreConnectionInformationService _provideDataStoreConnectionInformationService;
        private readonly IProvideFileSystemOperationsService _fileSystemOperationService;
        /// <summary>
        /// Supplies an already opened connection for a connection string; the connection is closed
        /// in TryPack's finally block.
        /// </summary>
        private readonly VistaDbConnectionProviderService _vistaDbConnectionProviderService;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="logFactoryService">Logger creation dependency</param>
        /// <param name="typeResolverService">DI</param>
        /// <param name="dataStoreStorageTypeService">Service to determine the currently used DataStore.</param>
        /// <param name="fileSystemOperationService">DI</param>
        /// <param name="vistaDbConnectionProviderService">DI</param>
        public PackVistaDbDataStoreService(
            ILogFactoryService logFactoryService,
            ITypeResolverService typeResolverService,
            IProvideConnectionInformationStorageTypeService dataStoreStorageTypeService,
            IProvideFileSystemOperationsService fileSystemOperationService,
            VistaDbConnectionProviderService vistaDbConnectionProviderService)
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
            // dataStoreStorageTypeService.Get() picks which registered connection-information
            // service is used, so both arguments must be non-null before this line.
            _provideDataStoreConnectionInformationService = typeResolverService.Resolve<IProvideDataStoreConnectionInformationService>(dataStoreStorageTypeService.Get());
            _vistaDbConnectionProviderService = vistaDbConnectionProviderService;
            _logger = logFactoryService.Create(AdoNetCoreVistaDbConstants.LoggerName);
        }

        /// <inheritdoc />
        public bool TryPack(Guid dataStoreId)
        {
            VistaDBConnection openedConnection = null;
            try
            {
                // load connection information
                var connectionInformation = _provideDataStoreConnectionInformationService.Load(dataStoreId);
                // Missing connection information and a blank connection string both end the pack
                // with false before any connection is opened.
                if (string.IsNullOrWhiteSpace(connectionInformation?.ConnectionString))
                {
                    return false;
                }

                // resolve required connection instance and pack the database
                openedConnection = _vistaDbConnectionProviderService.GetOpen(connectionInformation.ConnectionString) as VistaDBConnection;
                // A connection that is not a VistaDBConnection fails the cast and yields null,
                // which is reported as false; the finally block then has nothing to close.
                if (openedConnection == null)
                {
                    return false;
                }

                // Packing runs on the open connection before any lock file is touched, so the lock
                // files are removed only after the pack has returned.
                openedConnection.PackDatabase(true);

                if (openedConnection.DataSource != null)
                {
                    var dbFileInfo = new FileInfo(openedConnection.DataSource);
                    if (dbFileInfo.DirectoryName != null)
                    {
                        // Example: a DataSource of data.vdb gives the pattern data.vdb$*.lock,
                        // searched in that file's directory.
                        var lockFiles = _fileSystemOperationService.GetFileNames(dbFileInfo.DirectoryName,
                            dbFileInfo.Name + "$*." + VistaDbLockFileExtension);
                        foreach (var lockFile in lockFiles)
                        {
                            // Each deletion has its own try, so one undeletable lock file is
                            // logged and the loop moves on to the rest without failing the pack.
                            try
                            {
                                _fileSystemOperationService.DeleteFile(lockFile, false);
                            }
                            catch (Exception e)
                            {
                                _logger.Error(e, "Failure while deleting VistaDb lock file \"" + lockFile + "\"");
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                // Any other failure, including one from PackDatabase, is logged with the store id
                // and turned into false instead of being thrown to the caller.
                _logger.Error(e, $"Failure while packing database for store \"{dataStoreId}\"");
                return false;
            }
            finally
            {
                // Runs after every return above as well as after an exception, so an opened
                // connection is closed whatever the outcome.
                openedConnection?.Close();
            }
        }
    }
}
