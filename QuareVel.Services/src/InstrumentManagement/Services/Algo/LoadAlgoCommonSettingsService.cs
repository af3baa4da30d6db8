/*
 * Reads the ALGO common settings of the instrument management component through a generic
 * system-configuration loader, which finds the stored entry by the component signature and a fixed
 * key. SaveAlgoCommonSettingsService writes with that same key field. Load and LoadAsync both pass
 * the call on, log any exception and rethrow it unchanged.
 */
using QuareVel.Configuration.Contracts.Services;
using QuareVel.InstrumentManagement.Model.Platform.Algo;
using QuareVel.Logger.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Contracts.Services;

namespace QuareVel.InstrumentManagement.Services.Algo
{
   /// <summary>
   /// Provides functionality to load the Algo common settings from the database.
   /// </summary>
   /// <seealso cref="AlgoCommonSettings" />
   /// <seealso cref="ILoadConfigurationService{AlgoCommonSettings}" />
   internal class LoadAlgoCommonSettingsService : ILoadConfigurationService<AlgoCommonSettings>
   {
      #region Static Fields and Constants

      /// <summary>
      /// Storage key shared with SaveAlgoCommonSettingsService. Changing its value moves both reads
      /// and writes to another entry, and settings stored under the old key are no longer read.
      /// </summary>
      internal static string ConfigurationSettingAlgoCommonConfiguration = "AlgoCommonConfiguration";

      #endregion

      #region Fields

      private readonly ILogger _logger;
      private readonly ILoadSystemConfigurationService<AlgoCommonSettings> _commonSystemConfigurationLoadService;

      #endregion

      #region Constructors

      /// <summary>
      /// Initializes a new instance of the <see cref="LoadAlgoCommonSettingsService" /> class.
      /// </summary>
      /// <param name="logFactoryService">The logger.</param>
      /// <param name="commonSystemConfigurationLoadService">A generic service to load a configuration from the database.</param>
      /// <exception cref="ArgumentNullException">If logger or commonSystemConfigurationLoadService is null.</exception>
      public LoadAlgoCommonSettingsService(
         ILogFactoryService logFactoryService,
         ILoadSystemConfigurationService<AlgoCommonSettings> commonSystemConfigurationLoadService)
      {
         // The log factory is checked first. The logger is created only after both arguments are
         // known to be non-null.
         if (logFactoryService is null)
         {
            throw new ArgumentNullException(nameof(logFactoryService));
         }

         _commonSystemConfigurationLoadService = commonSystemConfigurationLoadService ?? throw new ArgumentNullException(nameof(commonSystemConfigurationLoadService));
         _logger = logFactoryService.Create(Constants.LoggerName);
      }

      #endregion

      #region ILoadConfigurationService<AlgoCommonSettings> Members

      /// <inheritdoc cref="ILoadConfigurationService{AlgoCommonSettings}.Load" />
      public AlgoCommonSettings Load()
      {
         try
         {
            // The loader's result is handed back unchanged, with no default or validation added
            // here.
            var result = _commonSystemConfigurationLoadService.Load(Signatures.ComponentInstrumentManagement, ConfigurationSettingAlgoCommonConfiguration);

            return result;
         }
         catch (Exception e)
         {
            _logger.Error(e, "Failure while loading ALGO common configuration.");

            // throw; keeps the original exception and stack trace, so callers catch the same
            // failure that was logged.
            throw;
         }
      }

      /// <inheritdoc cref="ILoadConfigurationService{AlgoCommonSettings}.LoadAsync" />
      public async Task<AlgoCommonSettings> LoadAsync(CancellationToken cancellationToken)
      {
         try
         {
            // The token is passed straight to the loader. A cancellation exception also lands in
            // the catch and is logged as a load failure before being rethrown.
            var result = await _commonSystemConfigurationLoadService.LoadAsync(Signatures.ComponentInstrumentManagement, ConfigurationSettingAlgoCommonConfiguration, cancellationToken);

            return result;
         }
         catch (Exception e)
         {
            _logger.Error(e, "Failure while loading ALGO common configuration.");

            throw;
         }
      }

      #endregion
   }
}
