namespace QuareVel.JALROVEX.Services.ApplicationManagement;

using System;
using IoC.Contracts.Services;
using QuareVel.JALROVEX.Services.Contracts.ApplicationManagement;
using Services.Model;

/// <summary>
/// Groups the application management registrations. Anna and device API hosts each register their
/// own provider and verifier pair under the same interfaces.
/// </summary>
static class DependencyRegistrationApplicationManagement
{
    /// <summary>
    /// Registers the application management services.
    /// </summary>
    /// <param name="typeRegistrationService"> The <see cref="ITypeRegistrationService"/>. </param>
    public static void Register(ITypeRegistrationService typeRegistrationService)
    {
        if(typeRegistrationService == null) throw new ArgumentNullException(nameof(typeRegistrationService));

        // Mecker flash data is needed by every host, so it is registered separately from the host
        // specific services.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideMeckerInformationService, MeckerInformationProviderService>();
    }

    /// <summary>
    /// Registers the anna application management services.
    /// </summary>
    /// <param name="typeRegistrationService"> The <see cref="ITypeRegistrationService"/>. </param>
    public static void RegisterAnnaServices(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService == null) throw new ArgumentNullException(nameof(typeRegistrationService));

        // With TryRegister, whichever pair is registered first wins if both host registrations
        // run.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideApplicationHostInformationService, ApplicationHostInformationProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifyApplicationHostInformationService, ApplicationHostVerificationService>();
    }

    /// <summary>
    /// Registers the device api application management services.
    /// </summary>
    /// <param name="typeRegistrationService"> The <see cref="ITypeRegistrationService"/>. </param>
    public static void RegisterDeviceApiServices(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService == null) throw new ArgumentNullException(nameof(typeRegistrationService));

        // The device API host pairs its host information provider with a verifier that accepts
        // every device.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideApplicationHostInformationService, DeviceApiHostInformationProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifyApplicationHostInformationService, DeviceApiHostVerificationService>();
    }
}
