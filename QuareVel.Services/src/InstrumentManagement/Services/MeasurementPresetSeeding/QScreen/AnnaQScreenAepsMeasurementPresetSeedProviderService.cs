/*
 * Supplies the factory seed preset for one QScreen AEPS configuration: a header with a localized
 * name, paired with settings that carry both ABR and ASSR values. The constructor captures the
 * shared model resource manager. Get builds a new list on every call, naming the preset in the
 * requested culture and looking the name up again without a culture when the first lookup returns
 * null.
 */
using QuareVel.InstrumentManagement.Contracts.Services.MeasurementPresetSeeding;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.QScreen;
using QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset;
using QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset.Aeps;

namespace QuareVel.InstrumentManagement.Services.MeasurementPresetSeeding.QScreen
{
   /// <summary>
   /// Provides functionality to provide anna qscreen's AEPS presets via a seeding initialization.
   /// </summary>
   /// <seealso cref="IProvideMeasurementPresetsSeedsService{TPresetConfigurationSet}" />
   internal class AnnaQScreenAepsMeasurementPresetSeedProviderService : IProvideMeasurementPresetsSeedsService<QScreenAepsPresetConfigurationSetting>
   {
      #region Fields

      /// <summary>
      /// Read once at construction, so each Get call only performs the one or two string lookups
      /// for the name.
      /// </summary>
      private readonly System.Resources.ResourceManager _resourceManager;

      #endregion

      #region Constructor

      /// <summary>
      /// Initializes a new instance of the <see cref="AnnaQScreenAepsMeasurementPresetSeedProviderService" /> class.
      /// </summary>
      public AnnaQScreenAepsMeasurementPresetSeedProviderService()
      {
         // Same guard as the other providers, written out in full: the names cannot be localized
         // without the resource manager.
         if (ModelResources.ResourceManager is null)
         {
            // The message holds only the property name, and the throw happens while the container
            // builds the provider rather than on the first Get.
            throw new InvalidOperationException($"ResourceManager");
         }

         _resourceManager = ModelResources.ResourceManager;
      }

      #endregion

      #region IProvideMeasurementPresetsSeedsService<QScreenAepsPresetConfigurationSetting> Members

      /// <inheritdoc cref="IProvideMeasurementPresetsSeedsService{TPresetConfigurationSet}.Get(System.Globalization.CultureInfo)" />
      public IEnumerable<(InstrumentMeasurementPreset presetHeader, QScreenAepsPresetConfigurationSetting presetSettings)> Get(System.Globalization.CultureInfo cultureInfo)
      {
        // One active preset is returned. It sets ABR level 35 with the newborn age group and ASSR
        // level 35 with pass criterion 3 and measuring time 360. Unlike the ABR-only seed, it
        // turns StimulusDuringPause off.
        return
        [
            (
               new InstrumentMeasurementPreset
               {
                  Name = _resourceManager.GetString("AnnaQScreenAssrMeasurementPresetsSeedsProviderService_DefaultMeasurementPresets_AEPS3535", cultureInfo) ?? _resourceManager.GetString("AnnaQScreenAssrMeasurementPresetsSeedsProviderService_DefaultMeasurementPresets_AEPS3535")!,
                  IsActive = true,
                  Category = 0
               },
               new QScreenAepsPresetConfigurationSetting
               {
                  AutoStart = true,
                  MainsFrequencyConfiguration = InstrumentMainsFrequencyConfiguration.FiftyHz,
                  StimulusDuringPause = false,
                  AbrLevel = 35,
                  AbrAgeGroup = AgeGroupValues.Newborn,
                  AssrLevel = 35,
                  AssrPassCriterion = 3,
                  AssrMeasuringTime = 360
               }
            ),
        ];
      }

      #endregion
   }
}
