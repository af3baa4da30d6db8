using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.DataExchangeManagement.Extentsions.DataExchangeResultSets;
using QuareVel.DataExchangeManagement.Model.DataExchangeResultSets;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Discovery;
using QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.Mvvm.Model;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.JALROVEX.FlashData.Contracts.Services;
using QuareVel.Nora.Connectivity.Contracts.Services;
using QuareVel.Nora.Connectivity.Model;
using QuareVel.PatientManagement.Model;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Gui;

namespace QuareVel.Nora.Model
{
    /// <summary>
    /// View model of the patient viewer's main window: it takes the patient that is opened in the
    /// external system (Noah) and that patient's tests, lists the instruments that the discovery
    /// finds, sends the patient to the selected instrument and stores the patient's tests read from
    /// it in the external system; the selected test is shown in the viewer registered for its type.
    /// </summary>
    public class TestModuleMainWindowViewModel : ObservableEntity
    {
        private readonly IProvideExternalPatientService _externalPatientService;
        private readonly IProvideExternalPatientTestsService _externalPatientTestsService;
        private readonly IConvertNoraPatientEntityToPatientService _patientConverterService;
        private readonly IStoreTestsExternallyService _externalTestsStoreService;
        private readonly IProvideCommunicationChannelTypeDiscoveryService _instrumentDiscoveryService;
        private readonly IProvideCommunicationChannelFactoryService _communicationChannelFactoryService;
        private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;
        private readonly ISerializeDeviceRawDataService _deviceRawDataSerializationService;
        private readonly IDeserializeDeviceRawDataService _deviceRawDataDeserializationService;
        private readonly IProvideTestViewerCreationService _testViewerCreationService;
        private readonly Dictionary<string, string> _instrumentConnectionStrings = new Dictionary<string, string>();
        // The window's thread, on which the instrument list changes; the discovery reports on its own.
        private readonly SynchronizationContext _synchronizationContext = SynchronizationContext.Current;

        private NoraPatientEntity _noraPatient;
        private Patient _patient;
        private string _selectedInstrument;
        private NoraTestEntity _selectedTest;
        private ITestViewer _testViewer;

        public TestModuleMainWindowViewModel([NotNull] IProvideExternalPatientService externalPatientService,
            [NotNull] IProvideExternalPatientTestsService externalPatientTestsService,
            [NotNull] IConvertNoraPatientEntityToPatientService patientConverterService,
            [NotNull] IStoreTestsExternallyService externalTestsStoreService,
            [NotNull] IProvideCommunicationChannelTypeDiscoveryService instrumentDiscoveryService,
            [NotNull] IProvideCommunicationChannelFactoryService communicationChannelFactoryService,
            [NotNull] IDeviceCommandExecutionService deviceCommandExecutionService,
            [NotNull] ISerializeDeviceRawDataService deviceRawDataSerializationService,
            [NotNull] IDeserializeDeviceRawDataService deviceRawDataDeserializationService,
            [NotNull] IProvideTestViewerCreationService testViewerCreationService)
        {
            _externalPatientService = externalPatientService ?? throw new ArgumentNullException(nameof(externalPatientService));
            _externalPatientTestsService = externalPatientTestsService ?? throw new ArgumentNullException(nameof(externalPatientTestsService));
            _patientConverterService = patientConverterService ?? throw new ArgumentNullException(nameof(patientConverterService));
            _externalTestsStoreService = externalTestsStoreService ?? throw new ArgumentNullException(nameof(externalTestsStoreService));
            _instrumentDiscoveryService = instrumentDiscoveryService ?? throw new ArgumentNullException(nameof(instrumentDiscoveryService));
            _communicationChannelFactoryService = communicationChannelFactoryService ?? throw new ArgumentNullException(nameof(communicationChannelFactoryService));
            _deviceCommandExecutionService = deviceCommandExecutionService ?? throw new ArgumentNullException(nameof(deviceCommandExecutionService));
            _deviceRawDataSerializationService = deviceRawDataSerializationService ?? throw new ArgumentNullException(nameof(deviceRawDataSerializationService));
            _deviceRawDataDeserializationService = deviceRawDataDeserializationService ?? throw new ArgumentNullException(nameof(deviceRawDataDeserializationService));
            _testViewerCreationService = testViewerCreationService ?? throw new ArgumentNullException(nameof(testViewerCreationService));

            // Both instrument jobs need the opened patient and a selected instrument. They raise their
            // own CanExecuteChanged rather than follow the command manager's requery, which the
            // window's handler of that event starts.
            DownloadNoahPatientCommand = new AsyncCommand(DownloadFromInstrumentAsync, IsInstrumentJobAvailable, false);
            UploadNoahPatientCommand = new AsyncCommand(UploadToInstrumentAsync, IsInstrumentJobAvailable, false);
            RefreshInstrumentSelectionCommand = new RelayCommand(o => RefreshInstruments());
            ResetInstrumentSelectionCommand = new RelayCommand(o => SelectedInstrument = null, o => SelectedInstrument != null);
            _instrumentDiscoveryService.Changed += OnInstrumentsChanged;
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
                OnInstrumentJobAvailabilityChanged();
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
                OnInstrumentJobAvailabilityChanged();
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
                OnInstrumentJobAvailabilityChanged();
            }
        }

        public ObservableCollection<NoraTestEntity> Tests { get; } = new ObservableCollection<NoraTestEntity>();

        /// <summary>
        /// The test selected in the list; selecting one shows it in <see cref="TestViewer"/>.
        /// </summary>
        public NoraTestEntity SelectedTest
        {
            get => _selectedTest;
            set
            {
                _selectedTest = value;
                OnPropertyChanged();
                TestViewer = CreateTestViewer(value?.TestInformation);
            }
        }

        /// <summary>
        /// The viewer registered for the selected test's type, started with the test; null while no
        /// test is selected or no viewer is registered for its type.
        /// </summary>
        public ITestViewer TestViewer
        {
            get => _testViewer;
            private set
            {
                _testViewer = value;
                OnPropertyChanged();
            }
        }

        public ICommand DownloadNoahPatientCommand { get; }

        public ICommand UploadNoahPatientCommand { get; }

        public ICommand RefreshInstrumentSelectionCommand { get; }

        public ICommand ResetInstrumentSelectionCommand { get; }

        public void Initialize(object parameter)
        {
            DownloadNoahPatient();
            _instrumentDiscoveryService.Start();
        }

        /// <summary>
        /// The instrument list follows the discovery: added ports are listed, removed ones go.
        /// </summary>
        private void OnInstrumentsChanged(object sender, CommunicationChannelDiscoveryEventArgs e)
        {
            if (_synchronizationContext != null && _synchronizationContext != SynchronizationContext.Current)
            {
                _synchronizationContext.Post(o => UpdateInstruments(e), null);
            }
            else
            {
                UpdateInstruments(e);
            }
        }

        private void UpdateInstruments(CommunicationChannelDiscoveryEventArgs e)
        {
            foreach (var channel in e.CommunicationChannelInformationList)
            {
                if (e.CommunicationChannelDiscoveryOperation == CommunicationChannelDiscoveryOperation.Added && !Instruments.Contains(channel.Description))
                {
                    _instrumentConnectionStrings[channel.Description] = channel.ConnectionString;
                    Instruments.Add(channel.Description);
                }
                else if (e.CommunicationChannelDiscoveryOperation == CommunicationChannelDiscoveryOperation.Removed)
                {
                    _instrumentConnectionStrings.Remove(channel.Description);
                    Instruments.Remove(channel.Description);
                    if (SelectedInstrument == channel.Description)
                    {
                        SelectedInstrument = null;
                    }
                }
            }
        }

        /// <summary>
        /// Empties the list and restarts the discovery, which lists every present instrument anew.
        /// </summary>
        private void RefreshInstruments()
        {
            SelectedInstrument = null;
            Instruments.Clear();
            _instrumentConnectionStrings.Clear();
            _instrumentDiscoveryService.Refresh();
            _instrumentDiscoveryService.Start();
        }

        private ITestViewer CreateTestViewer(ITestInformation testInformation)
        {
            var testViewer = testInformation == null ? null : _testViewerCreationService.Create(testInformation.DetailTestTypeSignature);
            (testViewer as IProvideStartOperation)?.Start(testInformation);
            return testViewer;
        }

        private bool IsInstrumentJobAvailable() => NoraPatient != null && Patient != null && SelectedInstrument != null;

        private void OnInstrumentJobAvailabilityChanged()
        {
            (DownloadNoahPatientCommand as IDelegateCommand)?.RaiseCanExecuteChanged();
            (UploadNoahPatientCommand as IDelegateCommand)?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Sends the opened patient to the selected instrument: its patient record is appended to
        /// the instrument's flash data.
        /// </summary>
        private async Task UploadToInstrumentAsync()
        {
            var dataExchangeResultSet = new DataExchangeResultSet();
            dataExchangeResultSet.TryAddResult(Patient);
            var command = DeviceCommands.AppendToInstrumentFlash;
            command.DeviceRawDataPayLoad = _deviceRawDataSerializationService.Serialize(dataExchangeResultSet).ToList();
            await ExecuteOnInstrumentAsync(command);
        }

        /// <summary>
        /// Reads the selected instrument's flash data, stores the opened patient's tests that the
        /// external system doesn't hold yet in it and lists the patient's tests again.
        /// </summary>
        private async Task DownloadFromInstrumentAsync()
        {
            var command = DeviceCommands.GetInstrumentFlash;
            await ExecuteOnInstrumentAsync(command);

            var dataExchangeResultSet = _deviceRawDataDeserializationService.Deserialize(command.ReceivedPayloadData.ToArray());
            var storedTestIds = new HashSet<Guid>(Tests.Select(t => (t.TestInformation as TestInformationBase)?.Id ?? Guid.Empty));
            var patientTests = dataExchangeResultSet.SelectMany(type => dataExchangeResultSet.Get(type)).OfType<TestInformationBase>()
                .Where(t => t.PatientId == Patient.Id && !storedTestIds.Contains(t.Id)).ToList();
            if (patientTests.Count > 0)
            {
                _externalTestsStoreService.StorePatientTests(NoraPatient, patientTests);
            }

            DownloadNoahPatient();
        }

        /// <summary>
        /// Runs the command on the selected instrument's channel; a command the instrument doesn't
        /// carry out throws.
        /// </summary>
        private async Task ExecuteOnInstrumentAsync(DeviceCommand command)
        {
            using (var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(20)))
            using (var channel = await _communicationChannelFactoryService.GetWhenAvailable(_instrumentConnectionStrings[SelectedInstrument], timeout.Token))
            {
                _deviceCommandExecutionService.CommunicationChannelService = channel;
                await _deviceCommandExecutionService.ExecuteAsync(command, CancellationToken.None);
            }

            if (command.ExecutionState != DeviceCommandState.Performed)
            {
                throw new InvalidOperationException($"The instrument {SelectedInstrument} didn't carry out {command.ExecutionCommand}: {command.ExecutionState}.");
            }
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
    }
}
