/*
 * Registers the instrument-management services with the type registration service the caller
 * passes in, each as a lifetime-scoped mapping from a contract interface to its implementation.
 * The registrations cover message-id information for instruments and for measurement presets,
 * loading, saving and deleting of instruments and presets, Algo and QScreen configuration
 * settings, the mapping of application systems to device platforms, and transducer information.
 * QScreen preset seeding registers its own types through a separate registration class, called
 * partway through. This method only makes registrations; it does not resolve or create any
 * service.
 */
using System;
using QuareVel.ApplicationManagement.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Infrastructure;
using QuareVel.InstrumentManagement.Contracts.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform;
using QuareVel.InstrumentManagement.Model.Platform.Algo;
using QuareVel.InstrumentManagement.Model.Platform.QScreen;
using QuareVel.InstrumentManagement.Services;
using QuareVel.InstrumentManagement.Services.Algo;
using QuareVel.InstrumentManagement.Services.MeasurementPresetSeeding.QScreen;
using QuareVel.InstrumentManagement.Services.QScreen;
using QuareVel.InstrumentManagement.Services.Transducers;
using QuareVel.IoC.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.TransducerManagement.Contracts.Services;

namespace QuareVel.InstrumentManagement
{
    /// <summary>
    ///     Class to register dependent projects.
    /// </summary>
    internal static class DependencyRegistrationInstrumentManagement
    {
        #region Methods

        /// <summary>
        ///     Register dependent assemblies.
        /// </summary>
        /// <param name="typeRegistrationService">An instance of <see cref="ITypeRegistrationService" />.</param>
        /// <exception cref="ArgumentNullException">If argument <paramref name="typeRegistrationService" /> has the value null.</exception>
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // The cast to object makes this a plain reference comparison against null.
            if (null == (object)typeRegistrationService)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // The same interface is registered twice, once for instruments and once for
            // measurement presets, and each call passes its own category id, which is the only
            // argument that tells the two apart.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideMessageIdInformationService, InstrumentManagementMessageIdInformationService>(
                InstrumentManagementMessageIds.CategoryId);

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideMessageIdInformationService, InstrumentMeasurementPresetMessageIdInformationService>(
                InstrumentMeasurementPresetMessageIds.CategoryId);

            // Instrument load, save and delete services are registered here together with the
            // instrument provider factory service, each mapped to a single implementation.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadInstrumentListService, LoadAllInstrumentService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveInstrumentService, SaveInstrumentService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteInstrumentService, DeleteInstrumentService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideInstrumentFactoryService, InstrumentProviderFactoryService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadInstrumentMeasurementPresetListService, LoadAllInstrumentMeasurementPresetService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveInstrumentMeasurementPresetService, SaveInstrumentMeasurementPresetService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteInstrumentMeasurementPresetService, DeleteInstrumentMeasurementPresetService>();

            // Algo:
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadConfigurationService<AlgoCommonSettings>, LoadAlgoCommonSettingsService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveConfigurationService<AlgoCommonSettings>, SaveAlgoCommonSettingsService>();

            // QScreen:
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadConfigurationService<QScreenConfigurationSettings>, LoadQScreenConfigurationSettingsService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveConfigurationService<QScreenConfigurationSettings>, SaveQScreenConfigurationSettingsService>();
            // Passes the same registration service on, so the QScreen seeding types are registered
            // in the same container as everything above.
            DependencyRegistrationMeasurementPresetSeedingQScreen.Register(typeRegistrationService);

            // Binds the platform-mapping contract, closed over ApplicationSystem and
            // ApplicationDevicePlatform, to ApplicationDevicePlatformSupportService, whose switch
            // returns an empty sequence for any system it does not name.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideApplicationBrandingApplicationDevicePlatformMappingService<ApplicationSystem, ApplicationDevicePlatform>, ApplicationDevicePlatformSupportService>();

            // Transducer names and generic transducer types, used by the ABR norm areas.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideTransducerInformationService, TransducerInformationService>();
        }

        #endregion Methods
    }
}
