/*
 * A base user control for a monaural test viewer that holds a test viewer view model and hosts
 * optional child viewers inside tab pages. Derived controls pass the view model to the protected
 * constructor, and Start forwards its argument to that view model's Initialize. The apply helpers
 * dock a settings or comment viewer into its tab page, or remove that tab page when no viewer is
 * available. Dispose drops the view model reference before base disposal.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Contracts.Viewers.TestComments;
using QuareVel.TestViewer.Contracts.Viewers.TestSettings;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;

namespace QuareVel.TestViewer.Common.WindowsForms.Common;

public class ProvideMonauralTestViewerBase : XtraUserControl, IProvideMonauralTestViewer
{
    private readonly IContainer components;

	public ITestViewerViewModel ViewModel { get; set; }

    protected ProvideMonauralTestViewerBase()
	    : base()
	{
        
	}

	protected ProvideMonauralTestViewerBase(ITestViewerViewModel testViewerViewModel)
		: this()
	{
        if (testViewerViewModel == null)
	    {
	        throw new ArgumentNullException(nameof(testViewerViewModel));
	    }

        ViewModel = testViewerViewModel;
	}

	/// <summary>
	/// A null ViewModel skips initialization. A non-null one must implement
	/// IProvideViewModelInitialization, because the cast is direct rather than an as-cast. When
	/// initialization completes, the result is true.
	/// </summary>
	public virtual bool Start(object obj = null)
	{
	    ((IProvideViewModelInitialization)ViewModel)?.Initialize(obj);

        return true;
	}

	/// <summary>
	/// Both Suspend overloads ignore their argument and report success.
	/// </summary>
	public bool Suspend(CancellationToken cancellationToken = new())
	{
	    return true;
	}

    public virtual bool Suspend(CancellationTokenSource cancellationTokenSource = null)
    {
        return true;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Only the control's reference is cleared; the view model itself is not disposed here.
            ViewModel = null;

            components?.Dispose();
        }

        base.Dispose(disposing);
    }

    protected void ApplyTestSettingsViewer(ITestSettingsViewer testSettingsViewer, XtraTabControl testViewerTabControl, XtraTabPage testSettingsTabPage)
    {
        if (testViewerTabControl == null)
        {
            throw new ArgumentNullException(nameof(testViewerTabControl));
        }

        if (testSettingsTabPage == null)
        {
            throw new ArgumentNullException(nameof(testSettingsTabPage));
        }

        // A null viewer, or one that is not a UserControl, becomes null through the as-cast, so
        // ApplyUserControl removes the settings tab instead of filling it.
        ApplyUserControl(testSettingsViewer as UserControl, testViewerTabControl, testSettingsTabPage);
    }

    protected void ApplyTestCommentViewer(ITestCommentViewer testCommentViewer, XtraTabControl testViewerTabControl, XtraTabPage testCommentsTabPage)
    {
        if (testViewerTabControl == null)
        {
            throw new ArgumentNullException(nameof(testViewerTabControl));
        }

        if (testCommentsTabPage == null)
        {
            throw new ArgumentNullException(nameof(testCommentsTabPage));
        }

        ApplyUserControl(testCommentViewer as UserControl, testViewerTabControl, testCommentsTabPage);
    }

    private void ApplyUserControl(UserControl userControl, XtraTabControl tabControl, XtraTabPage tabPage)
    {
        if (tabControl == null)
        {
            throw new ArgumentNullException(nameof(tabControl));
        }

        if (tabPage == null)
        {
            throw new ArgumentNullException(nameof(tabPage));
        }

        // With a viewer present it is added to the page; without one the page is taken out of the
        // tab control.
        if (userControl != null)
        {
            // Fill docking makes the viewer occupy the whole tab page area.
            userControl.Dock = System.Windows.Forms.DockStyle.Fill;
            tabPage.Controls?.Add(userControl);
        }
        else
        {
            // The removal happens only while the tab control still contains the page, so calling
            // again with the same page does nothing.
            if (tabControl.TabPages?.Contains(tabPage) == true)
            {
                tabControl.TabPages?.Remove(tabPage);
            }
        }
    }

    private void InitializeComponent()
    {
        SuspendLayout();
        ResumeLayout(false);
    }
}
