using QuareVel.Configuration.Contracts.Services;
using QuareVel.InstrumentManagement.Model.Platform.QScreen;
using QuareVel.Logger.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Contracts.Services;

namespace QuareVel.InstrumentManagement.Services.QScreen
{
   /// <summary>
   /// Provides functionality to save the QScreen configuration settings to the database.
   /// </summary>
   /// <seealso cref="QScreenConfigurationSettings" />
   /// <seealso cref="ISaveConfigurationService{TSettings}" />
   public class SaveQScreenConfigurationSettingsService : ISaveConfigurationService<QScreenConfigurationSettings>
   {
      #region Fields

      private readonly ILogger _logger;
      private readonly ISaveSystemConfigurationService<QScreenConfigurationSettings> _commonSystemConfigurationSaveService;

      #endregion

      #region Constructors

      /// <summary>
      /// Initializes a new instance of the <see cref="SaveQScreenConfigurationSettingsService" /> class.
      /// </summary>
      /// <param name="logFactoryService">The logger.</param>
      /// <param name="commonSystemConfigurationSaveService">A generic service to save a configuration to the database.</param>
      /// <exception cref="ArgumentNullException">If logger or commonSystemConfigurationSaveService is null.</exception>
      public SaveQScreenConfigurationSettingsService(
         ILogFactoryService logFactoryService,
         ISaveSystemConfigurationService<QScreenConfigurationSettings> commonSystemConfigurationSaveService)
      {
         // The factory is needed to create the logger, so it is rejected before any field is
         // assigned.
         if (logFactoryService is null)
         {
            throw new ArgumentNullException(nameof(logFactoryService));
         }

         // The save service is validated before the logger is created, so a null dependency never
         // leaves a half-built instance.
         _commonSystemConfigurationSaveService = commonSystemConfigurationSaveService ?? throw new ArgumentNullException(nameof(commonSystemConfigurationSaveService));
         _logger = logFactoryService.Create(Constants.LoggerName);
      }

      #endregion

      #region ISaveConfigurationService<QScreenConfigurationSettings> Members

      /// <inheritdoc cref="ISaveConfigurationService{QScreenConfigurationSettings}.Save" />
      /// <exception cref="InvalidOperationException">
      /// Is throwed if the service will invoked fires the save command and the state cannot be exported to the database.
      /// </exception>
      public void Save(QScreenConfigurationSettings qScreenConfigurationSettings)
      {
         try
         {
            // The write uses the load service's key, so a saved value is the one Load returns; an
            // existing entry is replaced rather than duplicated.
            _commonSystemConfigurationSaveService.AddOrUpdateSystemConfiguration(
               Signatures.ComponentInstrumentManagement,
               LoadQScreenConfigurationSettingsService.QScreenConfigurationSettingsKey,
               qScreenConfigurationSettings);
         }
         catch (Exception e)
         {
            // Any failure, whatever its type, is logged before being rethrown, so callers get both
            // the log entry and the original exception.
            _logger.Error(e, "Failure while saving QSCREEN configuration settings.");

            throw;
         }
      }

      #endregion
   }
}
