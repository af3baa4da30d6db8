/*
 * Base control for test viewers: it holds a view model, hands the start parameter to it, and
 * places optional settings and comment viewers into tab pages. Start forwards its argument to
 * ViewModel.Initialize. Derived viewers call ApplyTestSettingsViewer or ApplyTestCommentViewer
 * with their tab control and page. Both go through ApplyUserControl, which fills the page with the
 * viewer, or removes the page when there is no viewer. Both Suspend overloads return true without
 * doing any work, and Dispose drops the view model reference.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraTab;

using QuareVel.Infrastructure.Annotations;
using QuareVel.UserInterface.Contracts.Gui.Model;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Contracts.Viewers.TestComments;
using QuareVel.TestViewer.Contracts.Viewers.TestSettings;

#endregion

namespace QuareVel.TestViewer.Common.WindowsForms.Common
{
    public class TestViewerBase : XtraUserControl,
                                  ITestViewer,
                                  IProvideStartOperation,
                                  IProvideSuspendOperation
    {
        #region Fields

        private readonly IContainer components;

        #endregion

        #region Properties

        public ITestViewerViewModel ViewModel { get; set; }

        #endregion

        #region Construction and Initialization

        /// <summary>
        /// The view-model constructor chains to this one. A derived control built with it starts
        /// with ViewModel null until the property is set.
        /// </summary>
        protected TestViewerBase() { }

        #endregion

        #region  Methods

        protected TestViewerBase([NotNull] ITestViewerViewModel testViewerViewModel)
            : this()
        {
            // Only this constructor demands a view model; the public setter can still replace it
            // later, null included.
            if(testViewerViewModel == null)
            {
                throw new ArgumentNullException(nameof(testViewerViewModel));
            }
            
            ViewModel = testViewerViewModel;
        }
        
        #endregion

        #region IProvideStartOperation

        /// <summary>
        /// Passes the start parameter to the view model, if there is one. Always returns true.
        /// </summary>
        public virtual bool Start(object obj = null) {            
            ViewModel?.Initialize(obj);            
            return true;
        }

        #endregion

        #region IProvideSuspendOperation

        /// <summary>
        /// Neither Suspend overload looks at its token or token source. Only the overload taking a
        /// CancellationTokenSource is virtual, so derived viewers can override only that one.
        /// </summary>
        public bool Suspend(CancellationToken cancellationToken = default(CancellationToken)) { return true; }

        #endregion

        #region Methods

        protected override void Dispose(bool disposing) {
            if(disposing) {
                // Once ViewModel is cleared, a later Start call finds null and skips Initialize.
                ViewModel = null;
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region IProvideSuspendOperation Members

        public virtual bool Suspend(CancellationTokenSource cancellationTokenSource = null) { return true; }

        #endregion

        #region Methods

        protected void ApplyTestSettingsViewer([CanBeNull] ITestSettingsViewer testSettingsViewer, [NotNull] XtraTabControl testViewerTabControl, [NotNull] XtraTabPage testSettingsTabPage) {
            if(testViewerTabControl == null) { throw new ArgumentNullException(nameof(testViewerTabControl)); }
            if(testSettingsTabPage == null) { throw new ArgumentNullException(nameof(testSettingsTabPage)); }

            // The cast to UserControl yields null for a viewer that is not a UserControl. Its tab
            // page is then removed exactly as if no viewer had been passed.
            ApplyUserControl(testSettingsViewer as UserControl, testViewerTabControl, testSettingsTabPage);
        }

        protected void ApplyTestCommentViewer([CanBeNull] ITestCommentViewer testCommentViewer, [NotNull] XtraTabControl testViewerTabControl, [NotNull] XtraTabPage testCommentsTabPage) {
            if(testViewerTabControl == null) { throw new ArgumentNullException(nameof(testViewerTabControl)); }
            if(testCommentsTabPage == null) { throw new ArgumentNullException(nameof(testCommentsTabPage)); }

            ApplyUserControl(testCommentViewer as UserControl, testViewerTabControl, testCommentsTabPage);
        }

        private void ApplyUserControl([CanBeNull] UserControl userControl, [NotNull]  XtraTabControl tabControl, [NotNull] XtraTabPage tabPage) {
            if(tabControl == null) { throw new ArgumentNullException(nameof(tabControl)); }
            if(tabPage == null) { throw new ArgumentNullException(nameof(tabPage)); }

            // The viewer is added to whatever the page already holds; nothing is cleared first.
            if(userControl != null)
            {
                userControl.Dock = DockStyle.Fill;
                tabPage.Controls?.Add(userControl);
            }
            else
            {
                // The Contains check limits removal to pages this tab control holds, so a second
                // call for a page already removed does nothing.
                if(tabControl.TabPages?.Contains(tabPage) == true) {
                    tabControl.TabPages?.Remove(tabPage);
                }
            }
        }
        #endregion
    }
}
