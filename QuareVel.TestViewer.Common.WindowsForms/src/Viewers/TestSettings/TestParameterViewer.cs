/*
 * Settings viewer user control that shows a grid filling a layout control. Start and Suspend do no
 * work and report success, and the view model property is only stored.
 */
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Contracts.Viewers.TestSettings;
using QuareVel.UserInterface.Contracts.Gui.Services;
using System.Threading;

namespace QuareVel.TestViewer.Common.WindowsForms.Viewers.TestSettings;

public partial class TestParameterViewer : DevExpress.XtraEditors.XtraUserControl, ITestSettingsViewer
{
    #region Constructor
    public TestParameterViewer()
    {
        // Builds the layout and grid defined in the designer part.
        InitializeComponent();
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Both methods ignore their arguments and always return true.
    /// </summary>
    public bool Start(object obj = null) => true;
    public bool Suspend(CancellationToken cancellationToken = default) => true;

    #endregion

    /// <inheritdoc/>
    public ITestViewerViewModel ViewModel { get; set; }
}
