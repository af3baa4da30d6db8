/*
 * Registers the statistic module's three view and view-model pairs with the container, each
 * mapping a contract interface to its implementation with a lifetime-scoped registration. Each
 * view's constructor takes its matching view-model contract, so a view resolves only if its view
 * model from the same pair is registered too.
 */
using System;
using QuareVel.ANNA.Modules.Contracts.Statistic.ViewModels;
using QuareVel.ANNA.Modules.Contracts.Statistic.Views;
using QuareVel.ANNA.Modules.Statistic.ViewModels;
using QuareVel.ANNA.Modules.Statistic.Views;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.ANNA.Modules.Statistic;

/// <summary>
/// Provides dependency registrations for the statistic module.
/// </summary>
public class AnnaStatisticsModuleDependencyRegistrations
{
    /// <summary>
    /// Registers all dependencies required by the statistic module.
    /// </summary>
    /// <param name="typeRegistrationService">The <see cref="ITypeRegistrationService"/> instance used for type registration.</param>
    public static void RegisterPatientDependencies(ITypeRegistrationService typeRegistrationService)
    {
        // The null check runs before any registration, so a null service fails at once and nothing
        // is registered.
        if (typeRegistrationService == null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }
        
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IStatisticHomeView, StatisticHomeView>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IStatisticHomeViewModel, StatisticHomeViewModel>();
        
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IPatientStatisticView, PatientStatisticView>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IPatientStatisticViewModel, PatientStatisticViewModel>();
        
        // The examiner view contract is served by UserStatisticView, whose constructor needs the
        // IUserStatisticViewModel registered on the next line.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IExaminerStatisticView, UserStatisticView>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IUserStatisticViewModel, UserStatisticViewModel>();
    }
}
