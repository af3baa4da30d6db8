/*
 * Shows a view model's comments in a read-only grid and lets the user add a comment picked from a
 * combo box. The public constructor requires the view model and subscribes to its PropertyChanged
 * event. When Comments changes, the grid's data source is replaced through InvokeIfRequired. Start
 * forwards its argument to the view model's initialization if the view model supports it. Adding a
 * comment goes through the view model's AddCommentCommand, and Dispose unhooks both event
 * subscriptions.
 */
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using QuareVel.TestViewer.Contracts.Viewers.TestComments;
using QuareVel.TestViewer.Dto.CommentManagement;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using QuareVel.TestViewer.Common.WindowsForms.Common.Helpers;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Viewers;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using QuareVel.UserInterface.WindowsForms.Extensions;

namespace QuareVel.TestViewer.Common.WindowsForms.Common.TestComments
{
    [ToolboxItem(false)]
    public partial class TestCommentViewer : UserControl, ITestCommentViewer
    {
        /// <summary>
        /// Makes Dispose run its unsubscribing and base disposal only once, however many times it
        /// is called.
        /// </summary>
        private bool _isInstanceDisposed;

        public ITestCommentViewerViewModel ViewModel { get; set; }

        /// <summary>
        /// Private so the control can only be created with a view model. The public constructor
        /// chains here, so the designer controls exist before the view model subscription is made.
        /// </summary>
        private TestCommentViewer()
        {
            InitializeComponent();
            InitializeCommentGrid();
            addCommentButton.Click += OnAddCommentClick;
            addCommentButton.Enabled = true;
        }

        public TestCommentViewer(ITestCommentViewerViewModel testViewModel)
            : this()
        {
            ViewModel = testViewModel ?? throw new ArgumentNullException(nameof(testViewModel));
            ViewModel.PropertyChanged += OnViewModelPropertyChanged;
        }

        /// <summary>
        /// Returns true whether or not the view model implements IProvideViewModelInitialization,
        /// and passes obj on unchanged.
        /// </summary>
        public bool Start(object obj = null)
        {
            (ViewModel as IProvideViewModelInitialization)?.Initialize(obj);
            return true;
        }

        /// <summary>
        /// There is nothing to suspend, so this always reports success and ignores the token.
        /// </summary>
        public bool Suspend(CancellationToken cancellationToken = default)
        {
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (_isInstanceDisposed)
            {
                return;
            }

            if (disposing)
            {
                if (addCommentButton != null)
                {
                    // Removing the handlers stops the view model from holding a reference to this
                    // control and calling into it after disposal.
                    addCommentButton.Click -= OnAddCommentClick;
                }
                if (ViewModel != null)
                {
                    ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
                }
                components?.Dispose();
            }

            base.Dispose(disposing);
            _isInstanceDisposed = true;
        }

        #region ModelMethods
        private void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Notifications that arrive before the window handle exists are dropped. The grid then
            // stays empty until Comments changes again.
            if (!IsHandleCreated)
            {
                return;
            }

            switch (e.PropertyName)
            {
                case nameof(ITestCommentViewerViewModel.Comments):
                    _testCommentsGrid.InvokeIfRequired(() =>
                    {
                        UpdateCommentDataBindings(ViewModel.Comments);
                    });
                    break;

                case nameof(ITestCommentViewerViewModel.PredefinedComments):
                    _comboEditComment.InvokeIfRequired(() =>
                    {
                    });
                    break;
            }
        }
        #endregion

        #region Events
        private void OnAddCommentClick(object sender, EventArgs e)
        {
            // Nothing happens if no item is selected, or if the view model, its command or
            // CanExecute refuses the comment.
            object comment = _comboEditComment.SelectedItem;

            if (comment == null)
            {
                return;
            }

            // A null view model or null command makes the nullable bool null, and
            // GetValueOrDefault turns that into false.
            if (!(ViewModel?.AddCommentCommand?.CanExecute(comment)).GetValueOrDefault())
            {
                return;
            }

            ViewModel.AddCommentCommand.Execute(comment);
            // Clears the selection, so a second click does nothing until a new item is chosen and
            // the same comment is not added twice.
            _comboEditComment.SelectedIndex = -1;
        }
        #endregion

        #region Helper
        private void InitializeCommentGrid()
        {
            // The shared helper runs first, and the assignments below then win over whatever it
            // set for these same options.
            DevExpressGridViewHelper.InitializeGridView(_testCommentGridView);

            _testCommentGridView.OptionsSelection.MultiSelect = false;
            _testCommentGridView.OptionsBehavior.Editable = false;
            _testCommentGridView.OptionsBehavior.ReadOnly = true;
            _testCommentGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            _testCommentGridView.OptionsSelection.EnableAppearanceFocusedRow = true;
        }

        private void UpdateCommentDataBindings(IEnumerable<UiCommentData> commentDataSource)
        {
            // Replaces the whole data source on each change instead of updating individual rows.
            _testCommentsGrid.DataSource = commentDataSource;
        }
        #endregion
    }
}
