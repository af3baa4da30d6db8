using System;
using DevExpress.Mvvm;

using QuareVel.ANNA.Modules.Contracts.Patient.ViewModels;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;

namespace QuareVel.ANNA.Modules.Patient.ViewModels
{
    public partial class PatientListViewModel : ViewModelBase, IPatientListViewModel, IProvideAsyncViewModelInitialization, IProvidePrepareLogoff, IDisposable
    {
    }
}
