/*
 * Registers the patient module's views, view models and services with the type registration
 * service, all through the lifetime-scope registration call. Most contracts get a single
 * implementation. IPatientListView is keyed by application branding and IFieldsViewProvider by a
 * Signatures value, so one contract resolves to different classes depending on the key. These
 * registrations have to exist before the contracts are resolved, for example before
 * PatientHomeViewModel is built, since its constructor needs an IPatientListView.
 */
using QuareVel.ANNA.Modules.Contracts.Patient;
using QuareVel.ANNA.Modules.Contracts.Patient.ViewModels;
using QuareVel.ANNA.Modules.Contracts.Patient.Views;
using QuareVel.ANNA.Modules.Patient.Services;
using QuareVel.ANNA.Modules.Patient.ViewModels;
using QuareVel.ANNA.Modules.Patient.Views;
using QuareVel.ANNA.Services.Contracts.ApplicationManagement;
using QuareVel.ApplicationManagement.Model;
using QuareVel.IoC.Contracts.Services;
using System;

namespace QuareVel.ANNA.Modules.Patient
{
    public class AnnaPatientModuleDependencyRegistrations
    {
        /// <summary>
        /// A null service throws ArgumentNullException before any registration is made, so a failed
        /// call registers nothing.
        /// </summary>
        public static void RegisterPatientDependencies(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
                throw new ArgumentNullException(nameof(typeRegistrationService));

            // PatientHomeView takes an IPatientHomeViewModel in its constructor, so the view can
            // only be built if both of these registrations are present.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IPatientHomeView, PatientHomeView>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IPatientHomeViewModel, PatientHomeViewModel>();

            // The same view contract gets a different implementation per branding key. QuareVel gets
            // the plain list, while PrisariaUk and Unknown both get the screening list.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IPatientListView, PatientListView>(ApplicationBranding.QuareVel);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IPatientListView, PatientListViewScreening>(ApplicationBranding.PrisariaUk);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IPatientListView, PatientListViewScreening>(ApplicationBranding.Unknown);

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IPatientListViewModel, PatientListViewModel>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IPatientDemographicsViewModel, PatientDemographicsViewModel>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IExternalAlgoTestViewerViewModel, ExternalAlgoTestViewerViewModel>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICommentPhotoViewModel, CommentPhotoViewModel>();

            // Each of these five Signatures values maps IFieldsViewProvider to its own fields
            // view, and FactoryDefaultSettings gets DefaultFieldsView. A signature not listed here
            // gets no provider from this method.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IFieldsViewProvider, DefaultFieldsView>(Signatures.FactoryDefaultSettings);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IFieldsViewProvider, PrisariaFieldsView>(Signatures.TrackingSystemPrisariaUk);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IFieldsViewProvider, HiTrackFieldsView>(Signatures.TrackingSystemHiTrack);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IFieldsViewProvider, AustraliaQueenslandFieldsView>(Signatures.TrackingSystemAustraliaQueensland);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IFieldsViewProvider, BavariaSolronorFieldsView>(Signatures.DataExchangeBavariaSolronor);

            // The helper is registered against its own concrete type, so consumers ask for the
            // class itself rather than an interface.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<PatientListViewHelperService, PatientListViewHelperService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideOpenFileDialogService, OpenFileDialogProviderService>();
        }
    }
}
