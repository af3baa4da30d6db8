/*
 * Supplies the factory-default ABR measurement preset for the QScreen device as one pair of a
 * preset header and its settings. The preset name comes from the model's resource strings,
 * localized for the culture the caller passes, while every setting value is fixed in code. Each
 * call builds new objects, so a caller can change what it receives without affecting later calls.
 */
using QuareVel.InstrumentManagement.Contracts.Services.MeasurementPresetSeeding;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.QScreen;
using QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset;
using QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset.Abr;

namespace QuareVel.InstrumentManagement.Services.MeasurementPresetSeeding.QScreen
{
   /// <summary>
   /// Provides functionality to provide anna qscreen's ABR presets via a seeding initialization.
   /// </summary>
   /// <seealso cref="IProvideMeasurementPresetsSeedsService{TPresetConfigurationSet}" />
   internal class AnnaQScreenAbrMeasurementPresetsSeedsProviderService : IProvideMeasurementPresetsSeedsService<QScreenAbrPresetConfigurationSetting>
   {
      #region Fields

      private readonly System.Resources.ResourceManager _resourceManager;

      #endregion

      #region Constructor

      /// <summary>
      /// Initializes a new instance of the <see cref="AnnaQScreenAbrMeasurementPresetsSeedsProviderService" /> class.
      /// </summary>
      public AnnaQScreenAbrMeasurementPresetsSeedsProviderService()
      {
         // A missing resource manager makes construction fail, rather than the first Get call.
         _resourceManager = ModelResources.ResourceManager ?? throw new InvalidOperationException($"ResourceManager");
      }

      #endregion

      #region IProvideMeasurementPresetsSeedsService<QScreenAbrPresetConfigurationSetting> Members

      /// <inheritdoc cref="IProvideMeasurementPresetsSeedsService{TPresetConfigurationSet}.Get(System.Globalization.CultureInfo)" />
      public IEnumerable<(InstrumentMeasurementPreset presetHeader, QScreenAbrPresetConfigurationSetting presetSettings)> Get(System.Globalization.CultureInfo cultureInfo)
      {
        // The name is looked up for the requested culture. If that yields null, the same key is
        // looked up again without a culture, which uses the current UI culture. The ! only
        // silences the nullable warning, so a key missing in both lookups still leaves Name null.
        // The key text must match the resource entry exactly.
        return
        [
            (
               new InstrumentMeasurementPreset
               {
                  Name = _resourceManager.GetString("AnnaQScreenAbrMeasurementPresetsSeedsProviderService_DefaultMeasurementPresets_ABR35", cultureInfo) ?? _resourceManager.GetString("AnnaQScreenAbrMeasurementPresetsSeedsProviderService_DefaultMeasurementPresets_ABR35")!,
                  IsActive = true,
                  Category = 0
               },
               new QScreenAbrPresetConfigurationSetting
               {
                  Level = 35,
                  AutoStart = true,
                  MainsFrequencyConfiguration = InstrumentMainsFrequencyConfiguration.FiftyHz,
                  StimulusDuringPause = true,
                  AgeGroup = AgeGroupValues.Newborn
               })
        ];
      }

      #endregion
   }
}
