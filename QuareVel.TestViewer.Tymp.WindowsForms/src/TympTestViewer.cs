using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Tymp;
using QuareVel.JALROVEX.Model.Common;
using QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.Tymp;
using QuareVel.AudiologyTestManagement.Model;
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
using QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;

namespace QuareVel.TestViewer.Tymp.WindowsForms
{
	/// <summary>
	/// Provides a viewer for the results of a Tymp test.
	/// </summary>
	[ToolboxItem(false)]
	public sealed partial class TympTestViewer : ProvideMonauralTestViewerBase
	{
		#region Fields

		private readonly IDevExpressLayoutHelper _devExpressLayoutHelper;

		private bool _isDisposed;

		#endregion


		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="devExpressLayoutHelper">Defines a helper for simple controlling of DevExpress
		/// components.</param>
		/// <exception cref="ArgumentNullException">Is thrown when an argument passed to a method is
		/// invalid because it is <see langword="null" />.</exception>
		public TympTestViewer(IDevExpressLayoutHelper devExpressLayoutHelper)
		{
			// Checked before InitializeComponent, so no controls are created when the helper is
			// missing.
			if (devExpressLayoutHelper == null)
				throw new ArgumentNullException(nameof(devExpressLayoutHelper));

			// Must run before the fields below, because it creates the image controls they assign
			// to.
			InitializeComponent();

			_devExpressLayoutHelper = devExpressLayoutHelper;

			Dock       = DockStyle.Fill;
			AutoScroll = true;

			// MinimumSize comes from the designer resources, so this must follow
			// InitializeComponent. Scrollbars appear once the control is shrunk below that size.
			AutoScrollMinSize = MinimumSize;

			_rightEarImage.Image = AppResources.Right_Ear;
			_leftEarImage.Image  = AppResources.Left_Ear;
		}

		/// <summary>
		/// Creates the viewer with its view model and the services it needs.
		/// </summary>
		/// <param name="viewModel">Defines the view model.</param>
		/// <param name="devExpressLayoutHelper">Defines a helper for simple controlling of DevExpress
		/// components.</param>
		/// <exception cref="ArgumentNullException">Is thrown when an argument passed to a method is
		/// invalid because it is <see langword="null" />.</exception>
		public TympTestViewer(ITestViewerViewModel                                                                              viewModel,
		                      IProvideAdditionalInformationViewerService<ITestSettingsViewer, ITestViewerViewModel>             testSettingViewerProviderService,
		                      IProvideAdditionalInformationViewerService<ITestCommentViewer, ITestCommentViewerViewModel> testCommentViewerProviderService,
		                      IProvideStaticResourcesService                                                                    staticResourcesService,
		                      IDevExpressLayoutHelper                                                                           devExpressLayoutHelper,
		                      IConvertFlashToPcDataValueService                                                                 convertFlashToPcDataValueService) : this(devExpressLayoutHelper)
		{
			// The chained constructor has already run, so the designer controls exist even when
			// one of these checks throws.
			if (viewModel == null)
				throw new ArgumentNullException(nameof(viewModel));
			if (testSettingViewerProviderService == null)
				throw new ArgumentNullException(nameof(testSettingViewerProviderService));
			if (testCommentViewerProviderService == null)
				throw new ArgumentNullException(nameof(testCommentViewerProviderService));
			if (staticResourcesService == null)
				throw new ArgumentNullException(nameof(staticResourcesService));
			if (convertFlashToPcDataValueService == null)
				throw new ArgumentNullException(nameof(convertFlashToPcDataValueService));

			ViewModel = viewModel;

			// ViewModel is assigned first so the handler and Dispose both see the same instance.
			ViewModel.PropertyChanged += OnTestViewModelPropertyChanged;

			var testSettingViewer = testSettingViewerProviderService.Get();
			ApplyTestSettingsViewer(testSettingViewer,
			                        TestInformation,
			                        tabDeviceInformation);

			var testCommentViewer = testCommentViewerProviderService.Get();
			ApplyTestCommentViewer(testCommentViewer,
			                       TestInformation,
			                       tabComments);
		}

		#endregion


		#region Protected methods

		/// <summary>
		/// Releases the unmanaged resources used by this control and optionally releases the
		/// managed resources.
		/// </summary>
		/// <param name="disposing"><see langword="true" /> to release both managed and
		/// unmanaged resources; <see langword="false" /> to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			// Dispose can be called more than once. The flag is set only on the disposing path, so
			// a second call does not unsubscribe or dispose the tab pages again.
			if (_isDisposed)
				return;

			if (disposing)
			{
				if (ViewModel != null)
				{
					// Unsubscribing stops a longer-lived view model from keeping this control
					// alive and from calling into it after disposal.
					ViewModel.PropertyChanged -= OnTestViewModelPropertyChanged;
				}

				// The tab pages were handed the settings and comment viewers in the constructor
				// and are released here with the rest of the control.
				tabDeviceInformation?.Dispose();
				tabComments?.Dispose();

				components?.Dispose();

				_isDisposed = true;
			}

			base.Dispose(disposing);
		}

		#endregion


		#region Private methods

		/// <summary>
		/// Is called when the property of the view model is changed.
		/// </summary>
		/// <param name="sender">Defines the origin of the event.</param>
		/// <param name="e">Defines the arguments needed for the event
		/// <see cref="INotifyPropertyChanged.PropertyChanged" />.</param>
		private void OnTestViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e == null)
				return;

			// Only a change of TestEntity refreshes the view. Other property changes leave the
			// labels and chart as they are.
			if (e.PropertyName == nameof(ITestViewerViewModel.TestEntity))
			{
				// The sender is read instead of the ViewModel property. Senders that are not
				// ITestViewerViewModel, and entities that are not TympTestInformation, are ignored
				// without error.
				var viewModel = sender as ITestViewerViewModel;
				var testInformation = viewModel?.TestEntity as TympTestInformation;
				// This may be null and is passed on to GetTestDetailName as it is.
				var audiologyTestInformation = viewModel?.AudiologyTestInformation;

				if (testInformation == null)
					return;

				// The view model may raise PropertyChanged off the UI thread, so control updates
				// are marshalled to the thread that owns this control.
				this.InvokeIfRequired(() =>
				{
					UpdateTestDetails(testInformation, audiologyTestInformation);
				});
			}
		}

		private void UpdateTestDetails(TympTestInformation testInformation, AudiologyTestInformation audiologyTestInformation)
		{
			if (testInformation == null)
				throw new ArgumentNullException(nameof(testInformation));

			// Each ear image is shown or hidden on its own from the test side, so the header row
			// reflects the ear that was tested.
			_devExpressLayoutHelper.SetVisible(_rightEarImage, TestHelper.IsRightSide(testInformation));
			_devExpressLayoutHelper.SetVisible(_leftEarImage, TestHelper.IsLeftSide(testInformation));

			TestResultHeader.Text = testInformation.GetTestDetailName(audiologyTestInformation);
			labelPeak.Text = TympViewerHelper.GetPeakText(testInformation);
			labelECV.Text = TympViewerHelper.GetEcvText(testInformation);
			labelProbetone.Text = TympViewerHelper.GetProbetoneText(testInformation);
			labelPressure.Text = TympViewerHelper.GetPressureText(testInformation);

			// The chart is drawn last, after all the value labels have been filled.
			TympViewerHelper.DrawTympChart(chart1, testInformation);
		}

		#endregion
    }
}
