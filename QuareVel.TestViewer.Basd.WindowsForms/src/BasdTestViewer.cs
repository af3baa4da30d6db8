/*
 * Shows one test result in a tab control whose first tab holds the result layout, while the
 * device-information and comments tabs receive viewers obtained from injected provider services.
 * The view model's PropertyChanged event drives updates: when its TestEntity changes to a
 * BasdTestInformation, the handler marshals to the UI thread and UpdateTestDetails refills the
 * header, ear icons and detail labels. Dispose unsubscribes from that event and disposes the two
 * extra tab pages.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using QuareVel.Infrastructure.Annotations;
using QuareVel.AudiologyTestManagement.Extensions.Basd;
using QuareVel.AudiologyTestManagement.Model.Basd;
using QuareVel.TestViewer.Common.WindowsForms;
using QuareVel.TestViewer.Common.WindowsForms.Common;
using QuareVel.TestViewer.Common.WindowsForms.Common.Helpers;
using QuareVel.TestViewer.Common.WindowsForms.Resources;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Contracts.Viewers.TestComments;
using QuareVel.TestViewer.Contracts.Viewers.TestSettings;

namespace QuareVel.TestViewer.Basd.WindowsForms
{
	[ToolboxItem(false)]
	public partial class BasdTestViewer : TestViewerBase
	{
        private readonly IDevExpressLayoutHelper _devExpressLayoutHelper;
        private bool _isDisposed;

		/// <summary>
		/// Builds only the controls; the layout helper stays null and no view model is attached.
		/// </summary>
		private BasdTestViewer()
		{
			InitializeComponent();
		}

		public BasdTestViewer([NotNull] ITestViewerViewModel viewModel, [NotNull] IDevExpressLayoutHelper devExpressLayoutHelper) : base(viewModel)
		{
		    // Rejects a null helper here, since UpdateTestDetails uses it with no check of its
		    // own.
		    if (devExpressLayoutHelper == null) { throw new ArgumentNullException(nameof(devExpressLayoutHelper)); }

			InitializeComponent();
            _devExpressLayoutHelper = devExpressLayoutHelper;
			Dock = DockStyle.Fill;
			AutoScroll = true;
			// Makes the control scroll rather than shrink below its designed minimum size.
			AutoScrollMinSize = MinimumSize;

			_rightEarImage.Image = AppResources.Right_Ear;
			_leftEarImage.Image = AppResources.Left_Ear;
			// One empty menu instance is shared by both ear images.
			var emptyContextMenu = new ContextMenu();
			_rightEarImage.Properties.ContextMenu = emptyContextMenu;
			_leftEarImage.Properties.ContextMenu = emptyContextMenu;
		}

        /// <summary>
        /// Chains to the other constructor first, so every control exists before the extra tabs are
        /// filled and the event handler can fire.
        /// </summary>
        public BasdTestViewer([NotNull] ITestViewerViewModel viewModel, [NotNull] IProvideAdditionalInformationViewerService<ITestSettingsViewer, ITestViewerViewModel> testSettingViewerProviderService, [NotNull] IProvideAdditionalInformationViewerService<ITestCommentViewer, ITestCommentViewerViewModel> testCommentViewerProviderService, [NotNull] IDevExpressLayoutHelper devExpressLayoutHelper) : this(viewModel, devExpressLayoutHelper)
        {
            ViewModel = viewModel;

            // Dispose removes this subscription, which keeps the view model from holding a
            // reference to a disposed viewer.
            ViewModel.PropertyChanged += OnTestViewModelPropertyChanged;

            var testSettingViewer = testSettingViewerProviderService.Get();
            ApplyTestSettingsViewer(testSettingViewer, TestInformation, tabDeviceInformation);

            var testCommentViewer = testCommentViewerProviderService.Get();
            ApplyTestCommentViewer(testCommentViewer, TestInformation, tabComments);
		}

		private void OnTestViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Only a TestEntity change of a BasdTestInformation gets through; other property
			// names, senders and entity types are ignored.
			if (e == null) { return; }

			if (e.PropertyName == "TestEntity")
		    {
		        var testViewerViewModel = sender as ITestViewerViewModel;
                if (testViewerViewModel == null) { return; }

		        var test = testViewerViewModel.TestEntity as BasdTestInformation;
                if (test == null) { return; }

                // The event may be raised off the UI thread, so BeginInvoke queues the update
                // without blocking the raiser; the captured test is the value read at the time of
                // the event.
                if (InvokeRequired)
		        {
                    BeginInvoke(new MethodInvoker(() => UpdateTestDetails(test)));
		        }
		        else
		        {
		            UpdateTestDetails(test);
                }
		    }
		}

		protected override void Dispose(bool disposing)
        {
            // The flag is only set when disposing is true, so a finalizer-path call does not block
            // a later explicit Dispose.
            if (_isDisposed) { return; }

            if (disposing)
		    {
                if (ViewModel != null)
                {
		            ViewModel.PropertyChanged -= OnTestViewModelPropertyChanged;
		        }

                // The tab pages are disposed here explicitly, along with the viewers that were
                // placed on them.
                tabDeviceInformation?.Dispose();
                tabComments?.Dispose();

                components?.Dispose();

                _isDisposed = true;
		    }

		    base.Dispose(disposing);
		}

        private void UpdateTestDetails([NotNull] BasdTestInformation testInformation)
        {
            if (testInformation == null) { throw new ArgumentNullException(nameof(testInformation)); }

            // Each ear image is shown or hidden on its own, so one, both or neither can be
            // visible.
            _devExpressLayoutHelper.SetVisible(_rightEarImage, TestHelper.IsRightSide(testInformation));
            _devExpressLayoutHelper.SetVisible(_leftEarImage, TestHelper.IsLeftSide(testInformation));

			testResultHeader.Text = testInformation.TestName;

            var result = testInformation.PrepareResult(GlobalTestHelper.FormatUnit);

            // These four rows are passed no layout item, so they stay visible with empty text when
            // a value is null; only frequency, trials and reversals collapse.
            SetTextOrHide(labelTestMode, result.TestMode);
		    SetTextOrHide(labelPresentation, result.Presentation);
		    SetTextOrHide(labelLevel, result.Level);
		    SetTextOrHide(labelResult, result.Result);
		    SetTextOrHide(labelFrequency, result.Frequency, layoutControlFrequency);
		    SetTextOrHide(labelTrials, result.Trials, layoutControlTrials);
		    SetTextOrHide(labelReversals, result.Reversals, layoutControlReversals);
		}

        /// <summary>
        /// Writes the value into the label. When a row item is given, the row is hidden when the
        /// value is null and shown otherwise, so a row hidden for one test shows again for a later
        /// test that has the value.
        /// </summary>
        private static void SetTextOrHide(LabelControl labelControl, string value, LayoutControlItem control = null)
		{
			labelControl.Text = value;
			if (control != null)
		    {
				control.Visibility = value == null ? DevExpress.XtraLayout.Utils.LayoutVisibility.Never : DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
			}
		}
	}
}
