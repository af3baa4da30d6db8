/*
 * Supplies the factory-default ASSR measurement preset for the QScreen device as one preset header
 * paired with its settings. It follows the same shape as the ABR seed provider: the name is a
 * localized resource string and the settings are constants. Here the stimulus is off during pause,
 * and a pass criterion and a measuring time are set instead of an age group.
 */
using QuareVel.InstrumentManagement.Contracts.Services.MeasurementPresetSeeding;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.QScreen;
using QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset;
using QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset.Assr;

namespace QuareVel.InstrumentManagement.Services.MeasurementPresetSeeding.QScreen
{
   /// <summary>
   /// Provides functionality to provide anna qscreen's ASSR presets via a seeding initialization.
   /// </summary>
   /// <seealso cref="IProvideMeasurementPresetsSeedsService{TPresetConfigurationSet}" />
   internal class AnnaQScreenAssrMeasurementPresetsSeedProviderService : IProvideMeasurementPresetsSeedsService<QScreenAssrPresetConfigurationSetting>
   {
      #region Fields

      private readonly System.Resources.ResourceManager _resourceManager;

      #endregion

      #region Constructor

      /// <summary>
      /// Initializes a new instance of the <see cref="AnnaQScreenAssrMeasurementPresetsSeedProviderService" /> class.
      /// </summary>
      public AnnaQScreenAssrMeasurementPresetsSeedProviderService()
      {
         // Resolving the resource manager in the constructor makes a missing resource source fail
         // when the provider is created, not when presets are seeded.
         _resourceManager = ModelResources.ResourceManager ?? throw new InvalidOperationException($"ResourceManager");
      }

      #endregion

      #region IProvideMeasurementPresetsSeedsService<QScreenAssrPresetConfigurationSetting> Members

      /// <inheritdoc cref="IProvideMeasurementPresetsSeedsService{TPresetConfigurationSet}.Get(System.Globalization.CultureInfo)" />
      public IEnumerable<(InstrumentMeasurementPreset presetHeader, QScreenAssrPresetConfigurationSetting presetSettings)> Get(System.Globalization.CultureInfo cultureInfo)
      {
        // Name comes from the culture-specific string. If that returns null, it falls back to a
        // lookup without a culture. The key text, which reads SeedsProviderService, must match the
        // resource entry exactly, whatever the class is named. A fresh collection and fresh
        // objects are created on every call.
        return
        [
           (
               new InstrumentMeasurementPreset
               {
                  Name = _resourceManager.GetString("AnnaQScreenAssrMeasurementPresetsSeedsProviderService_DefaultMeasurementPresets_ASSR35", cultureInfo) ?? _resourceManager.GetString("AnnaQScreenAssrMeasurementPresetsSeedsProviderService_DefaultMeasurementPresets_ASSR35")!,
                  IsActive = true,
                  Category = 0
               },
               new QScreenAssrPresetConfigurationSetting
               {
                  Level = 35,
                  AutoStart = true,
                  MainsFrequencyConfiguration = InstrumentMainsFrequencyConfiguration.FiftyHz,
                  StimulusDuringPause = false,
                  PassCriterion = 3,
                  MeasuringTime = 360
               }
            ),
        ];
      }

      #endregion
   }
}
