/*
 * Registers the system configuration services with the IoC container, all with lifetime scope.
 * Open generic mappings resolve every ILoadSystemConfigurationService<T> and
 * ISaveSystemConfigurationService<T> to the database-backed implementations. Closed mappings bind
 * the configuration load and save contracts for the common, data confirmation and report
 * configurations to thin wrappers that depend on those generic services. A message id information
 * service is also registered under this area's category id.
 */
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.SystemConfigurationManagement.Services;
using CommonSystemConfiguration = QuareVel.SystemConfigurationManagement.Model.CommonSystemConfiguration;

namespace QuareVel.SystemConfigurationManagement;

public static class DependencyRegistrationSystemConfigurationManagement
{
    internal static void Register(IoC.Contracts.Services.ITypeRegistrationService typeRegistrationService)
    {
        // The container is checked first, so a null argument fails with an ArgumentNullException
        // naming the parameter rather than a NullReferenceException at the first registration.
        if (typeRegistrationService == null)
            throw new ArgumentNullException(nameof(typeRegistrationService));
        
        
        #region MessageIdInformation

        // The category id is passed along with this registration; none of the other registrations
        // here take an argument.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<
            Infrastructure.IProvideMessageIdInformationService,
            Services.SystemConfigurationManagementMessageIdInformationService>(
            SystemConfigurationManagementMessageIds.CategoryId);

        #endregion
        
        
        // Registered as an open generic, so a request for ILoadSystemConfigurationService<X> for
        // any X yields LoadDatabaseSystemConfigurationService<X>. The load wrappers below get
        // their constructor dependency this way.
        typeRegistrationService.TryRegisterGenericTypeAsLifetimeScope(
            typeof(ILoadSystemConfigurationService<>),
            typeof(LoadDatabaseSystemConfigurationService<>));
        
        typeRegistrationService.TryRegisterGenericTypeAsLifetimeScope(
            typeof(ISaveSystemConfigurationService<>),
            typeof(SaveDatabaseSystemConfigurationService<>));
        
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<
            Configuration.Contracts.Services.ILoadConfigurationService<CommonSystemConfiguration>,
            Services.LoadCommonSystemConfigurationService>();
        
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<
            Configuration.Contracts.Services.ISaveConfigurationService<CommonSystemConfiguration>,
            Services.SaveCommonSystemConfigurationService>();
        
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<
            Configuration.Contracts.Services.ILoadConfigurationService<DataConfirmationSystemConfiguration>,
            Services.LoadDataConfirmationSystemConfigurationService>();
        
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<
            Configuration.Contracts.Services.ISaveConfigurationService<DataConfirmationSystemConfiguration>,
            Services.SaveDataConfirmationSystemConfigurationService>();
        
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<
            Configuration.Contracts.Services.ILoadConfigurationService<Model.ReportConfiguration>,
            Services.LoadReportSystemConfigurationService>();
        
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<
            Configuration.Contracts.Services.ISaveConfigurationService<Model.ReportConfiguration>,
            Services.SaveReportSystemConfigurationService>();
    }
}
