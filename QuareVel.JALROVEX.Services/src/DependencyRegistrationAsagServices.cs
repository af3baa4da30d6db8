/*
 * Gathers the dependency registrations of the feature's sub-areas behind three public entry
 * points. Each entry point checks the container for null and then hands it to per-area
 * registration methods in the listed order. RegisterServices covers eight areas and then adds the
 * flash-data dump service itself. RegisterAnnaServices and RegisterDeviceApiServices each forward
 * to three areas' methods of the matching name. The entry points share no state, so a caller picks
 * whichever sets it needs.
 */
using QuareVel.IoC.Contracts.Services;
using QuareVel.JALROVEX.Services.Contracts.Diagnostic;
using QuareVel.JALROVEX.Services.Diagnostic;

namespace QuareVel.JALROVEX.Services;

/// <summary>
/// Registers default services for <i>ASAG.Services</i> feature.
/// </summary>
public static class DependencyRegistrationAsagServices
{
    /// <summary>
    /// Registers the Services.
    /// </summary>
    /// <param name="typeRegistrationService">The type registration container.</param>
    /// <exception cref="System.ArgumentNullException">typeRegistrationService</exception>
    public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
    {
        // Checked before any area sees the container, so a null argument throws before anything
        // has been registered.
        if (typeRegistrationService == null)
            throw new ArgumentNullException(nameof(typeRegistrationService));

        ApplicationManagement.DependencyRegistrationApplicationManagement.Register(typeRegistrationService);
        AudiologyTestManagement.DependencyRegistrationAudiologyTestManagement.Register(typeRegistrationService);
        DataExchange.DependencyRegistrationDataExchange.Register(typeRegistrationService);
        FileSystemManagement.DependencyRegistrationFileSystemManagement.Register(typeRegistrationService);
        FirmwareManagement.DependencyRegistrationFirmwareManagement.Register(typeRegistrationService);
        FlashDataManagement.DependencyRegistrationFlashDataManagement.Register(typeRegistrationService);
        PatientManagement.DependencyRegistrationPatientManagement.Register(typeRegistrationService);
        TransducerManagement.DependencyRegistrationTransducerManagement.Register(typeRegistrationService);

        // Registered after all the area calls; this dump service is the only type the class
        // registers directly rather than through an area.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDumpFlashDataService, DumpFlashDataService>();

    }

    /// <summary>
    /// Registers the Anna Services.
    /// </summary>
    /// <param name="typeRegistrationService">The type registration container.</param>
    /// <exception cref="System.ArgumentNullException">typeRegistrationService</exception>
    public static void RegisterAnnaServices(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService == null)
            throw new ArgumentNullException(nameof(typeRegistrationService));

        // Unlike RegisterServices, this set includes DeviceManagement and reaches
        // FlashDataManagement through its Internal class rather than its public registration
        // class.
        ApplicationManagement.DependencyRegistrationApplicationManagement.RegisterAnnaServices(typeRegistrationService);
        FlashDataManagement.Internal.DependencyInjectionInternalServices.RegisterAnnaServices(typeRegistrationService);
        DeviceManagement.DependencyRegistrationDeviceManagement.RegisterAnnaServices(typeRegistrationService);
    }

    /// <summary>
    /// Registers the DeviceApi Services.
    /// </summary>
    /// <param name="typeRegistrationService">The type registration container.</param>
    /// <exception cref="System.ArgumentNullException">typeRegistrationService</exception>
    public static void RegisterDeviceApiServices(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService == null)
            throw new ArgumentNullException(nameof(typeRegistrationService));

        // Same three areas as RegisterAnnaServices, each through its DeviceApi-specific method.
        ApplicationManagement.DependencyRegistrationApplicationManagement.RegisterDeviceApiServices(typeRegistrationService);
        FlashDataManagement.Internal.DependencyInjectionInternalServices.RegisterDeviceApiServices(typeRegistrationService);
        DeviceManagement.DependencyRegistrationDeviceManagement.RegisterDeviceApiServices(typeRegistrationService);
    }

}
