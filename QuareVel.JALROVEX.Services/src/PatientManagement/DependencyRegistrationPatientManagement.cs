/*
 * Registers PatientDemographicsQrCodeFacilitiesProviderService as the lifetime-scoped
 * implementation of IProvidePatientDemographicsQrCodeFacilitiesService, and rejects a null
 * registration service with ArgumentNullException before registering anything.
 */
using QuareVel.IoC.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services;

namespace QuareVel.JALROVEX.Services.PatientManagement;

/// <summary>
/// Class to register a said types.
/// </summary>
public static class DependencyRegistrationPatientManagement
{
    public static void Register(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService == null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvidePatientDemographicsQrCodeFacilitiesService, PatientDemographicsQrCodeFacilitiesProviderService>();
    }
}
