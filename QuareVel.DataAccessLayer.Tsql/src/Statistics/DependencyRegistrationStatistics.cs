namespace QuareVel.DataAccessLayer.Tsql.Statistics
{
  /// <summary>
  /// Represents the dependency registration for the statistics data access layer service.
  /// </summary>
  internal static class DependencyRegistrationStatistics
  {
    /// <summary>
    /// Registers the statistics data access layer service to the web application.
    /// </summary>
    /// <param name="typeRegistrationService">Type registration service that should be used.</param>
    public static void RegisterStatisticServices(QuareVel.IoC.Contracts.Services.ITypeRegistrationService typeRegistrationService)
    {
      // Unlike the configuration registration, this method refuses a null registration service
      // before registering anything.
      if (typeRegistrationService is null)
      {
        throw new System.ArgumentNullException(nameof(typeRegistrationService));
      }

      // Both statistics services are registered with a lifetime scope. The Try form keeps any
      // earlier registration for the same interface.
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<QuareVel.DataAccessLayer.Contracts.Statistics.IProvidePatientStatisticDataAccessService, PatientStatisticDataAccessService>();
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<QuareVel.DataAccessLayer.Contracts.Statistics.IProvideUserStatisticDataAccessService, UserStatisticDataAccessService>();
    }
  }
}
