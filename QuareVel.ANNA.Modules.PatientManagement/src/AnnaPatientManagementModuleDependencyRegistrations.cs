/*
 * Registers the patient management module's three view and view-model pairs (risk indicator list,
 * comment list, patient settings) with the given service, mapping each contract interface to its
 * implementation as lifetime-scoped. Each view's constructor takes its view-model interface as its
 * data context, so both halves of a pair are needed.
 */
using System;
using QuareVel.ANNA.Modules.Contracts.PatientManagement.ViewModels;
using QuareVel.ANNA.Modules.Contracts.PatientManagement.ViewModels.Settings;
using QuareVel.ANNA.Modules.Contracts.PatientManagement.Views;
using QuareVel.ANNA.Modules.Contracts.PatientManagement.Views.Settings;
using QuareVel.ANNA.Modules.PatientManagement.ViewModels.Comment;
using QuareVel.ANNA.Modules.PatientManagement.ViewModels.Config;
using QuareVel.ANNA.Modules.PatientManagement.ViewModels.RiskIndicator;
using QuareVel.ANNA.Modules.PatientManagement.Views.Comment;
using QuareVel.ANNA.Modules.PatientManagement.Views.Config;
using QuareVel.ANNA.Modules.PatientManagement.Views.RiskIndicator;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.ANNA.Modules.PatientManagement
{
    /// <summary>
    ///     Provides the dependency registrations.
    /// </summary>
    public class AnnaPatientManagementModuleDependencyRegistrations
    {
        /// <summary>
        ///     Registers the patient management dependencies.
        /// </summary>
        /// <param name="typeRegistrationService">The type registration service.</param>
        /// <exception cref="ArgumentNullException">typeRegistrationService</exception>
        public static void RegisterPatientManagementDependencies(ITypeRegistrationService typeRegistrationService)
        {
            // Checked before any registration call, so a null argument throws without leaving a
            // partial set of mappings.
            if (typeRegistrationService is null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // RiskIndicator
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IRiskIndicatorListView, RiskIndicatorListView>();
            // RiskIndicatorListView's constructor requires this view model.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IRiskIndicatorListViewModel, RiskIndicatorListViewModel>();

            // Comment
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICommentListView, CommentListView>();
            // CommentListView's constructor requires this view model.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICommentListViewModel, CommentListViewModel>();

            // Config
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IPatientSettingsView, PatientSettingsView>();
            // PatientSettingsView sets ListOrderedPatientFields only when it receives this
            // concrete PatientSettingsViewModel, so mapping the interface to another type would
            // leave that callback unset.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IPatientSettingsViewModel, PatientSettingsViewModel>();
        }
    }
}
