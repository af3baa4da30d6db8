using QuareVel.Configuration.Contracts.Services;
using QuareVel.InstrumentManagement.Model.Platform.Algo;
using QuareVel.Logger.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Contracts.Services;

namespace QuareVel.InstrumentManagement.Services.Algo
{
   /// <summary>
   /// Provides functionality to save the Algo common settings to the database.
   /// </summary>
   /// <seealso cref="AlgoCommonSettings" />
   /// <seealso cref="ISaveConfigurationService{TSettings}" />
   internal class SaveAlgoCommonSettingsService : ISaveConfigurationService<AlgoCommonSettings>
   {
      #region Fields

      private readonly ILogger _logger;
      private readonly ISaveSystemConfigurationService<AlgoCommonSettings> _commonSystemConfigurationSaveService;

      #endregion

      #region Constructors

      /// <summary>
      /// Initializes a new instance of the <see cref="SaveAlgoCommonSettingsService" /> class.
      /// </summary>
      /// <param name="logFactoryService">The logger.</param>
      /// <param name="commonSystemConfigurationSaveService">A generic service to save a configuration to the database.</param>
      /// <exception cref="ArgumentNullException">If logger or commonSystemConfigurationSaveService is null.</exception>
      public SaveAlgoCommonSettingsService(
         ILogFactoryService logFactoryService,
         ISaveSystemConfigurationService<AlgoCommonSettings> commonSystemConfigurationSaveService)
      {
         if (logFactoryService is null)
         {
            throw new ArgumentNullException(nameof(logFactoryService));
         }

         // A null save service is rejected before the logger is created.
         _commonSystemConfigurationSaveService = commonSystemConfigurationSaveService ?? throw new ArgumentNullException(nameof(commonSystemConfigurationSaveService));
         _logger = logFactoryService.Create(Constants.LoggerName);
      }

      #endregion

      #region ISaveConfigurationService<AlgoCommonSettings> Members

      /// <inheritdoc cref="ISaveConfigurationService{AlgoCommonSettings}.Save" />
      /// <exception cref="InvalidOperationException">
      /// Is throwed if the service will invoked fires the save command and the state cannot be exported to the database.
      /// </exception>
      public void Save(AlgoCommonSettings algoCommonSettings)
      {
         try
         {
            // The load service's key is used so that saved settings are the ones read back; an
            // existing entry is replaced.
            _commonSystemConfigurationSaveService.AddOrUpdateSystemConfiguration(Signatures.ComponentInstrumentManagement, LoadAlgoCommonSettingsService.ConfigurationSettingAlgoCommonConfiguration, algoCommonSettings);
         }
         catch (Exception e)
         {
            // The failure is logged with its exception, and the bare throw below keeps the
            // original stack trace.
            _logger.Error(e, "Failure while saving ALGO common configuration.");

            throw;
         }
      }

      #endregion
   }
}
