/*
 * Shows an ETF test in a three-tab control. The result tab's layout holds the two ear images, the
 * ear canal volume label and the chart. The other two tabs take the test settings and comment
 * viewers from their provider services. Nothing is drawn at construction. Each TestEntity change
 * to an EtfTestInformation updates the images and label and redraws the chart through
 * EtfChartHelper. Dispose removes that handler again.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using QuareVel.AudiologyTestManagement.Model.Etf;
using QuareVel.Infrastructure.Annotations;
using QuareVel.TestViewer.Common.WindowsForms;
using QuareVel.TestViewer.Common.WindowsForms.Common;
using QuareVel.TestViewer.Common.WindowsForms.Common.Helpers;
using QuareVel.TestViewer.Common.WindowsForms.Resources;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Contracts.Viewers.TestComments;
using QuareVel.TestViewer.Contracts.Viewers.TestSettings;
using QuareVel.UserInterface.WindowsForms.Extensions;

namespace QuareVel.TestViewer.Etf.WindowsForms
{
    /// <summary>
    /// Shows an ETF test: the tested ear, the ear canal volume and the admittance trace, with the
    /// test settings and the comments on their own tabs.
    /// </summary>
    [ToolboxItem(false)]
    public class EtfTestViewer : TestViewerBase
    {
        /// <summary>
        /// Sets the visibility of each ear image on every update.
        /// </summary>
        private readonly IDevExpressLayoutHelper _devExpressLayoutHelper;
        /// <summary>
        /// Holds the result, settings and comments pages, in that order.
        /// </summary>
        private readonly XtraTabControl _testInformation = new XtraTabControl { Dock = DockStyle.Fill };
        private readonly XtraTabPage _tabTestSettings = new XtraTabPage { Name = "tabTestSettings" };
        private readonly XtraTabPage _tabComments = new XtraTabPage { Name = "tabComments" };
        /// <summary>
        /// Both ear images exist from the start. Each update sets each image's visibility from
        /// TestHelper's side checks for the test.
        /// </summary>
        private readonly PictureEdit _rightEarImage = new PictureEdit { Name = "_rightEarImage", Image = AppResources.Right_Ear };
        private readonly PictureEdit _leftEarImage = new PictureEdit { Name = "_leftEarImage", Image = AppResources.Left_Ear };
        private readonly LabelControl _labelEcv = new LabelControl { Name = "labelEcv" };
        /// <summary>
        /// Gets its chart area from EtfChartHelper on the first draw, not in the constructor.
        /// </summary>
        private readonly Chart _chart = new Chart { Name = "chart1" };

        public EtfTestViewer(
            [NotNull] ITestViewerViewModel viewModel,
            [NotNull] IProvideAdditionalInformationViewerService<ITestSettingsViewer, ITestViewerViewModel> testSettingViewerProviderService,
            [NotNull] IProvideAdditionalInformationViewerService<ITestCommentViewer, ITestCommentViewerViewModel> testCommentViewerProviderService,
            [NotNull] IDevExpressLayoutHelper devExpressLayoutHelper)
            : base(viewModel)
        {
            // The two provider services are used only during construction, so they are checked but
            // not kept.
            if (testSettingViewerProviderService == null)
            {
                throw new ArgumentNullException(nameof(testSettingViewerProviderService));
            }

            if (testCommentViewerProviderService == null)
            {
                throw new ArgumentNullException(nameof(testCommentViewerProviderService));
            }

            _devExpressLayoutHelper = devExpressLayoutHelper ?? throw new ArgumentNullException(nameof(devExpressLayoutHelper));

            var testLayout = new LayoutControl { Dock = DockStyle.Fill };
            testLayout.Controls.AddRange(new Control[] { _rightEarImage, _leftEarImage, _labelEcv, _chart });
            testLayout.Root.AddItem(string.Empty, _rightEarImage);
            testLayout.Root.AddItem(string.Empty, _leftEarImage);
            testLayout.Root.AddItem(string.Empty, _labelEcv);
            testLayout.Root.AddItem(string.Empty, _chart);

            var tabTestResult = new XtraTabPage { Name = "tabTestResult" };
            tabTestResult.Controls.Add(testLayout);
            // The tab captions come from this viewer's resources, as the designer-made viewers'
            // do.
            var resources = new ComponentResourceManager(typeof(EtfTestViewer));
            resources.ApplyResources(tabTestResult, tabTestResult.Name);
            resources.ApplyResources(_tabTestSettings, _tabTestSettings.Name);
            resources.ApplyResources(_tabComments, _tabComments.Name);
            _testInformation.TabPages.AddRange(new[] { tabTestResult, _tabTestSettings, _tabComments });
            Controls.Add(_testInformation);
            Dock = DockStyle.Fill;

            // This handler is hooked before the settings and comments viewers are applied. Nothing
            // here calls UpdateTestDetails, so a test already on the view model shows only after
            // the next TestEntity change.
            viewModel.PropertyChanged += OnTestViewModelPropertyChanged;
            // Each provider's Get() result is handed to the base class together with the tab
            // control and the page it belongs on.
            ApplyTestSettingsViewer(testSettingViewerProviderService.Get(), _testInformation, _tabTestSettings);
            ApplyTestCommentViewer(testCommentViewerProviderService.Get(), _testInformation, _tabComments);
        }

        /// <summary>
        /// Reads the test from the sender, so it ignores a null e and any sender that is not an
        /// ITestViewerViewModel.
        /// </summary>
        private void OnTestViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a new ETF test redraws the viewer; any other entity leaves it as it is.
            if (e?.PropertyName != nameof(ITestViewerViewModel.TestEntity) ||
                !((sender as ITestViewerViewModel)?.TestEntity is EtfTestInformation test))
            {
                return;
            }

            // The test captured by the pattern match is passed on, so the update uses the entity
            // read when the event fired.
            this.InvokeIfRequired(() => UpdateTestDetails(test));
        }

        /// <summary>
        /// Sets both ear images, the volume label and the chart from the given test; the chart
        /// helper clears the old series first.
        /// </summary>
        private void UpdateTestDetails(EtfTestInformation etfTestInformation)
        {
            _devExpressLayoutHelper.SetVisible(_rightEarImage, TestHelper.IsRightSide(etfTestInformation));
            _devExpressLayoutHelper.SetVisible(_leftEarImage, TestHelper.IsLeftSide(etfTestInformation));
            _labelEcv.Text = EtfChartHelper.GetEcvText(etfTestInformation);
            EtfChartHelper.DrawEtfChart(_chart, etfTestInformation);
        }

        /// <summary>
        /// Unhooks the handler added in the constructor, so the view model stops calling into a
        /// disposed control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && ViewModel != null)
            {
                ViewModel.PropertyChanged -= OnTestViewModelPropertyChanged;
            }

            base.Dispose(disposing);
        }
    }
}
