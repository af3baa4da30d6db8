/*
 * Registers the job-management services with the container: the load and save
 * job-execution-information contracts and the maintenance-job runner are each mapped to their
 * implementation with a lifetime-scope registration.
 */
using QuareVel.IoC.Contracts.Services;
using QuareVel.JobManagement.Services;
using QuareVel.JobManagement.Services.JobExecutionInfo;
using System;

namespace QuareVel.JobManagement
{
    internal static class DependencyRegistrationJobManagement
    {
        internal static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // Checked before any registration, so a null service fails with nothing registered.
            if (typeRegistrationService is null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadJobExecutionInformationService, LoadJobExecutionInformationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveJobExecutionInformationService, SaveJobExecutionInformationService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IRunMaintenanceJobsService, RunMaintenanceJobsService>();
        }
    }
}
