namespace QuareVel.DataAccessLayer.Tsql.SystemConfigurationManagement
{
  /// <summary>
  /// Represents the dependency registration for the system configuration management data access layer service.
  /// </summary>
  internal static class DependencyRegistrationSystemConfigurationManagementDataAccessLayer
  {
    /// <summary>
    /// Registers the system configuration management data access layer service to the web application.
    /// </summary>
    /// <param name="typeRegistrationService">Type registration service that should be used.</param>
    public static void RegisterSystemConfigurationManagementServices(QuareVel.IoC.Contracts.Services.ITypeRegistrationService typeRegistrationService)
    {
      // Every service is registered with a lifetime scope, so one instance is shared within a
      // scope. The Try form lets an earlier registration for the same interface take precedence
      // instead of being replaced.
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<QuareVel.DataAccessLayer.Contracts.SystemConfigurationManagement.Services.ILoadSystemConfigurationDataAccessService, SystemConfigurationDataAccessLoadService>();
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<QuareVel.DataAccessLayer.Contracts.SystemConfigurationManagement.Services.IAddSystemConfigurationAccessService, SystemConfigurationAddDataAccessService>();
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<QuareVel.DataAccessLayer.Contracts.SystemConfigurationManagement.Services.IChangeSystemConfigurationDataAccessService, SystemConfigurationChangeDataAccessService>();
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<QuareVel.DataAccessLayer.Contracts.SystemConfigurationManagement.Services.IDeleteSystemConfigurationAccessService, SystemConfigurationDeleteDataAccessService>();
      // The audit trail settings loader is registered next to the four basic services, so
      // consumers resolve it the same way.
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<QuareVel.DataAccessLayer.Contracts.SystemConfigurationManagement.Services.ILoadAuditTrailConfigurationSettingsSystemConfigurationDataAccessService, AuditTrailConfigurationSettingsSystemConfigurationDataAccessLoadService>();
    }
  }
}
