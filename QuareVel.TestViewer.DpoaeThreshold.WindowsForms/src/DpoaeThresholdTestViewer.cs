/*
 * Shows one DPOAE threshold test result as a Windows Forms control: a header with ear icons, a
 * threshold chart, and tabs for the DP-gram, the DP I/O functions, the test settings and the
 * comments. The constructor builds the layout, puts child viewers into the DP-gram and I/O tabs,
 * and fills the settings and comments tabs from provider services. It then listens to the view
 * model. When TestEntity changes to a DpoaeThresholdTestInformation, the handler moves onto the UI
 * thread and redraws the icons, the chart and both child viewers. Dispose removes the listener.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using QuareVel.Infrastructure.Annotations;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Extensions;
using QuareVel.AudiologyTestManagement.Extensions.DpoaeThreshold;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.DpoaeDiagnostic;
using QuareVel.AudiologyTestManagement.Model.DpoaeThreshold;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.TestViewer.Common.WindowsForms;
using QuareVel.TestViewer.Common.WindowsForms.Common;
using QuareVel.TestViewer.Common.WindowsForms.Common.Helpers;
using QuareVel.TestViewer.Common.WindowsForms.Resources;
using QuareVel.TestViewer.Dpoae.Common.WindowsForms;
using QuareVel.TestViewer.Dpoae.Common.WindowsForms.DpGram;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Contracts.Viewers.TestComments;
using QuareVel.TestViewer.Contracts.Viewers.TestSettings;
using ITestCommentViewer = QuareVel.TestViewer.Contracts.Viewers.TestComments.ITestCommentViewer;

namespace QuareVel.TestViewer.DpoaeThreshold.WindowsForms
{
    public sealed partial class DpoaeThresholdTestViewer : TestViewerBase
    {
        private bool _isDisposed;
        private readonly IDevExpressLayoutHelper _devExpressLayoutHelper;
        private readonly DpGramViewer _dpGramViewer;

        private readonly QuareVel.TestViewer.Dpoae.Common.WindowsForms.DpIoFunctionsViewer
            _dpIoFunctionsViewer;

        /// <summary>
        /// Builds only the layout, with no view model, no event subscription and no child viewers,
        /// so the readonly viewer fields stay null.
        /// </summary>
        private DpoaeThresholdTestViewer()
        {
            InitializeComponent();
        }

        public DpoaeThresholdTestViewer([NotNull] ITestViewerViewModel viewModel
            , [NotNull] IProvideAdditionalInformationViewerService<ITestSettingsViewer, ITestViewerViewModel> testSettingViewerProviderService
            , [NotNull] IProvideAdditionalInformationViewerService<ITestCommentViewer, ITestCommentViewerViewModel> testCommentViewerProviderService
            , [NotNull] IDevExpressLayoutHelper devExpressLayoutHelper) :
            base(viewModel)
        {
            // Only the layout helper is checked here; viewModel has already been passed to the
            // base constructor.
            if (devExpressLayoutHelper == null)
            {
                throw new ArgumentNullException(nameof(devExpressLayoutHelper));
            }

            _devExpressLayoutHelper = devExpressLayoutHelper;

            InitializeComponent();
            viewModel.PropertyChanged += OnTestViewModelPropertyChanged;
            Dock = DockStyle.Fill;
            AutoScroll = true;
            // Scrollbars appear once the control is shrunk below the minimum size set from
            // resources.
            AutoScrollMinSize = MinimumSize;

            _rightEarImage.Image = AppResources.Right_Ear;
            _leftEarImage.Image = AppResources.Left_Ear;
            // Both icons share one empty menu, which is shown instead of the picture editor's own
            // right-click menu.
            var contextMenu = new ContextMenu();
            _rightEarImage.Properties.ContextMenu = contextMenu;
            _leftEarImage.Properties.ContextMenu = contextMenu;

            DpoaeThresholdChartHelper.AddImagesToChart(chart1);
            var dpGramViewerViewModel = new DpGramViewerViewModel
            {
                TestInformation = viewModel.TestEntity
            };
            _dpGramViewer = new DpGramViewer(ViewModel, dpGramViewerViewModel, devExpressLayoutHelper)
            {
                Dock = DockStyle.Fill
            };
            tabDpGram.Controls.Add(_dpGramViewer);
            _dpIoFunctionsViewer = new DpIoFunctionsViewer(viewModel, devExpressLayoutHelper)
            {
                Dock = DockStyle.Fill
            };
            tabDpIoFunctions.Controls.Add(_dpIoFunctionsViewer);
            // The settings and comments viewers come from the injected services, and the base
            // helpers place them into their tab pages.
            var testSettingsViewer = testSettingViewerProviderService.Get();
            ApplyTestSettingsViewer(testSettingsViewer, testInformation, tabTestSettings);
            var testCommentViewer = testCommentViewerProviderService.Get();
            ApplyTestCommentViewer(testCommentViewer, testInformation, tabComments);
        }

        protected override void Dispose(bool disposing)
        {
            // A second Dispose call returns early. The flag is set only on the disposing path, so
            // a call with disposing false still reaches base.Dispose.
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                if (ViewModel != null)
                {
                    ViewModel.PropertyChanged -= OnTestViewModelPropertyChanged;
                }
                // These two pages are disposed here explicitly, and before the components
                // container.
                tabTestSettings?.Dispose();
                tabComments?.Dispose();

                components?.Dispose();

                _isDisposed = true;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Ignores null arguments, senders that are not ITestViewerViewModel, other property names,
        /// and entities of other types.
        /// </summary>
        private void OnTestViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            if (!(sender is ITestViewerViewModel testViewerViewModel))
            {
                return;
            }

            if (e.PropertyName == nameof(testViewerViewModel.TestEntity))
            {
                if (!(testViewerViewModel.TestEntity is DpoaeThresholdTestInformation testDetail))
                {
                    return;
                }
                // Events raised off the UI thread are queued with BeginInvoke, so the raising
                // thread does not wait; the matched entity is captured for the queued call.
                if (InvokeRequired)
                {
                    BeginInvoke(new MethodInvoker(() => { UpdateTestDetails(testDetail); }));
                }
                else
                {
                    UpdateTestDetails(testDetail);
                }
            }
        }

        /// <summary>
        /// Receives only non-null entities, because the type pattern in the handler rejects null.
        /// The ear icons and the threshold chart are refreshed before the branch, so they are
        /// updated even when there are no points.
        /// </summary>
        private void UpdateTestDetails(
            DpoaeThresholdTestInformation dpoaeThresholdTestInformation)
        {
            _devExpressLayoutHelper.SetVisible(_rightEarImage, TestHelper.IsRightSide(dpoaeThresholdTestInformation));
            _devExpressLayoutHelper.SetVisible(_leftEarImage, TestHelper.IsLeftSide(dpoaeThresholdTestInformation));

            DpoaeThresholdChartHelper.UpdateDpoaeThresholdChart(dpoaeThresholdTestInformation, chart1, false);
            // Both a null and a non-positive NumberOfPoints take this path, for example 0.
            if (dpoaeThresholdTestInformation?.NumberOfPoints == null ||
                dpoaeThresholdTestInformation.NumberOfPoints <= 0)
            {
                // With no points, the I/O viewer gets one-element arrays holding defaults: 0 for
                // the ints, 0.0 for the doubles and a null result. The same int array fills both
                // frequency arguments, and the same double array fills both level arguments.
                var array = new int[1];
                var datapoint = new JalrovexTestResultDetail[1];
                var floatArray = new double[1];
                // Even with no points, the DP-gram is still drawn from the converted entity, in
                // wide range.
                _dpGramViewer.ShowWideRange = true;
                _dpGramViewer.UpdateDpGram(dpoaeThresholdTestInformation.ToDeviceTestInformation(), _dpGramViewer.DpGramChart, true);
                _dpIoFunctionsViewer.UpdateDpIoFunctions(array, array, floatArray,
                    floatArray, datapoint);
                return;
            }

            var singleResultsWithFrequencyResultsDictionary = dpoaeThresholdTestInformation.GetSingleLevelResults();
            var testedFrequencies =
                dpoaeThresholdTestInformation.GetTestedFrequencies(singleResultsWithFrequencyResultsDictionary);
            _dpGramViewer.ShowWideRange = true;
            // The entity is converted once, and that one result feeds both the DP-gram and the
            // single-result elements passed to the I/O viewer.
            var deviceTestInformation = dpoaeThresholdTestInformation.ToDeviceTestInformation();
            _dpGramViewer.UpdateDpGram(deviceTestInformation, _dpGramViewer.DpGramChart, true);
            // The five sequences are passed in the order the I/O viewer expects: the
            // second-frequency values, the nominal levels, the DPOAE levels, the noise levels, and
            // then the single results.
            _dpIoFunctionsViewer.UpdateDpIoFunctions(dpoaeThresholdTestInformation.Frequency2Elements,
                         dpoaeThresholdTestInformation.Frequency2NominalLevelElements,
                         dpoaeThresholdTestInformation.DpoaeElements,
                         dpoaeThresholdTestInformation.NoiseElements,
                         deviceTestInformation.SingleResultElements);
        }
    }
}
