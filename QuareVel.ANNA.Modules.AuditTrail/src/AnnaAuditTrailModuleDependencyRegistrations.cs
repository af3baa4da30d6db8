/*
 * Registers the audit trail module's home and list views and their view models with the container,
 * each as interface to implementation with lifetime scope. Resolving the home view builds a chain:
 * the home view needs its view model, which needs the list view, which needs the list view model.
 */
using QuareVel.ANNA.Modules.Contracts.AuditTrail;
using QuareVel.ANNA.Modules.Contracts.AuditTrail.ViewModels;
using QuareVel.ANNA.Modules.Contracts.AuditTrail.Views;
using QuareVel.ANNA.Modules.AuditTrail.ViewModels;
using QuareVel.ANNA.Modules.AuditTrail.Views;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.ANNA.Modules.AuditTrail;

public static class AnnaAuditTrailModuleDependencyRegistrations
{
    public static void RegisterPatientDependencies(ITypeRegistrationService typeRegistrationService)
    {
        // All four entries are needed, since each constructor in the chain asks for the next
        // interface.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAuditTrailHomeView, AuditTrailHomeView>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAuditTrailHomeViewModel, AuditTrailHomeViewModel>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAuditTrailListView, AuditTrailListView>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAuditTrailListViewModel, AuditTrailListViewModel>();
    }
}
