using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Mvvm;
using QuareVel.ANNA.Modules.Contracts.Patient.ViewModels;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using IAsagTestInformation = QuareVel.JALROVEX.Model.AudiologyTestInformation.IJalrovexTestInformation;
using DeviceEarCode = QuareVel.JALROVEX.Model.AudiologyTestInformation.DeviceEarCode;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Extensions.Contracts;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TrackingManagement.Model;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using QuareVel.UserInterface.Services;

namespace QuareVel.ANNA.Modules.Patient.ViewModels
{
    /// <summary>
    /// External algorithm test viewer view model
    /// </summary>
    public class ExternalAlgoTestViewerViewModel : ViewModelBase, IExternalAlgoTestViewerViewModel
    {
        /// <summary>
        /// delegate command
        /// </summary>
        private ICommand _closingCommand;

        /// <summary>
        /// The lifetime scope service
        /// </summary>
        private readonly ILifetimeScopeService _lifetimeScopeService;

        /// <summary>
        /// The deserialize test detail data service
        /// </summary>
        private readonly IDeserializeTestDetailDataService _deserializeTestDetailDataService;

        /// <summary>
        /// The audiology test name service
        /// </summary>
        private readonly IProvideAudiologyTestNameService _audiologyTestNameService;

        /// <summary>
        /// The create test viewer context service
        /// </summary>
        private readonly ICreateTestViewerContextService _createTestViewerContextService;

        /// <summary>
        /// The new lifetime scope
        /// </summary>
        private ITypeResolverService _newLifetimeScope;

        /// <summary>
        /// Serialized test detail data. The same bytes are deserialized for the ear and test type
        /// and are also passed as raw data to the test viewer.
        /// </summary>
        public byte[] ViewModelParameter { get; set; }

        /// <summary>
        /// Occurs when [finished closing].
        /// </summary>
        public event EventHandler<EventArgs> FinishedClosing;

        /// <summary>
        /// Gets the closing command.
        /// </summary>
        /// <value>
        /// The closing command.
        /// </value>
        public ICommand ClosingCommand => _closingCommand ?? (_closingCommand = new DelegateCommand(Closing));

        /// <summary>
        /// Gets or sets the type of the test.
        /// </summary>
        /// <value>
        /// The type of the test.
        /// </value>
        public string TestType
        {
            get => GetProperty(() => TestType);
            private set => SetProperty(() => TestType, value);
        }

        /// <summary>
        /// Gets or sets the test information.
        /// </summary>
        /// <value>
        /// The test information.
        /// </value>
        public ITestInformation TestInformation
        {
            get => GetProperty(() => TestInformation);
            private set => SetProperty(() => TestInformation, value);
        }

        /// <summary>
        /// Gets or sets the test viewer host.
        /// </summary>
        /// <value>
        /// The test viewer host.
        /// </value>
        public FrameworkElement TestViewerHost
        {
            get => GetProperty<FrameworkElement>(() => TestViewerHost);
            private set => SetProperty(() => TestViewerHost, value);
        }

        /// <summary>
        /// Gets the application branding.
        /// </summary>
        /// <value>
        /// The application branding.
        /// </value>
        public ApplicationBranding ApplicationBranding { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExternalAlgoTestViewerViewModel"/> class.
        /// </summary>
        /// <param name="lifetimeScopeService">The lifetime scope service.</param>
        /// <param name="deserializeTestDetailDataService">The deserialize test detail data service.</param>
        /// <param name="applicationSystemInformationService">The application system information service.</param>
        public ExternalAlgoTestViewerViewModel(
            ILifetimeScopeService lifetimeScopeService,
            ITypeResolverService typeResolverService,
            IDeserializeTestDetailDataService deserializeTestDetailDataService,
            IApplicationSystemInformationService applicationSystemInformationService,
            ILoadConfigurationService<TrackingSystemConfiguration> loadTrackingConfigurationService,
            ICreateTestViewerContextService createTestViewerContextService)
        {
            _lifetimeScopeService = lifetimeScopeService ?? throw new ArgumentNullException(nameof(lifetimeScopeService));
            _deserializeTestDetailDataService = deserializeTestDetailDataService ?? throw new ArgumentNullException(nameof(deserializeTestDetailDataService));
            _createTestViewerContextService = createTestViewerContextService ?? throw new ArgumentNullException(nameof(createTestViewerContextService));

            ApplicationBranding = applicationSystemInformationService.Get().ApplicationBranding;

            var trackingActivityConfiguration = loadTrackingConfigurationService.Load();
            // Without a configured tracking system, the test name service falls back to the
            // factory default signature.
            var trackingActivityConfigurationId = trackingActivityConfiguration.TrackingSystemConfigurationId ?? Signatures.FactoryDefaultSettings;
            _audiologyTestNameService = typeResolverService.ResolveOrFactoryDefault<IProvideAudiologyTestNameService>(trackingActivityConfigurationId);
        }

        #region ICustomDialogViewModel<byte[]>

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public void Initialize(object parameter)
        {
            // Previous results are cleared first, so any early return below leaves the window
            // empty instead of showing the previous test.
            Cleanup();

            // Null or empty data gives an empty viewer and raises no error.
            if (ViewModelParameter == null || ViewModelParameter.Length == 0)
            {
                return;
            }

            // Only data that deserializes to ASAG test information can be shown; any other type is
            // ignored.
            if (_deserializeTestDetailDataService.Deserialize(ViewModelParameter, null, null) is not IAsagTestInformation testInformation)
            {
                return;
            }

            TestObject testObject;
            // Only left or right ear results are shown; any other ear code ends initialization
            // with the view cleared.
            switch (testInformation.Ear)
            {
                case DeviceEarCode.LeftEar:
                    testObject = TestObject.LeftEar;
                    break;
                case DeviceEarCode.RightEar:
                    testObject = TestObject.RightEar;
                    break;
                default:
                    return;
            }

            // Name and information are set before the viewer is created. A result can therefore
            // show its name and details even when no viewer follows.
            TestType = _audiologyTestNameService.GetTestName((int)testInformation.TestType, null, null);
            TestInformation = testInformation;

            var audiologyTestInformation = new AudiologyTestInformation
            {
                ETestObject = testObject,
                TestRawData = ViewModelParameter,
                TestRawDataSerializerId = Signatures.SerializerPathFlashDataWithTestDetails
            };

            var testViewerContext = _createTestViewerContextService.Create();

            testViewerContext.PrimaryAudiologyTestId = audiologyTestInformation.TestDetailId;
            testViewerContext.AudiologyTests = [audiologyTestInformation];

            // The viewer is resolved in its own lifetime scope, which Closing disposes, so viewer
            // services live only as long as this window.
            _newLifetimeScope = _lifetimeScopeService.CreateLifetimeScope("ExternalTestViewer");
            if (_newLifetimeScope == null)
            {
                return;
            }

            var factory = _newLifetimeScope.Resolve<IProvideTestViewerCreationService>(null);

            // With no detail test type signature, no viewer can be chosen. The scope created above
            // stays open until Closing disposes it.
            if (testInformation.DetailTestTypeSignature == Guid.Empty)
            {
                return;
            }

            var viewer = factory.Create(testInformation.DetailTestTypeSignature);

            if (viewer is not UserControl testViewerPresentation)
            {
                return;
            }

            // Any UserControl returned by the factory is assumed to implement
            // IProvideStartOperation. The cast throws if it does not.
            var startViewerService = (IProvideStartOperation)viewer;
            startViewerService.Start(testViewerContext);

            // The host is assigned only after Start, so the viewer shown already has its context.
            TestViewerHost = testViewerPresentation;
        }

        #endregion
        /// <summary>
        /// Closings performed by closing command
        /// </summary>
        private void Closing()
        {
            // Only the scope from the latest Initialize is held here. If Initialize ran again
            // before Closing, the earlier scope is replaced without being disposed.
            _newLifetimeScope?.Dispose();
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        private void Cleanup()
        {
            // Each setter raises a property change, so the bound window clears too.
            TestType = null;
            TestInformation = null;
            TestViewerHost = null;
        }
    }
}
