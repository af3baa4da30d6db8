using System.Windows.Controls;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Teoae.Screening.Wpf.ViewModel;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;

namespace QuareVel.TestViewer.Teoae.Screening.Wpf.Viewer;

/// <summary>
/// Interaction logic for <see cref="TeoaeScreeningTestViewer"/>
/// </summary>
public partial class TeoaeScreeningTestViewer : UserControl, IProvideMonauralTestViewer
{
    /// <summary>
    /// Gets or sets the view model that is used by the view
    /// </summary>
    public ITestViewerViewModel ViewModel
    {
        // Returns null when the data context is not a test viewer view model.
        get => DataContext as ITestViewerViewModel;

        set => DataContext = value;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TeoaeScreeningTestViewer"/> class.
    /// </summary>
    public TeoaeScreeningTestViewer() 
        => InitializeComponent();

    /// <summary>
    /// Initializes a new instance of the <see cref="TeoaeScreeningTestViewer"/> class
    /// </summary>
    /// <param name="testViewerViewModel">The view model that is used by the view</param>
    /// <exception cref="ArgumentNullException"><paramref name="testViewerViewModel"/> is <see langword="null"/></exception>
    public TeoaeScreeningTestViewer(TeoaeScreeningTestViewerViewModel testViewerViewModel)
        : this()
    {
        if (testViewerViewModel == null)
        {
#pragma warning disable S112 // General exceptions should never be thrown
            throw new ArgumentNullException(nameof(testViewerViewModel));
#pragma warning restore S112 // General exceptions should never be thrown
        }

        // The data context set here is what Start later initializes through ViewModel.
        DataContext = testViewerViewModel;
    }

    /// <inheritdoc/>
    public bool Start(object? obj = null)
    {
        // Each Start rebuilds the graph from the supplied parameter; without a view model nothing
        // happens, yet true is still returned.
        ViewModel?.Initialize(obj);

        return true;
    }

    /// <inheritdoc/>
    public bool Suspend(CancellationToken cancellationToken = default) 
        => true;
}
