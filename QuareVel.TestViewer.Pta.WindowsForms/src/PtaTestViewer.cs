using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraLayout.Utils;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Pta;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.TestViewer.Common.WindowsForms;
using QuareVel.TestViewer.Common.WindowsForms.Common;
using QuareVel.TestViewer.Common.WindowsForms.Common.Helpers;
using QuareVel.TestViewer.Common.WindowsForms.Resources;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Contracts.Viewers.TestComments;
using QuareVel.TestViewer.Contracts.Viewers.TestSettings;
using QuareVel.UserInterface.WindowsForms.Extensions;

namespace QuareVel.TestViewer.Pta.WindowsForms
{
    /// <summary>
    /// This class represents a test viewer for PTA test details.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public sealed partial class PtaTestViewer : ProvideMonauralTestViewerBase
    {
        /// <summary>
        /// Reference to a <see cref="ITestSettingsViewer">test settings viewer</see>
        /// </summary>
        private readonly ITestSettingsViewer _testSettingsViewer;

        /// <summary>
        /// Reference to a <see cref="ITestCommentViewer">test comments viewer</see>
        /// </summary>
        private readonly ITestCommentViewer _testCommentViewer;

        /// <summary>
        /// Reference to a devexpress layout helper service.
        /// </summary>
        private readonly IDevExpressLayoutHelper _devExpressLayoutHelper;

        /// <summary>
        /// Reference to a service that provides information how to name tests detail
        /// </summary>
        private readonly IProvideDetailTestNameService _detailTestNameService;

        /// <summary>
        /// Flag that indicates if this object has been already disposed.
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="PtaTestViewer"/> class.
        /// This constructor is private for designer support.
        /// </summary>
        private PtaTestViewer()
        {
            // An instance built here has no services and no view model subscription, so its
            // content is never updated.
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PtaTestViewer"/> class.
        /// </summary>
        /// <param name="viewModel">View model for this viewer.</param>
        /// <param name="devExpressLayoutHelper">Devexpress layout helper service.</param>
        /// <exception cref="ArgumentNullException">
        /// The exception is thrown when
        /// <paramref name="devExpressLayoutHelper"/>
        /// is <see langword="null" />.
        /// </exception>
        private PtaTestViewer(
            ITestViewerViewModel viewModel,
            IDevExpressLayoutHelper devExpressLayoutHelper)
            : base(viewModel)
        {
            // Checked before InitializeComponent so that no controls are created when the argument
            // is missing.
            if (devExpressLayoutHelper is null)
            {
                throw new ArgumentNullException(nameof(devExpressLayoutHelper));
            }

            InitializeComponent();

            _devExpressLayoutHelper = devExpressLayoutHelper;

            Dock = DockStyle.Fill;
            AutoScroll = true;
            // Runs after InitializeComponent, so it uses the MinimumSize the designer resources
            // have just applied. Scrollbars appear only once the panel is shrunk below that size.
            AutoScrollMinSize = MinimumSize;

            // Set initial images for the ear pictures.
            _rightEarImage.Image = AppResources.Right_Ear;
            // The ear images are assigned once here. Later updates only toggle their visibility.
            _leftEarImage.Image = AppResources.Left_Ear;

            // Add audiogram images to chart.
            PtaViewerHelper.AddAudiogramImagesToChart(ptaChart, false);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PtaTestViewer"/> class.
        /// </summary>
        /// <param name="viewModel">View model for this viewer.</param>
        /// <param name="testSettingViewerProviderService">Test settings viewer provider service.</param>
        /// <param name="testCommentViewerProviderService">Test comments viewer provider service.</param>
        /// <param name="devExpressLayoutHelper">Devexpress layout helper service.</param>
        /// <param name="staticResourcesService">Reference to a service that provides static resources.</param>
        /// <param name="convertFlashToPcDataValueService">Flash data conversion service.</param>
        /// <param name="detailTestNameService">Reference to service that provides informations about how to name test details</param>
        /// <exception cref="ArgumentNullException">
        /// The exception is thrown when
        /// <paramref name="devExpressLayoutHelper"/>,
        /// <paramref name="staticResourcesService"/>,
        /// <paramref name="convertFlashToPcDataValueService"/>,
        /// <paramref name="detailTestNameService"/>
        /// is <see langword="null" />.
        /// </exception>
        public PtaTestViewer(
            ITestViewerViewModel viewModel,
            IProvideAdditionalInformationViewerService<ITestSettingsViewer, ITestViewerViewModel> testSettingViewerProviderService,
            IProvideAdditionalInformationViewerService<ITestCommentViewer, ITestCommentViewerViewModel> testCommentViewerProviderService,
            IDevExpressLayoutHelper devExpressLayoutHelper,
            IProvideStaticResourcesService staticResourcesService,
            QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter.IConvertFlashToPcDataValueService convertFlashToPcDataValueService,
            IProvideDetailTestNameService detailTestNameService)
            : this(viewModel, devExpressLayoutHelper)
        {
            if (staticResourcesService is null)
            {
                throw new ArgumentNullException(nameof(staticResourcesService));
            }

            if (convertFlashToPcDataValueService is null)
            {
                throw new ArgumentNullException(nameof(convertFlashToPcDataValueService));
            }

            if (detailTestNameService is null)
            {
                throw new ArgumentNullException(nameof(detailTestNameService));
            }

            // Dispose detaches the handler through ViewModel, so ViewModel must stay the same
            // instance that is subscribed below. Otherwise the handler stays attached.
            ViewModel = viewModel;
            _detailTestNameService = detailTestNameService;

            // Link to test detail changes.
            viewModel.PropertyChanged += OnTestViewModelPropertyChanged;

            // Provide test settings viewer.
            _testSettingsViewer = testSettingViewerProviderService.Get();
            // The settings viewer goes into the first page of the lower tab control, and the
            // comments viewer goes into the second.
            ApplyTestSettingsViewer(
                _testSettingsViewer,
                xtraTabControl2,
                _pageTestSettings);

            // Provide test comments viewer.
            _testCommentViewer = testCommentViewerProviderService.Get();
            ApplyTestCommentViewer(
                _testCommentViewer,
                xtraTabControl2,
                _pageComments);
        }

        /// <summary>
        /// Releases all resources used by this <see cref="T:System.ComponentModel.Component"/>.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls no-ops, including the call into the base class.
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                if (ViewModel is not null)
                {
                    // The view model holds this viewer through the handler delegate. Detaching it
                    // stops the view model from keeping a disposed viewer alive and calling into
                    // it.
                    ViewModel.PropertyChanged -= OnTestViewModelPropertyChanged;
                }

                _pageTestSettings?.Dispose();
                _pageComments?.Dispose();

                components?.Dispose();
            }

            // The base class is disposed only after this viewer's own subscription and tab pages
            // have been released.
            base.Dispose(disposing);

            // Set only after base.Dispose returns. If the base throws, the flag stays false and a
            // later call runs the cleanup again.
            _isDisposed = true;
        }

        /// <summary>
        /// Action method that is invoked when a property of the test view model
        /// is changed. The method updates this test viewer depending on the changed
        /// property.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Changed event arguments.</param>
        private void OnTestViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null argument carries no property name, so there is nothing to react to.
            if (e is null)
            {
                return;
            }

            // Reads the entity from the sender rather than from ViewModel. Events from any other
            // sender type are ignored, and a TestEntity that is not a PTA result leaves the
            // previous content on screen.
            if (sender is not ITestViewerViewModel viewModel)
            {
                return;
            }

            // React depending on changed property.
            if (e.PropertyName == nameof(ViewModel.TestEntity))
            {
                // test entity changed
                if (viewModel.TestEntity is not PtaTestInformation testDetail)
                {
                    // No PTA test detail provided.
                    return;
                }

                // Update viewer content.
                this.InvokeIfRequired(() => UpdatePtaTestInformation(testDetail));
            }
        }

        /// <summary>
        /// Updates pta test viewer with given PTA test detail.
        /// </summary>
        /// <param name="testInformation">PTA test detail to display information of.</param>
        /// <exception cref="ArgumentNullException">The exception is thrown when the <paramref name="testInformation"/> is <see langword="null" />.</exception>
        private void UpdatePtaTestInformation(PtaTestInformation testInformation)
        {
            // Check if arguments are valid.
            if (testInformation is null)
            {
                // Never hit from the property-changed handler, because its type pattern already
                // rejects null. This only guards other callers.
                throw new ArgumentNullException(nameof(testInformation));
            }

            // Update ear pictures (left or right side or both).
            _devExpressLayoutHelper.SetVisible(_rightEarImage, TestHelper.IsRightSide(testInformation));
            // Each ear image is shown only for its own side. Both show for a test that covers both
            // sides, and neither shows if IsRightSide and IsLeftSide are both false.
            _devExpressLayoutHelper.SetVisible(_leftEarImage, TestHelper.IsLeftSide(testInformation));

            // Update test result header via detailed test name.
            if (TestResultHeader is not null)
            {
                // The header is filled by the name service from the test's own name and type code,
                // with TestType.PureToneAudiometry passed as the test type.
                TestResultHeader.Text = _detailTestNameService.GetTestNameByOrderedPreferredCriteria(
                    testInformation.TestName,
                    testInformation.TestTypeCode,
                    TestType.Audiogram);
            }

            // Update the chart.
            PtaViewerHelper.UpdatePtaChart(
                testInformation,
                ptaChart);

            // Update the audio result table.
            PtaViewerHelper.UpdateAudioResultTable(
                _gridControlAudioResult,
                _bandedGridViewAudioResults,
                new List<PtaTestInformation> { testInformation });
        }
    }
}
