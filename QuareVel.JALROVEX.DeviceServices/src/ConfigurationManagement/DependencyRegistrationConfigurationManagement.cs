using QuareVel.JALROVEX.DeviceServices.Contracts.ConfigurationManagement;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.JALROVEX.DeviceServices.ConfigurationManagement
{
  /// <summary>
  ///   <para>Describes the <see cref="DependencyRegistrationConfigurationManagement" /> class</para>
  /// </summary>
  /// <remarks>
  ///   <para>The <see cref="DependencyRegistrationConfigurationManagement" /> class supports the Inversion of control.</para>
  /// </remarks>
  internal static class DependencyRegistrationConfigurationManagement
  {
    #region public Methods

    /// <summary>Registers all type for dependency injection</summary>
    /// <param name="typeRegistrationService">The type registration service instance</param>
    public static void Register(ITypeRegistrationService typeRegistrationService)
    {
      if (typeRegistrationService == null)
      {
        throw new ArgumentNullException("typeRegistrationService");
      }

      // Each service is registered per lifetime scope. Because the registration is a try, it may
      // leave an existing registration for the same interface unchanged.
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICleanupDeviceConfigurationDataService, CleanupDeviceConfigurationDataService>();
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IUploadDeviceConfigurationService, DeviceConfigurationUploadService>();
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IUploadPatientAndTestService, PatientAndTestUploadService>();
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IUnlockDeviceUserService, UnlockDeviceUserService>();
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IUnlockDeviceUsersCommandService, UnlockDeviceUsersCommandService>();
    }

    #endregion
  }
}
