/*
 * Supplies the factory seed presets for QScreen DPOAE measurements, each a preset header paired
 * with its configuration. The constructor captures the shared model resource manager. Get builds a
 * fresh list on every call and names each preset from its own resource key in the requested
 * culture. All entries share category 0, RetestFrequencies 0, MinLevel Off and Snr 9. DP55 sets L2
 * 55, L1 at L2Plus10, Frequecies 1500, 2000, 3000, 4000 and 6000, Incorporation_To_Target and
 * AutoStop on. DP_full keeps that L2 and L1 but adds 5000 to the list and turns AutoStop off.
 */
using QuareVel.InstrumentManagement.Contracts.Services.MeasurementPresetSeeding;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.QScreen;
using QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset;
using QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset.Dpoae;

namespace QuareVel.InstrumentManagement.Services.MeasurementPresetSeeding.QScreen
{
   /// <summary>
   /// Provides functionality to provide anna qscreen's DPOAE presets via a seeding initialization.
   /// </summary>
   /// <seealso cref="IProvideMeasurementPresetsSeedsService{TPresetConfigurationSet}" />
   internal class AnnaQScreenDpoaeMeasurementPresetsSeedsProviderService : IProvideMeasurementPresetsSeedsService<QScreenDpoaePresetConfigurationSetting>
   {
      #region Fields

      /// <summary>
      /// Every preset name is resolved through this manager, first with the requested culture and,
      /// only when that yields null, again without one, which uses the current UI culture. The
      /// three remaining seeds all use L1 at L2Plus5. DP55_2_5 pairs L2 55 with 2000, 3000, 4000
      /// and 5000, Criterion_3_Frequencies_at_3_Levels and AutoStop off. DP55_2_6 adds 6000 to that
      /// list and switches to Incorporation_To_Target with AutoStop on. DP50_2_5 keeps the DP55_2_5
      /// list and criterion, lowers L2 to 50 and turns AutoStop on.
      /// </summary>
      private readonly System.Resources.ResourceManager _resourceManager;

      #endregion

      #region Constructor

      /// <summary>
      /// Initializes a new instance of the <see cref="AnnaQScreenDpoaeMeasurementPresetsSeedsProviderService" /> class.
      /// </summary>
      public AnnaQScreenDpoaeMeasurementPresetsSeedsProviderService()
      {
         // Resolving the manager here makes a missing resource set fail while the container builds
         // the provider, with an InvalidOperationException whose message is only the property
         // name, instead of on the first Get. The readonly field then keeps this one manager for
         // the provider's lifetime. In Get, each PassCriterion is stored as its enum value cast to
         // short, so the configuration carries the number and not the enum type; a new criterion
         // needs its enum member to fit in a short.
         _resourceManager = ModelResources.ResourceManager ?? throw new InvalidOperationException($"ResourceManager");
      }

      #endregion

      #region IProvideMeasurementPresetsSeedsService<QScreenDpoaePresetConfigurationSetting> Members

      /// <inheritdoc cref="IProvideMeasurementPresetsSeedsService{TPresetConfigurationSet}.Get(System.Globalization.CultureInfo)" />
      public IEnumerable<(InstrumentMeasurementPreset presetHeader, QScreenDpoaePresetConfigurationSetting presetSettings)> Get(System.Globalization.CultureInfo cultureInfo)
      {
         // Five presets are seeded for this test type, and only the first is active; the others
         // are seeded in an inactive state.
         return
         [
            (
               new InstrumentMeasurementPreset
               {
                  Name = _resourceManager.GetString("AnnaQScreenDpoaeMeasurementPresetsSeedsProviderService_DefaultMeasurementPresets_DP55", cultureInfo) ?? _resourceManager.GetString("AnnaQScreenDpoaeMeasurementPresetsSeedsProviderService_DefaultMeasurementPresets_DP55")!,
                  IsActive = true,
                  Category = 0
               },
               new QScreenDpoaePresetConfigurationSetting
               {
                  L2 = 55,
                  L1 = L1Values.L2Plus10,
                  Frequecies = [1500, 2000, 3000, 4000, 6000],
                  RetestFrequencies = 0,
                  PassCriterion = (short)OutcomePassCriterionValues.Incorporation_To_Target,
                  AutoStop = true,
                  MinLevel = MinLevelValues.Off,
                  Snr = 9
               }
            ),
            (
               new InstrumentMeasurementPreset
               {
                  Name = _resourceManager.GetString("AnnaQScreenDpoaeMeasurementPresetsSeedsProviderService_DefaultMeasurementPresets_DP55_2_5", cultureInfo) ?? _resourceManager.GetString("AnnaQScreenDpoaeMeasurementPresetsSeedsProviderService_DefaultMeasurementPresets_DP55_2_5")!,
                  IsActive = false,
                  Category = 0
               },
               new QScreenDpoaePresetConfigurationSetting
               {
                  L2 = 55,
                  L1 = L1Values.L2Plus5,
                  Frequecies = [2000, 3000, 4000, 5000],
                  RetestFrequencies = 0,
                  PassCriterion = (short)OutcomePassCriterionValues.Criterion_3_Frequencies_at_3_Levels,
                  AutoStop = false,
                  MinLevel = MinLevelValues.Off,
                  Snr = 9
               }
            ),
            (
               new InstrumentMeasurementPreset
               {
                  Name = _resourceManager.GetString("AnnaQScreenDpoaeMeasurementPresetsSeedsProviderService_DefaultMeasurementPresets_DP55_2_6", cultureInfo) ?? _resourceManager.GetString("AnnaQScreenDpoaeMeasurementPresetsSeedsProviderService_DefaultMeasurementPresets_DP55_2_6")!,
                  IsActive = false,
                  Category = 0
               },
               new QScreenDpoaePresetConfigurationSetting
               {
                  L2 = 55,
                  L1 = L1Values.L2Plus5,
                  Frequecies = [2000, 3000, 4000, 5000, 6000],
                  RetestFrequencies = 0,
                  PassCriterion = (short)OutcomePassCriterionValues.Incorporation_To_Target,
                  AutoStop = true,
                  MinLevel = MinLevelValues.Off,
                  Snr = 9
               }
            ),
            (
               new InstrumentMeasurementPreset
               {
                  Name = _resourceManager.GetString("AnnaQScreenDpoaeMeasurementPresetsSeedsProviderService_DefaultMeasurementPresets_DP50_2_5", cultureInfo) ?? _resourceManager.GetString("AnnaQScreenDpoaeMeasurementPresetsSeedsProviderService_DefaultMeasurementPresets_DP50_2_5")!,
                  IsActive = false,
                  Category = 0
               },
               new QScreenDpoaePresetConfigurationSetting
               {
                  L2 = 50,
                  L1 = L1Values.L2Plus5,
                  Frequecies = [2000, 3000, 4000, 5000],
                  RetestFrequencies = 0,
                  PassCriterion = (short)OutcomePassCriterionValues.Criterion_3_Frequencies_at_3_Levels,
                  AutoStop = true,
                  MinLevel = MinLevelValues.Off,
                  Snr = 9
               }
            ),
            (
               new InstrumentMeasurementPreset
               {
                  Name = _resourceManager.GetString("AnnaQScreenDpoaeMeasurementPresetsSeedsProviderService_DefaultMeasurementPresets_DP_full", cultureInfo) ?? _resourceManager.GetString("AnnaQScreenDpoaeMeasurementPresetsSeedsProviderService_DefaultMeasurementPresets_DP_full")!,
                  IsActive = false,
                  Category = 0
               },
               new QScreenDpoaePresetConfigurationSetting
               {
                  L2 = 55,
                  L1 = L1Values.L2Plus10,
                  Frequecies = [1500, 2000, 3000, 4000, 5000, 6000],
                  RetestFrequencies = 0,
                  PassCriterion = (short)OutcomePassCriterionValues.Incorporation_To_Target, 
                  AutoStop = false,
                  MinLevel = MinLevelValues.Off,
                  Snr = 9
               }
            )
         ];
      }

      #endregion
   }
}
