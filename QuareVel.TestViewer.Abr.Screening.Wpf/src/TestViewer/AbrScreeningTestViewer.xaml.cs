/*
 * Code-behind for the monaural ABR screening viewer. It binds an injected view model through
 * DataContext and forwards Start to the view model's Initialize. Whenever the chart is resized, it
 * recomputes the diagram's margins so the plot area stays at 4:3.
 */
using System;
using System.Threading;
using System.Windows;
using DevExpress.Xpf.Charts;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Abr.Screening.Wpf.ViewModel;

namespace QuareVel.TestViewer.Abr.Screening.Wpf.TestViewer
{
    /// <summary>
    ///  Interaction logic for AbrScreeningTestViewer.xaml
    /// </summary>
    public partial class AbrScreeningTestViewer : IProvideMonauralTestViewer
    {
        /// <summary>
        /// Returns null when DataContext holds something that is not an ITestViewerViewModel, which
        /// is why Start uses a null-conditional call.
        /// </summary>
        public ITestViewerViewModel ViewModel
        {
            get => DataContext as ITestViewerViewModel;
            set => DataContext = value;
        }

        public AbrScreeningTestViewer()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Chains to the parameterless constructor so the XAML is loaded before the view model
        /// becomes the DataContext.
        /// </summary>
        public AbrScreeningTestViewer(AbrScreeningTestViewerViewModel screeningTestViewerViewModel)
            : this()
        {
            ViewModel = screeningTestViewerViewModel ?? throw new ArgumentNullException(nameof(screeningTestViewerViewModel));
        }

        /// <summary>
        /// Always reports success; with no view model set, nothing is initialized.
        /// </summary>
        public bool Start(object obj = null)
        {       
            ViewModel?.Initialize(obj);
            
            return true;
        }

        /// <summary>
        /// Has nothing to stop and reports success at once.
        /// </summary>
        public bool Suspend(CancellationToken cancellationToken = default)
        {
            return true;
        }      

        private void OnChartControlSizeChanged(object sender, SizeChangedEventArgs e)
        {
            ChartControl chartControl = sender as ChartControl;
            XYDiagram2D diagram2D = chartControl?.Diagram as XYDiagram2D;

            // Skips the resize when the sender is not a chart with a 2D XY diagram, when neither
            // dimension changed, or when any size is NaN, so no margin is computed from undefined
            // values.
            if (diagram2D == null || 
                (e?.HeightChanged != true && e?.WidthChanged != true) || 
                double.IsNaN(e.NewSize.Height) 
                || double.IsNaN(e.NewSize.Width) 
                || double.IsNaN(chartControl.ActualWidth)
                || double.IsNaN(chartControl.ActualHeight))
            {
                return;
            }

            if (e.NewSize.Height > e.NewSize.Width / 4 * 3)
            {
                // Taller than 4:3: height derives from width, e.g. width 400 gives height 300 and
                // splits the spare height over top and bottom.
                double chartHeight = e.NewSize.Width / 4 * 3;           
                
                // Margins use the chart's ActualHeight rather than e.NewSize. For a 400 by 500
                // chart, 500 > 300, so top and bottom each get (500 - 300) / 2 = 100 while the
                // left and right margins are kept.
                double margin = (chartControl.ActualHeight - chartHeight) / 2;
                diagram2D.Margin = new Thickness(diagram2D.Margin.Left, margin, diagram2D.Margin.Right, margin);
            }
            else
            {
                // Wider than 4:3: width derives from height, e.g. height 300 gives width 400,
                // with the spare width split left and right.
                double chartWidth = e.NewSize.Height / 3 * 4;
                
                // Here the top and bottom margins are kept. For a 500 by 300 chart, width 400
                // leaves (500 - 400) / 2 = 50 on each side.
                double margin = (chartControl.ActualWidth - chartWidth) / 2;
                diagram2D.Margin = new Thickness(margin, diagram2D.Margin.Top, margin, diagram2D.Margin.Bottom);
            }
        }
    }
}
