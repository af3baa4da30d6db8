/*
 * Reads the QScreen configuration settings of the instrument management component through a
 * generic system-configuration loader, which finds the stored entry by the component signature and
 * a fixed key. SaveQScreenConfigurationSettingsService writes with the same key field, so the two
 * classes share one entry. The synchronous and asynchronous loads behave alike: they pass the call
 * on, log any exception and rethrow it unchanged.
 */
using QuareVel.Configuration.Contracts.Services;
using QuareVel.InstrumentManagement.Model.Platform.QScreen;
using QuareVel.Logger.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Contracts.Services;

namespace QuareVel.InstrumentManagement.Services.QScreen
{
   /// <summary>
   /// Provides functionality to load the QScreen configuration settings from the database.
   /// </summary>
   /// <seealso cref="QScreenConfigurationSettings" />
   /// <seealso cref="ILoadConfigurationService{QScreenConfigurationSettings}" />
   public class LoadQScreenConfigurationSettingsService : ILoadConfigurationService<QScreenConfigurationSettings>
   {
      #region Static Fields and Constants

      /// <summary>
      /// Shared storage key. Being readonly, it cannot be reassigned at run time. Changing the
      /// literal moves both loading and saving to another entry, and settings stored under the old
      /// key are no longer read.
      /// </summary>
      internal static readonly string QScreenConfigurationSettingsKey = "QScreenConfigurationSettings";

      #endregion

      #region Fields

      private readonly ILogger _logger;
      private readonly ILoadSystemConfigurationService<QScreenConfigurationSettings> _commonSystemConfigurationLoadService;

      #endregion

      #region Constructors

      /// <summary>
      /// Initializes a new instance of the <see cref="LoadQScreenConfigurationSettingsService" /> class.
      /// </summary>
      /// <param name="logFactoryService">The logger.</param>
      /// <param name="commonSystemConfigurationLoadService">A generic service to load a configuration from the database.</param>
      /// <exception cref="ArgumentNullException">If logger or commonSystemConfigurationLoadService is null.</exception>
      public LoadQScreenConfigurationSettingsService(
         ILogFactoryService logFactoryService,
         ILoadSystemConfigurationService<QScreenConfigurationSettings> commonSystemConfigurationLoadService)
      {
         // Arguments are checked in order, log factory first. The logger is created only once both
         // arguments are present.
         if (logFactoryService is null)
         {
            throw new ArgumentNullException(nameof(logFactoryService));
         }

         _commonSystemConfigurationLoadService = commonSystemConfigurationLoadService ?? throw new ArgumentNullException(nameof(commonSystemConfigurationLoadService));
         _logger = logFactoryService.Create(Constants.LoggerName);
      }

      #endregion

      #region ILoadConfigurationService<QScreenConfigurationSettings> Members

      /// <inheritdoc cref="ILoadConfigurationService{QScreenConfigurationSettings}.Load" />
      public QScreenConfigurationSettings Load()
      {
         try
         {
            // The loaded value is returned exactly as the loader produced it, with no default or
            // validation applied here.
            var result = _commonSystemConfigurationLoadService.Load(Signatures.ComponentInstrumentManagement, QScreenConfigurationSettingsKey);

            return result;
         }
         catch (Exception e)
         {
            _logger.Error(e, "Failure while loading QSCREEN configuraiton settings.");

            // throw; rethrows the original exception with its stack trace. The log entry is added
            // on the way, and callers still handle the same failure.
            throw;
         }
      }

      /// <inheritdoc cref="ILoadConfigurationService{QScreenConfigurationSettings}.LoadAsync" />
      public async Task<QScreenConfigurationSettings> LoadAsync(CancellationToken cancellationToken)
      {
         try
         {
            // The cancellation token is passed straight to the loader. A resulting
            // OperationCanceledException also lands in the catch and is logged as a failure before
            // being rethrown.
            var result = await _commonSystemConfigurationLoadService.LoadAsync(Signatures.ComponentInstrumentManagement, QScreenConfigurationSettingsKey, cancellationToken);

            return result;
         }
         catch (Exception e)
         {
            _logger.Error(e, "Failure while loading QSCREEN configuraiton settings.");

            throw;
         }
      }

      #endregion
   }
}
