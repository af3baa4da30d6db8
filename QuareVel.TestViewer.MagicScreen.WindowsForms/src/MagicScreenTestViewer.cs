/*
 * Shows one screening test result in a tabbed control. The full constructor first chains to the
 * helper-only constructor, which builds the designer controls and sets up the result grid's
 * pass/refer/skipped images. It then subscribes to the view model and places the settings and
 * comments viewers into their tabs. When the view model reports a new TestEntity of type
 * MagicScreenTestInformation, the handler moves to the UI thread, shows or hides each ear image
 * and refills the grid. Dispose undoes both event subscriptions and runs its cleanup once.
 */
namespace QuareVel.TestViewer.MagicScreen.WindowsForms
{
    using AudiologyTestManagement.Contracts.Model;
    using AudiologyTestManagement.Model.Magic.Audio;
    using AudiologyTestManagement.Model.Magic.Screen;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraLayout;
    using Image = System.Drawing.Image;

    using Infrastructure.Annotations;

    using Common.WindowsForms.Resources;

    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using TestViewer.Contracts.Services.TestViewers;
    using TestViewer.Contracts.Viewers;
    using TestViewer.Contracts.Viewers.TestComments;
    using TestViewer.Contracts.Viewers.TestSettings;

    using Common.WindowsForms;
    using Common.WindowsForms.Common;
    using Common.WindowsForms.Common.Helpers;

    using UserInterface.WindowsForms.Extensions;

    [ToolboxItem(false)]
    public partial class MagicScreenTestViewer : TestViewerBase
    {
        /// <summary>
        /// Used only in UpdateTestDetails to show or hide the ear images; assigned once in the
        /// helper-only constructor.
        /// </summary>
        private readonly IDevExpressLayoutHelper _devExpressLayoutHelper;
        
        /// <summary>
        /// Set only on a disposing call, so a later Dispose(true) skips the cleanup.
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// Chaining to this(devExpressLayoutHelper) runs InitializeComponent before this body, so
        /// testInformation, tabTestSettings and tabComments exist when they are used below.
        /// </summary>
        public MagicScreenTestViewer(
            [NotNull] ITestViewerViewModel viewModel, 
            [NotNull] IProvideAdditionalInformationViewerService<ITestSettingsViewer, ITestViewerViewModel> testSettingViewerProviderService,
            [NotNull] IProvideAdditionalInformationViewerService<ITestCommentViewer, ITestCommentViewerViewModel> testCommentViewerProviderService,
            [NotNull] IDevExpressLayoutHelper devExpressLayoutHelper)
            : this(devExpressLayoutHelper)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException(nameof(viewModel));
            }

            if (testSettingViewerProviderService == null)
            {
                throw new ArgumentNullException(nameof(testSettingViewerProviderService));
            }

            if (testCommentViewerProviderService == null)
            {
                throw new ArgumentNullException(nameof(testCommentViewerProviderService));
            }

            ViewModel = viewModel;
            // Removed again in Dispose; otherwise the view model would keep a reference to this
            // control through the handler.
            ViewModel.PropertyChanged += OnTestViewModelPropertyChanged;

            var testSettings = testSettingViewerProviderService.Get();
            // The settings viewer from the provider goes into the tabTestSettings page of
            // testInformation.
            ApplyTestSettingsViewer(testSettings, testInformation, tabTestSettings);
            
            var testComments = testCommentViewerProviderService.Get();
            ApplyTestCommentViewer(testComments, testInformation, tabComments);
        }

        public MagicScreenTestViewer(
            [NotNull] IDevExpressLayoutHelper devExpressLayoutHelper)
        {
            if (devExpressLayoutHelper == null)
            {
                throw new ArgumentNullException(nameof(devExpressLayoutHelper));
            }

            // Must come first, since every designer field used below is null until it runs.
            InitializeComponent();
            _devExpressLayoutHelper = devExpressLayoutHelper;

            // The order of AddImage sets the indexes used below: Pass is 0, Refer is 1, Skipped is
            // 2.
            var images = new ImageCollection();

            images.AddImage(AppResources.TestResultPass);
            images.AddImage(AppResources.TestResultRefer);
            images.AddImage(AppResources.TestResultSkipped);


            // Clear the testResultImage Items and Re-populate

            testResultImage.Items.Clear();
            // A cell whose value is ValidResponse draws image 0, the pass image.
            testResultImage.Items.Add(new ImageComboBoxItem
            {
                Value = MagicSingleTestResult.ValidResponse,
                ImageIndex = 0
            });

            testResultImage.Items.Add(new ImageComboBoxItem
            {
                Value = MagicSingleTestResult.InvalidResponse,
                ImageIndex = 1
            });


            // None draws image 2, the skipped image.
            testResultImage.Items.Add(new ImageComboBoxItem
            {
                Value = MagicSingleTestResult.None,
                ImageIndex = 2
            });

            // The items refer to images only by index, so this collection must keep the order set
            // above.
            testResultImage.SmallImages = images;

            Dock = DockStyle.Fill;
            AutoScroll = true;
            // The control scrolls instead of shrinking its content once it is smaller than
            // MinimumSize.
            AutoScrollMinSize = MinimumSize;

            _rightEarImage.Image = AppResources.Right_Ear;
            _leftEarImage.Image = AppResources.Left_Ear;

            // One empty menu is shared by both ear images and shown on right-click in place of the
            // editor's own menu.
            var contextMenu = new ContextMenu();
            _rightEarImage.Properties.ContextMenu = contextMenu;
            _leftEarImage.Properties.ContextMenu = contextMenu;

            // These repeat the designer settings; ShowDetailButtons is set only here.
            testResultGridView.OptionsView.ColumnAutoWidth = false;
            testResultGridView.OptionsView.ShowDetailButtons = false;
            testResultGridView.OptionsView.ShowGroupPanel = false;

            testResultGridView.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
            testResultGridView.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
            testResultGridView.OptionsBehavior.Editable = false;
            testResultGridView.OptionsBehavior.ReadOnly = true;

            testResultGridView.OptionsCustomization.AllowFilter = false;
            testResultGridView.OptionsCustomization.AllowColumnMoving = false;
            testResultGridView.OptionsCustomization.AllowGroup = false;

            testResultGridView.OptionsSelection.EnableAppearanceFocusedCell = false;

            // Detached again in Dispose.
            testResultGridView.PopupMenuShowing += DevExpressGridViewHelper.PopupMenuShowing;

            // Covers all nine designer columns, the level column and the eight frequency columns,
            // so none can be moved or hidden by the user.
            foreach (var view in testResultGridView.Columns)
            {
                if (view is GridColumn column)
                {
                    column.OptionsColumn.AllowMove = false;
                    column.OptionsColumn.AllowShowHide = false;
                }
            }
        }

        private void OnTestViewModelPropertyChanged(
            [CanBeNull] object sender,
            [CanBeNull] PropertyChangedEventArgs e)
        {
            // Null event arguments are ignored.
            if (e == null)
            {
                return;
            }

            // Changes to any other property are ignored.
            if (e.PropertyName == nameof(ITestViewerViewModel.TestEntity))
            {
                // When the sender is not an ITestViewerViewModel, or its TestEntity is null or of
                // another type, nothing is updated and the grid keeps its earlier rows.
                if (!((sender is ITestViewerViewModel viewModel ? viewModel.TestEntity : null) is MagicScreenTestInformation test))
                {
                    return;
                }

                // The event may be raised off the UI thread; the update runs on the control's
                // thread.
                this.InvokeIfRequired(() => UpdateTestDetails(test));
            }
        }

        private void UpdateTestDetails([NotNull] MagicScreenTestInformation magicScreenTestInformation)
        {
            if (magicScreenTestInformation == null)
            {
                throw new ArgumentNullException(nameof(magicScreenTestInformation));
            }

            // Each side is checked on its own, so one, both or neither ear image may be shown.
            _devExpressLayoutHelper.SetVisible(_rightEarImage, TestHelper.IsRightSide(magicScreenTestInformation));
            _devExpressLayoutHelper.SetVisible(_leftEarImage, TestHelper.IsLeftSide(magicScreenTestInformation));

            // Fills the result rows from the test into the grid view.
            MagicScreenResultRowHelper.PopulateResultGrid(testResultGridView, gridTestResults, magicScreenTestInformation, false);
        }

        protected override void Dispose(Boolean disposing)
        {
            // Repeated calls after a disposing call do nothing.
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

                if (testResultGridView != null)
                {
                    testResultGridView.PopupMenuShowing -= DevExpressGridViewHelper.PopupMenuShowing;
                }

                // The settings and comments tab pages hold the viewers added by the full
                // constructor.
                tabTestSettings?.Dispose();
                tabComments?.Dispose();
                components?.Dispose();

                _isDisposed = true;
            }

            // Reached on every call that gets past the guard, including finalizer calls with
            // disposing false.
            base.Dispose(disposing);
        }
    }
}
