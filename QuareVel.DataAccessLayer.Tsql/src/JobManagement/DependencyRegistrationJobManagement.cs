using System;
using QuareVel.IoC.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.JobManagement.Services.JobExecutionInfo;
using QuareVel.DataAccessLayer.Tsql.JobManagement.Services.JobExecutionInfo;

namespace QuareVel.DataAccessLayer.Tsql.JobManagement
{
    /// <summary>
    /// Provides methods to register the job management services.
    /// </summary>
    internal static class DependencyRegistrationJobManagement
    {
        /// <summary>
        /// Registers the services.
        /// </summary>
        /// <param name="typeRegistrationService">An instance of <see cref="ITypeRegistrationService"/>.</param>
        /// <exception cref="ArgumentNullException">Thrown when an input argument 
        /// is <see langword="null"/>.</exception>
        public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // Job Execution Information
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadJobExecutionInformationDataAccessService, LoadJobExecutionInformationDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddJobExecutionInformationDataAccessService, AddJobExecutionInformationDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IChangeJobExecutionInformationDataAccessService, ChangeJobExecutionInformationDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteJobExecutionInformationDataAccessService, DeleteJobExecutionInformationDataAccessService>();
        }
    }
}
