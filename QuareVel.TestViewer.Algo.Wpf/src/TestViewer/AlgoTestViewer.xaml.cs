/*
 * Code-behind of the ALGO viewer control. The view model handed in at construction becomes its
 * DataContext, and Start forwards its argument to the view model's Initialize.
 */
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Algo.Wpf.ViewModel;

namespace QuareVel.TestViewer.Algo.Wpf.TestViewer
{
	public partial class AlgoTestViewer : IBinauralTestViewer
	{
		#region Properties

		public IBinauralTestViewerViewModel ViewModel
		{
			get => DataContext as IBinauralTestViewerViewModel;
			set => DataContext = value;
		}

		#endregion

		#region Constructors

		public AlgoTestViewer([NotNull] AlgoTestViewerViewModel testDetailTestViewerViewModel)
		{
			if (testDetailTestViewerViewModel is null)
			{
				throw new ArgumentNullException(nameof(testDetailTestViewerViewModel));
			}

			InitializeComponent();
			ViewModel = testDetailTestViewerViewModel;
		}

		#endregion

		#region Public Methods

		public bool Start(object obj = null)
		{
			ViewModel?.Initialize(obj);
			return true;
		}

		/// <summary>
		/// Suspending needs no work here and always reports success, as Start does.
		/// </summary>
		public bool Suspend(CancellationToken cancellationToken = default)
		{
			return true;
		}

		#endregion
	}
}
