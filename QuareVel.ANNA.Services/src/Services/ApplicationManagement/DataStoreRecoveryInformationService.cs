/*
 * Keeps two marker files in the machine TEMP folder to tell whether a data store recovery should
 * be offered. One file is created when recovery is recommended, and the other exists while the
 * application reports itself running. Recovery counts as recommended if either file is present, so
 * a running marker that was never removed also triggers it. Every public member first calls
 * Initialize, which builds both paths once under a lock. Every member catches, logs and swallows
 * its own exceptions, and the getters return false on failure.
 */
using QuareVel.ANNA.Services.Contracts.ApplicationManagement;
using QuareVel.ANNA.Services.Model;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.FileSystem;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System;
using System.IO;

namespace QuareVel.ANNA.Services.Services.ApplicationManagement
{
    /// <inheritdoc cref="IProvideDataStoreRecoveryInformationService" />
    internal class DataStoreRecoveryInformationService : IProvideDataStoreRecoveryInformationService
    {
        #region Private Members

        /// <summary>
        /// Together with the application system name and FileExtension, forms the recommendation
        /// marker file name, e.g. &lt;TEMP&gt;\&lt;system&gt;_RecoverDBRecommendation.lck.
        /// </summary>
        private const string RecommendationFileSuffix = @"RecoverDBRecommendation";

        private const string ApplicationRunningFileSuffix = @"ApplicationRunning";

        private const string FileExtension = @"lck";

        private readonly QuareVel.Logger.Contracts.Services.ILogger _logger;

        private readonly QuareVel.FileSystem.Contracts.Services.IProvideFileSystemOperationsService _fileSystemOperationService;

        private readonly IApplicationSystemInformationService _applicationSystemInformationService;

        /// <summary>
        /// Null until Initialize succeeds, and left null when the machine TEMP variable is missing;
        /// every member checks the paths it uses for blank before touching the file system.
        /// </summary>
        private string _recommendationCheckFilePath;

        private string _applicationRunningCheckFilePath;

        private readonly object _initializationLocker = new object();

        /// <summary>
        /// Set only after both paths are built, so a missing TEMP variable leaves it false and
        /// Initialize tries again on the next call.
        /// </summary>
        private bool _isInitialized;

        #endregion

        #region CTOR

        public DataStoreRecoveryInformationService(ILogFactoryService logFactoryService, IProvideFileSystemOperationsService fileSystemOperationService, IApplicationSystemInformationService applicationSystemInformationService)
        {
            if(logFactoryService == null)
                throw new ArgumentNullException(nameof(logFactoryService));
            _fileSystemOperationService = fileSystemOperationService ?? throw new ArgumentNullException(nameof(fileSystemOperationService));
            _applicationSystemInformationService = applicationSystemInformationService ?? throw new ArgumentNullException(nameof(applicationSystemInformationService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region Properties

        /// <inheritdoc />
        public bool IsRecoveryRecommended => CheckIsRecoveryRecommended();

        /// <inheritdoc />
        public bool IsApplicationRunning { get => GetApplicationRunning(); set => SetApplicationRunning(value); }

        #endregion

        #region Public Methods

        /// <inheritdoc />
        public void RecommendRecovery()
        {
            try
            {
                Initialize();
                
                // The marker is only the file's existence; File.Create makes an empty file or
                // truncates an existing one, and Dispose closes the handle at once so no lock is
                // held.
                if(!string.IsNullOrWhiteSpace(_recommendationCheckFilePath))
                    File.Create(_recommendationCheckFilePath).Dispose();
            }
            catch(Exception exception)
            {
                // Failures are only logged, so a caller cannot tell whether the marker was
                // written.
                _logger.Error(exception, "Failure in RecommendRecovery.");
            }
        }

        /// <inheritdoc />
        public void CleanRecommendation()
        {
            try
            {
                Initialize();
               
                // Both markers are removed, so neither IsRecoveryRecommended nor
                // IsApplicationRunning reports true until a marker is created again.
                if(!string.IsNullOrWhiteSpace(_recommendationCheckFilePath))
                    _fileSystemOperationService.DeleteFile(_recommendationCheckFilePath, false);

                if(!string.IsNullOrWhiteSpace(_applicationRunningCheckFilePath))
                    _fileSystemOperationService.DeleteFile(_applicationRunningCheckFilePath, false);

            }
            catch(Exception exception)
            {
                _logger.Error(exception, "Failure in CleanRecommendation.");
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Checks is recovery recommended by checking recommendation check file.
        /// </summary>
        /// <returns>True if check file exists, otherwise false.</returns>
        private bool CheckIsRecoveryRecommended()
        {
            try
            {
                Initialize();

                // Both paths must be non-blank; then either file alone gives true, e.g. a running
                // marker left from a run that never set IsApplicationRunning to false.
                return !string.IsNullOrWhiteSpace(_recommendationCheckFilePath) && 
                    !string.IsNullOrWhiteSpace(_applicationRunningCheckFilePath) &&                
                (_fileSystemOperationService.DoesFileExist(_recommendationCheckFilePath)
                || _fileSystemOperationService.DoesFileExist(_applicationRunningCheckFilePath));
            }
            catch(Exception exception)
            {
                _logger.Error(exception, "Failure in CheckRecoveryRecommended.");
                // Returning false on error means a failure to read the markers is treated as no
                // recovery needed.
                return false;
            }
        }

        /// <summary>
        /// Gets is application running by application running check file.
        /// </summary>
        /// <returns>True if check file exists, otherwise false.</returns>
        private bool GetApplicationRunning()
        {
            try
            {
                Initialize();

                return !string.IsNullOrWhiteSpace(_applicationRunningCheckFilePath) &&
                _fileSystemOperationService.DoesFileExist(_applicationRunningCheckFilePath);
            }
            catch(Exception exception)
            {
                _logger.Error(exception, "Failure in GetApplicationRunning.");
                return false;
            }
        }

        /// <summary>
        /// Sets is application running check file.
        /// </summary>
        /// <param name="isApplicationRunning">Specify the value of application running value.</param> 
        private void SetApplicationRunning(bool isApplicationRunning)
        {
            try
            {
                Initialize();

                if(string.IsNullOrWhiteSpace(_applicationRunningCheckFilePath))
                    return;

                // Setting true creates the running marker only if absent, and setting false
                // deletes it only if present, so repeated sets with the same value do nothing
                // more.
                if(isApplicationRunning)
                {
                    if(!_fileSystemOperationService.DoesFileExist(_applicationRunningCheckFilePath))
                        File.Create(_applicationRunningCheckFilePath).Dispose();
                }
                else
                {
                    if(_fileSystemOperationService.DoesFileExist(_applicationRunningCheckFilePath))
                        _fileSystemOperationService.DeleteFile(_applicationRunningCheckFilePath, false);
                }
            }
            catch(Exception exception)
            {
                // As in the other members, the exception is logged and not rethrown.
                _logger.Error(exception, "Failure in SetApplicationRunning.");             
            }
        }

        /// <summary>
        /// Initializes all required fields.
        /// </summary>
        private void Initialize()
        {   
            // Speed up (Run before lock so parallel requests do not have to bypass locking burden)
            if(_isInitialized) return;

            // Take initialization lock
            lock(_initializationLocker)
            {
                // Validate again (Parallel request might be finished while waiting)
                if(_isInitialized) return;
              
                //Get windows default temp path in order to check that application and windows is same language settings so that path will be same
                var tempPath = Environment.GetEnvironmentVariable("TEMP", EnvironmentVariableTarget.Machine);

                // With no machine-level TEMP value, both paths stay null and _isInitialized stays
                // false, so all members act as if no marker exists and the variable is read again
                // on each call.
                if(tempPath == null)
                {
                    _recommendationCheckFilePath = null;
                    _applicationRunningCheckFilePath = null;                  
                    return;
                }
                
                // The machine-level variable is read instead of the process one, so every process
                // of the same application system on the machine builds the same path.
                _recommendationCheckFilePath = Path.Combine(tempPath, $@"{_applicationSystemInformationService.Get().ApplicationSystem}_{RecommendationFileSuffix}.{FileExtension}");
                _applicationRunningCheckFilePath = Path.Combine(tempPath, $@"{_applicationSystemInformationService.Get().ApplicationSystem}_{ApplicationRunningFileSuffix}.{FileExtension}");

                _isInitialized = true;
            }
        }

        #endregion
    }
}
