using QuareVel.ANNA.Services.Contracts.AudiologyTestManagement;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.ANNA.Services.AudiologyTestManagement;

/// <summary>
/// Provides functionality to compose (register) all type implementations of the <c>QuareVel.ANNA.Services</c> module.
/// </summary>
internal static class DependencyRegistrationAudiologyTestManagement
{
    /// <summary>
    /// Registers all type implementations of the <c>QuareVel.ANNA.Services</c> module.
    /// </summary>
    /// <remarks>
    /// A non existing type registration service instance will raise a <see cref="T:System.ArgumentNullException"/>.
    /// </remarks>
    /// <exception cref="T:System.ArgumentNullException"/>
    /// <param name="typeRegistrationService">A type registration service instance.</param>
    public static void Register(
        ITypeRegistrationService typeRegistrationService)
    {
        // Registration cannot proceed without a container, so a missing service fails fast.
        if (typeRegistrationService == null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<
                ILoadAudiologyTestInformationOverviewService,
                LoadAudiologyTestInformationOverviewService>();

        // Grouping is registered as binaural-id based; no other grouping implementation is
        // registered in this module.
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<
                IGroupAudiologyTestsService,
                GroupAudiologyTestByBinauralIdService>();
    }
}
