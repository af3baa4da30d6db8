/*
 * Registers the QScreen measurement-preset seed providers with the container, one provider per
 * preset settings type. A consumer that asks for the seeds of a given settings type then receives
 * the matching provider. All four registrations use the lifetime-scope form and the same
 * factory-default signature as their key.
 */
using QuareVel.InstrumentManagement.Contracts.Services.MeasurementPresetSeeding;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.QScreen;
using QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset;
using QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset.Abr;
using QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset.Aeps;
using QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset.Assr;
using QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset.Dpoae;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.InstrumentManagement.Services.MeasurementPresetSeeding.QScreen
{
   /// <summary>
   /// Provides functionality to register the dependencies for the <see cref="IProvideMeasurementPresetsSeedsService{TPresetConfigurationSet}" /> service.
   /// </summary>
   internal static class DependencyRegistrationMeasurementPresetSeedingQScreen
   {
      #region Methods

      /// <summary>
      /// Registers the service provided by this component.
      /// </summary>
      /// <param name="typeRegistrationService">The type registration service.</param>
      public static void Register(ITypeRegistrationService typeRegistrationService)
      {
         // A null registration service is rejected before any registration is attempted, so no
         // partial set of registrations is left behind.
         if (typeRegistrationService is null)
         {
            throw new ArgumentNullException(nameof(typeRegistrationService));
         }

         // The results of the try-registrations are discarded, so this method neither reports nor
         // reacts when one of them does not take effect. The ABR and ASSR providers registered
         // first and second have parameterless constructors and need no other dependencies.
         _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideMeasurementPresetsSeedsService<QScreenAbrPresetConfigurationSetting>, AnnaQScreenAbrMeasurementPresetsSeedsProviderService>(Signatures.FactoryDefaultSettings);
         _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideMeasurementPresetsSeedsService<QScreenAssrPresetConfigurationSetting>, AnnaQScreenAssrMeasurementPresetsSeedProviderService>(Signatures.FactoryDefaultSettings);
         _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideMeasurementPresetsSeedsService<QScreenAepsPresetConfigurationSetting>, AnnaQScreenAepsMeasurementPresetSeedProviderService>(Signatures.FactoryDefaultSettings);
         _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideMeasurementPresetsSeedsService<QScreenDpoaePresetConfigurationSetting>, AnnaQScreenDpoaeMeasurementPresetsSeedsProviderService>(Signatures.FactoryDefaultSettings);
      }

      #endregion
   }
}
