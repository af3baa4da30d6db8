/*
 * Registers the database synchronization services with the container: the synchronization
 * information provider, the application database verification service, and a job provider
 * registered under the data store verification job key so it can be told apart from other async
 * job providers.
 */
namespace QuareVel.DatabaseSynchronizationManagement;

using System;

using QuareVel.DatabaseSynchronizationManagement.Contracts.Services;
using QuareVel.DatabaseSynchronizationManagement.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.JobManagement.Services;

internal static class DependencyRegistrationDatabaseSynchronizationManagement
{
    internal static void Register(ITypeRegistrationService typeRegistrationService)
    {
        // A null registration service fails at once, before anything is registered.
        if (typeRegistrationService is null)
            throw new ArgumentNullException(nameof(typeRegistrationService));

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideDatabaseSynchronizationInformationService, DatabaseSynchronizationInformationService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifyApplicationDatabaseSynchronizationService, VerifyApplicationDatabaseSynchronizationService>();

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService, ApplicationDatabaseVerificationJobProviderService>(
            Signatures.DataStoreVerificationJob);
    }
}
