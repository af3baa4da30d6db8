using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.Mvvm.Model;
using QuareVel.Nora.Connectivity.Contracts.Services;
using QuareVel.Nora.Connectivity.Model;
using QuareVel.PatientManagement.Model;
using QuareVel.UserInterface.Gui;

namespace QuareVel.Nora.Model
{
    /// <summary>
    /// View model of the patient viewer's main window: it takes the patient that is opened in the
    /// external system (Noah) and that patient's tests, and stores new tests back to it.
    /// </summary>
    public class TestModuleMainWindowViewModel : ObservableEntity
    {
        private readonly IProvideExternalPatientService _externalPatientService;
        private readonly IProvideExternalPatientTestsService _externalPatientTestsService;
        private readonly IConvertNoraPatientEntityToPatientService _patientConverterService;
        private readonly IStoreTestsExternallyService _externalTestsStoreService;

        private NoraPatientEntity _noraPatient;
        private Patient _patient;
        private string _selectedInstrument;

        public TestModuleMainWindowViewModel([NotNull] IProvideExternalPatientService externalPatientService,
            [NotNull] IProvideExternalPatientTestsService externalPatientTestsService,
            [NotNull] IConvertNoraPatientEntityToPatientService patientConverterService,
            [NotNull] IStoreTestsExternallyService externalTestsStoreService)
        {
            _externalPatientService = externalPatientService ?? throw new ArgumentNullException(nameof(externalPatientService));
            _externalPatientTestsService = externalPatientTestsService ?? throw new ArgumentNullException(nameof(externalPatientTestsService));
            _patientConverterService = patientConverterService ?? throw new ArgumentNullException(nameof(patientConverterService));
            _externalTestsStoreService = externalTestsStoreService ?? throw new ArgumentNullException(nameof(externalTestsStoreService));

            DownloadNoahPatientCommand = new RelayCommand(o => DownloadNoahPatient());
            // Only tests that the external system doesn't hold yet (no external id) are uploaded.
            UploadNoahPatientCommand = new RelayCommand(o => UploadNoahPatient(), o => NoraPatient != null && Tests.Any(IsNotStoredExternally));
            RefreshInstrumentSelectionCommand = new RelayCommand(o => OnPropertyChanged(nameof(Instruments)));
            ResetInstrumentSelectionCommand = new RelayCommand(o => SelectedInstrument = null, o => SelectedInstrument != null);
        }

        public string ApplicationTitle => "NoRa";

        public ObservableCollection<string> Instruments { get; } = new ObservableCollection<string>();

        public string SelectedInstrument
        {
            get => _selectedInstrument;
            set
            {
                _selectedInstrument = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The patient opened in the external system; null while none is opened.
        /// </summary>
        public NoraPatientEntity NoraPatient
        {
            get => _noraPatient;
            private set
            {
                _noraPatient = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// <see cref="NoraPatient"/> as a patient of the program's model.
        /// </summary>
        public Patient Patient
        {
            get => _patient;
            private set
            {
                _patient = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<NoraTestEntity> Tests { get; } = new ObservableCollection<NoraTestEntity>();

        public ICommand DownloadNoahPatientCommand { get; }

        public ICommand UploadNoahPatientCommand { get; }

        public ICommand RefreshInstrumentSelectionCommand { get; }

        public ICommand ResetInstrumentSelectionCommand { get; }

        public void Initialize(object parameter)
        {
            DownloadNoahPatient();
        }

        private void DownloadNoahPatient()
        {
            var noraPatient = _externalPatientService.GetCurrentPatient();

            Tests.Clear();
            NoraPatient = noraPatient;
            Patient = noraPatient == null ? null : _patientConverterService.Convert(noraPatient);

            if (noraPatient == null)
            {
                return;
            }

            foreach (var test in _externalPatientTestsService.GetCurrentPatientTests())
            {
                test.IsSelected = test.IsCurrentSelection;
                Tests.Add(test);
            }
        }

        private void UploadNoahPatient()
        {
            var newTests = Tests.Where(IsNotStoredExternally).Select(t => t.TestInformation).ToList();
            if (NoraPatient == null || newTests.Count == 0)
            {
                return;
            }

            _externalTestsStoreService.StorePatientTests(NoraPatient, newTests);
            DownloadNoahPatient();
        }

        private static bool IsNotStoredExternally(NoraTestEntity test) => test.ExternalTestId == 0 && test.TestInformation != null;
    }
}
