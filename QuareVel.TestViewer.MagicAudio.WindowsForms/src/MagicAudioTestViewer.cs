/*
 * Shows a Magic audio test in a three-tab control. The result tab holds the two ear images and an
 * audiogram chart, and the other tabs take the test settings and comment viewers from their
 * provider services. The constructor prepares the chart once with a named area and marker images
 * loaded by name. After that, drawing goes only through MagicAudioChartHelper. Nothing is drawn at
 * construction: each TestEntity change to a MagicAudioTestInformation updates the ear images and
 * redraws the chart. Dispose removes that handler.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using QuareVel.AudiologyTestManagement.Model.Magic.Audio;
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

namespace QuareVel.TestViewer.MagicAudio.WindowsForms
{
    /// <summary>
    /// Shows the audiogram of a Magic audio test, with the tested ear, the test settings and the
    /// comments on their own tabs, as the reports of this test draw it.
    /// </summary>
    [ToolboxItem(false)]
    public class MagicAudioTestViewer : TestViewerBase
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
        /// <summary>
        /// Gets its only area and all marker images in the constructor, before any draw.
        /// </summary>
        private readonly Chart _chart = new Chart { Name = "chart1" };

        /// <summary>
        /// The two provider services are checked but not kept; only the layout helper is needed
        /// after construction.
        /// </summary>
        public MagicAudioTestViewer(
            [NotNull] ITestViewerViewModel viewModel,
            [NotNull] IProvideAdditionalInformationViewerService<ITestSettingsViewer, ITestViewerViewModel> testSettingViewerProviderService,
            [NotNull] IProvideAdditionalInformationViewerService<ITestCommentViewer, ITestCommentViewerViewModel> testCommentViewerProviderService,
            [NotNull] IDevExpressLayoutHelper devExpressLayoutHelper)
            : base(viewModel)
        {
            if (testSettingViewerProviderService == null)
            {
                throw new ArgumentNullException(nameof(testSettingViewerProviderService));
            }

            if (testCommentViewerProviderService == null)
            {
                throw new ArgumentNullException(nameof(testCommentViewerProviderService));
            }

            _devExpressLayoutHelper = devExpressLayoutHelper ?? throw new ArgumentNullException(nameof(devExpressLayoutHelper));

            // The chart area carries the name the chart helper draws into, and the marker images
            // the reports of this test add.
            _chart.ChartAreas.Add(new ChartArea("magicAudioChartArea"));
            // Each name is passed unchanged to GetNamedImageFromResource, so a name must match its
            // resource exactly, odd spellings included. The images are loaded once per viewer
            // instance.
            foreach (var imageName in MarkerImageNames)
            {
                _chart.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource(imageName));
            }

            var testLayout = new LayoutControl { Dock = DockStyle.Fill };
            testLayout.Controls.AddRange(new Control[] { _rightEarImage, _leftEarImage, _chart });
            testLayout.Root.AddItem(string.Empty, _rightEarImage);
            testLayout.Root.AddItem(string.Empty, _leftEarImage);
            testLayout.Root.AddItem(string.Empty, _chart);

            var tabTestResult = new XtraTabPage { Name = "tabTestResult" };
            tabTestResult.Controls.Add(testLayout);
            // The tab captions come from this viewer's resources, as the designer-made viewers'
            // do.
            var resources = new ComponentResourceManager(typeof(MagicAudioTestViewer));
            resources.ApplyResources(tabTestResult, tabTestResult.Name);
            resources.ApplyResources(_tabTestSettings, _tabTestSettings.Name);
            resources.ApplyResources(_tabComments, _tabComments.Name);
            _testInformation.TabPages.AddRange(new[] { tabTestResult, _tabTestSettings, _tabComments });
            Controls.Add(_testInformation);
            Dock = DockStyle.Fill;

            // This handler is hooked before the settings and comments viewers are applied. A test
            // already on the view model shows only after the next TestEntity change.
            viewModel.PropertyChanged += OnTestViewModelPropertyChanged;
            // Each provider's Get() result is handed to the base class together with the tab
            // control and the page it belongs on.
            ApplyTestSettingsViewer(testSettingViewerProviderService.Get(), _testInformation, _tabTestSettings);
            ApplyTestCommentViewer(testCommentViewerProviderService.Get(), _testInformation, _tabComments);
        }

        /// <summary>
        /// As a static field it is set up before any instance constructor runs, so the constructor
        /// can read it even though it is declared below.
        /// </summary>
        private static readonly string[] MarkerImageNames =
        {
            "Bone_Forehead", "Bone_Forehead_Not_Heard", "Left_Ear_Air_Mask", "Left_Ear_Air_Mask_Not_Heard", "Left_Ear_Air_Not_Heared",
            "Left_Ear_Air_Threshold", "Left_Ear_Bone_Forehead_Mask", "Left_Ear_Bone_Forehead_Mask_Not_Heard", "Left_Ear_Bone_Mastoid_Mask",
            "Left_Ear_Bone_Mastoid_Mask_Not_Heard", "Left_Ear_Bone_Not_Heared", "Left_Ear_Bone_Threshold", "Left_Ear_Not_Heard", "Not_Heard",
            "Right_Ear_Air_Mask", "Right_Ear_Air_Mask_Not_Heard", "Right_Ear_Air_Not_Heared", "Right_Ear_Air_Threshold",
            "Right_Ear_Bone_Forehead_Mask", "Right_Ear_Bone_Forehead_Mask_Not_Heard", "Right_Ear_Bone_Mastoid_Mask",
            "Right_Ear_Bone_Mastoid_Mask_Not_Heard", "Right_Ear_Bone_Not_Heared", "Right_Ear_Bone_Threshold", "Right_Ear_Not_Heard",
            "pfeil_hoch_blau", "pfeil_hoch_rot", "pfeil_hoch_sw"
        };

        /// <summary>
        /// Reads the test from the sender, so it ignores a null e and any sender that is not an
        /// ITestViewerViewModel.
        /// </summary>
        private void OnTestViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a new Magic audio test redraws the viewer; any other entity leaves it as it is.
            if (e?.PropertyName != nameof(ITestViewerViewModel.TestEntity) ||
                !((sender as ITestViewerViewModel)?.TestEntity is MagicAudioTestInformation test))
            {
                return;
            }

            // The test captured by the pattern match is passed on, so the update uses the entity
            // read when the event fired.
            this.InvokeIfRequired(() => UpdateTestDetails(test));
        }

        /// <summary>
        /// Sets both ear images from TestHelper's side checks, then redraws the chart from the
        /// given test.
        /// </summary>
        private void UpdateTestDetails(MagicAudioTestInformation magicAudioTestInformation)
        {
            _devExpressLayoutHelper.SetVisible(_rightEarImage, TestHelper.IsRightSide(magicAudioTestInformation));
            _devExpressLayoutHelper.SetVisible(_leftEarImage, TestHelper.IsLeftSide(magicAudioTestInformation));

            // The screen shows the coloured hearing-loss bands that the printed reports leave out.
            MagicAudioChartHelper.UpdateMagicAudioChart(magicAudioTestInformation, _chart, true);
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
