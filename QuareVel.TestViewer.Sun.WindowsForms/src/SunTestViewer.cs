/*
 * A test-viewer control for Sun test results. The public constructor checks its services,
 * subscribes to the view model's PropertyChanged event, and loads a settings viewer and a comment
 * viewer into the device-information and comments tabs. When the view model's TestEntity changes
 * to a SunTestInformation, the handler runs on the control's thread. It fills the labels, ear
 * images and the three-lamp result gauge, then starts both viewers with the same entity. Dispose
 * undoes the subscription and releases the extra tab pages.
 */
namespace QuareVel.TestViewer.Sun.WindowsForms
{
	using DevExpress.XtraGauges.Core.Model;
	using DevExpress.XtraGauges.Win.Base;
	using DevExpress.XtraGauges.Win.Gauges.State;
	using global::QuareVel.AudiologyTestManagement.Contracts.Model;
	using global::QuareVel.AudiologyTestManagement.Extensions;
	using global::QuareVel.AudiologyTestManagement.Extensions.Sun;
	using global::QuareVel.AudiologyTestManagement.Model.Sun;
	using global::QuareVel.FlashDataManagement.Contracts.Services.ValueConverter;
	using global::QuareVel.Infrastructure.Annotations;
	using global::QuareVel.ResourceManagement.Contracts.Services;
	using global::QuareVel.TestViewer.Common.WindowsForms;
	using global::QuareVel.TestViewer.Common.WindowsForms.Common;
	using global::QuareVel.TestViewer.Contracts.Services.TestViewers;
	using global::QuareVel.TestViewer.Contracts.Viewers;
	using global::QuareVel.TestViewer.Contracts.Viewers.TestComments;
	using global::QuareVel.TestViewer.Contracts.Viewers.TestSettings;
	using global::QuareVel.UserInterface.WindowsForms.Extensions;
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	[ToolboxItem(false)]
	public sealed partial class SunTestViewer : TestViewerBase
	{
		/// <summary>
		/// Taken from the provider once at construction and started with each new Sun entity; the
		/// null-conditional call at the update tolerates a provider that returned null.
		/// </summary>
		private readonly ITestSettingsViewer _testSettingsViewer;
		private readonly ITestCommentViewer _testCommentViewer;
		/// <summary>
		/// Set once disposal with disposing true has run, so a repeated Dispose call returns at
		/// once.
		/// </summary>
		private bool _isDisposed;
		/// <summary>
		/// Shows and hides controls through their layout items; every visibility switch in
		/// UpdateTestDetails goes through it.
		/// </summary>
		private readonly IDevExpressLayoutHelper _devExpressLayoutHelper;

		/// <summary>
		/// Builds the designed controls only; no view model, helper or viewer is assigned, so
		/// UpdateTestDetails would fail on the null helper.
		/// </summary>
		private SunTestViewer()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Rejects a null helper before InitializeComponent runs, so no controls are created for an
		/// unusable instance.
		/// </summary>
		private SunTestViewer([NotNull] ITestViewerViewModel viewModel, [NotNull] IDevExpressLayoutHelper devExpressLayoutHelper)
				: base(viewModel)
		{
			if (devExpressLayoutHelper == null)
			{
				throw new ArgumentNullException(nameof(devExpressLayoutHelper));
			}

			this.InitializeComponent();

			this._devExpressLayoutHelper = devExpressLayoutHelper;

			this.Dock = DockStyle.Fill;
			this.AutoScroll = true;
			// Scrolling starts once the control is smaller than its MinimumSize, instead of
			// squeezing the layout further.
			this.AutoScrollMinSize = this.MinimumSize;

			// InitializeComponent hosts _rightEarImage in the left-hand layout cell (x 0) and
			// _leftEarImage in the right-hand cell (x 297), so each image lands on that side of
			// the header.
			this._rightEarImage.Image = global::QuareVel.TestViewer.Common.WindowsForms.Resources.AppResources.Right_Ear;
			this._leftEarImage.Image = global::QuareVel.TestViewer.Common.WindowsForms.Resources.AppResources.Left_Ear;

			// One empty menu is shared by both picture editors, so right-clicking an ear image
			// offers no editor commands.
			var contextMenu = new ContextMenu();
			this._rightEarImage.Properties.ContextMenu = contextMenu;
			this._leftEarImage.Properties.ContextMenu = contextMenu;
		}

		public SunTestViewer(
			[NotNull] ITestViewerViewModel viewModel,
			[NotNull] IProvideAdditionalInformationViewerService<ITestSettingsViewer, ITestViewerViewModel> testSettingViewerProviderService,
			[NotNull] IProvideAdditionalInformationViewerService<ITestCommentViewer, ITestCommentViewerViewModel> testCommentViewerProviderService,
			[NotNull] IDevExpressLayoutHelper devExpressLayoutHelper,
			[NotNull] IProvideStaticResourcesService staticResourcesService,
			[NotNull] IConvertFlashToPcDataValueService convertFlashToPcDataValueService,
			[NotNull] AudiologyTestManagement.Contracts.Services.IProvideTestNameService testNameService)
				: this(viewModel, devExpressLayoutHelper)
		{
			if (staticResourcesService == null)
			{
				throw new ArgumentNullException(nameof(staticResourcesService));
			}

			if (convertFlashToPcDataValueService == null)
			{
				throw new ArgumentNullException(nameof(convertFlashToPcDataValueService));
			}

			if (testNameService == null)
			{
				throw new ArgumentNullException(nameof(testNameService));
			}

			this.ViewModel = viewModel;
			// Removed again in Dispose; without that the view model would keep calling into a
			// disposed control.
			this.ViewModel.PropertyChanged += this.OnTestViewModelPropertyChanged;

			this._testSettingsViewer = testSettingViewerProviderService.Get();
			// The settings viewer receives the tab control and the page it should occupy; the
			// comment viewer gets the comments page the same way.
			this.ApplyTestSettingsViewer(this._testSettingsViewer, this.TestInformation, this.tabDeviceInformation);

			this._testCommentViewer = testCommentViewerProviderService.Get();
			this.ApplyTestCommentViewer(this._testCommentViewer, this.TestInformation, this.tabComments);
		}

		/// <summary>
		/// Reacts only to TestEntity changes whose sender is the view model and whose entity is a
		/// SunTestInformation; any other test type leaves the display as it was.
		/// </summary>
		private void OnTestViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e == null)
			{
				return;
			}


			if (e.PropertyName != nameof(ITestViewerViewModel.TestEntity))
				return;

			if (!(sender is ITestViewerViewModel h) || !(h.TestEntity is SunTestInformation info))
				return;

			// The detail update runs before the two viewers start, and all three use the same
			// captured entity.
			this.InvokeIfRequired(() =>
			{
				this.UpdateTestDetails(info);
				this._testSettingsViewer?.Start(info);
				this._testCommentViewer?.Start(info);
			});
		}

		private void UpdateTestDetails([NotNull] SunTestInformation testInformation)
		{
			if (testInformation == null)
			{
				throw new ArgumentNullException(nameof(testInformation));
			}

			this._devExpressLayoutHelper.SetVisible(this._rightEarImage, testInformation.IsRightSideOrBothSides());
			this._devExpressLayoutHelper.SetVisible(this._leftEarImage, testInformation.IsLeftSideOrBothSides());


			// Only an Adaptive LevelMode marks a k-word test: the threshold replaces the level and
			// the score row is hidden.
			var isKWordTest = false;

			// Is it a k-word test?
			if (testInformation.LevelMode != null)
			{
				if (testInformation.LevelMode == SunLevelMode.Adaptive)
				{
					// Show threshold
					this._devExpressLayoutHelper.SetVisible(this._testLevel, false);
					this._devExpressLayoutHelper.SetVisible(this._testThreshold, true);
					isKWordTest = true;
					this._testThreshold.Text = testInformation.GetThresholdText();
				}
				else
				{
					// For example, TestLevel 65 gives "65 " followed by the dB HL resource text;
					// the null-LevelMode branch produces the same format.
					this._testLevel.Text = Convert.ToString(testInformation.TestLevel) + " " + ModelExtensionResources.Common_DbHl;
					this._devExpressLayoutHelper.SetVisible(this._testLevel, true);
					this._devExpressLayoutHelper.SetVisible(this._testThreshold, false);
				}
			}
			else
			{
				this._testLevel.Text = $"{testInformation.TestLevel} {ModelExtensionResources.Common_DbHl}";
				this._devExpressLayoutHelper.SetVisible(this._testLevel, true);
				this._devExpressLayoutHelper.SetVisible(this._testThreshold, false);
			}

			this._noiseRms.Text = $"{testInformation.NoiseRms:D}";
			this._testNoiseType.Text = testInformation.GetNoiseTypeText();

			// Visibility Never removes the row from the layout rather than leaving a blank row.
			if (isKWordTest)
			{
				// Hide the unused control, not showing score for a k-word test
				this.layoutResult.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			}
			else
			{
				// For example, Score 18 and TotalNr 25 show "18 / 25".
				this.result.Text = $"{testInformation.Score} / {testInformation.TotalNr}";
				this.layoutResult.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
			}

			this._langauge.Text = testInformation.GetLanguageName();
			this._characterSet.Text = testInformation.GetCharacterSetName();

			// Indicator 0 is the top lamp, 1 the middle and 2 the bottom; state 1 is "On". Each
			// branch clears all three score labels and switches exactly one lamp on: bottom for
			// valid, top for invalid, middle for any other result.
			var testResult = testInformation.GetHitRelatedTestResult();
			switch (testResult)
			{
				case SunTestResult.ValidResponse:
					{
						this._validResponseScore.Text = string.Empty;
						this._invalidResponseScore.Text = string.Empty;
						this._unknownResponseScore.Text = string.Empty;
						this.testResultIndicator.Indicators[0].StateIndex = 0;
						this.testResultIndicator.Indicators[1].StateIndex = 0;
						this.testResultIndicator.Indicators[2].StateIndex = 1;
					}
					break;

				case SunTestResult.InvalidResponse:
					{
						this._invalidResponseScore.Text = string.Empty;
						this._validResponseScore.Text = string.Empty;
						this._unknownResponseScore.Text = string.Empty;
						this.testResultIndicator.Indicators[0].StateIndex = 1;
						this.testResultIndicator.Indicators[1].StateIndex = 0;
						this.testResultIndicator.Indicators[2].StateIndex = 0;
					}
					break;

				default:
					{
						this._invalidResponseScore.Text = string.Empty;
						this._validResponseScore.Text = string.Empty;
						this._unknownResponseScore.Text = string.Empty;
						this.testResultIndicator.Indicators[0].StateIndex = 0;
						this.testResultIndicator.Indicators[1].StateIndex = 1;
						this.testResultIndicator.Indicators[2].StateIndex = 0;
					}
					break;
			}
		}

		/// <summary>
		/// The first call with disposing true does all the work; later calls return immediately.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (this._isDisposed)
			{
				return;
			}

			if (disposing)
			{
				if (this.ViewModel != null)
				{
					this.ViewModel.PropertyChanged -= this.OnTestViewModelPropertyChanged;
				}

				// The settings and comment tab pages are disposed explicitly along with the
				// designer container.
				this.tabDeviceInformation?.Dispose();
				this.tabComments?.Dispose();
				this.components?.Dispose();
				this._isDisposed = true;
			}

			base.Dispose(disposing);
		}

	}
}
