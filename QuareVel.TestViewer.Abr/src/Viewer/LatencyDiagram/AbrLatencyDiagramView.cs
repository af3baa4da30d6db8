/*
 * Shows a chart of level latency for an ABR test and redraws it whenever the view model reports a
 * change to its selected norm area set or its trace collection. The public constructor checks and
 * stores the view model and plot service, then subscribes to PropertyChanged. The handler routes
 * each redraw through InvokeIfRequired. The redraw passes the view model's traces, test entity and
 * norm area set to the plot service, which draws into the docked chart.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using QuareVel.Infrastructure.Annotations;
using QuareVel.TestViewer.Abr.Services.LatencyDiagram;
using QuareVel.UserInterface.WindowsForms.Extensions;

// ReSharper disable LocalizableElement

namespace QuareVel.TestViewer.Abr.Viewer.LatencyDiagram
{
    /// <summary>
    /// UserControl for the ABR latency diagram
    /// </summary>
    public class AbrLatencyDiagramView : UserControl
    {
		#region Members

        private readonly AbrViewModel _viewModel;

		/// <summary>
		/// Set to true while a view-model change is handled and reset in finally, so it is false
		/// again even if plotting throws.
		/// </summary>
		private bool _processViewModelChanges;

        private readonly LevelLatencyDiagramPlotService _latencyDiagramPlotService;

        private IContainer components;

        private Chart _latencyChart;
		#endregion
		
		#region Construction

        /// <summary>
        /// Builds only the chart; a control made this way has no view model or plot service
        /// attached, so it never plots.
        /// </summary>
        internal AbrLatencyDiagramView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Inits a new instance of <see cref="AbrLatencyDiagramView"/>
        /// </summary>
        /// <param name="viewModel">The current <see cref="AbrViewModel"/></param>
        /// <param name="levelLatencyDiagramPlotService">The service that plots the level latency diagram</param>
        public AbrLatencyDiagramView([NotNull] AbrViewModel viewModel, [NotNull] LevelLatencyDiagramPlotService levelLatencyDiagramPlotService) : this()
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException(nameof(viewModel));
            }
            if (levelLatencyDiagramPlotService == null)
            {
                throw new ArgumentNullException(nameof(levelLatencyDiagramPlotService));
            }

            _viewModel = viewModel;
            _latencyDiagramPlotService = levelLatencyDiagramPlotService;
            // Subscribed only after both fields are assigned, so the handler always finds them
            // set.
            viewModel.PropertyChanged += OnViewModelPropertyChanged;
        }
		#endregion

		#region Event handler

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e == null || _viewModel == null)
            {
                return;
            }

            try
            {
                _processViewModelChanges = true;

                switch (e.PropertyName)
                {
                    case "SelectedNormAreaSet":
                        this.InvokeIfRequired(PlotLevelLatencyDiagram);
                        break;
                    case "UiAbrTraces":
                        this.InvokeIfRequired(PlotLevelLatencyDiagram);
                        break;
                }
            }
            finally
            {
                _processViewModelChanges = false;
            }
        }

		#endregion

		#region Methods

        private void PlotLevelLatencyDiagram()
        {
            // A null trace list makes ?.Any() yield null, which does not equal false, so null
            // traces still reach Plot; only an empty list or a missing test entity stops it.
            if (_viewModel.AbrTestEntity == null || _viewModel.UiAbrTraces?.Any() == false)
            {
                return;
            }

            // The chart itself is handed to the service to draw into; this view always passes
            // false for the final flag.
            _latencyDiagramPlotService.Plot(
                _viewModel.UiAbrTraces, 
                _viewModel.AbrTestEntity, 
                _viewModel.SelectedNormAreaSet,
                _latencyChart,
                false);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Child controls such as the chart are disposed by the base class; only the designer
        /// container is disposed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _latencyChart = new Chart();
            ((ISupportInitialize)_latencyChart).BeginInit();
            SuspendLayout();
            // 
            // _latencyChart
            // 
            _latencyChart.Dock = DockStyle.Fill;
            _latencyChart.Location = new Point(0, 0);
            _latencyChart.Name = "_latencyChart";
            _latencyChart.Size = new Size(616, 422);
            _latencyChart.TabIndex = 0;
            // 
            // AbrLatencyDiagramView
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_latencyChart);
            Name = "AbrLatencyDiagramView";
            Size = new Size(616, 422);
            ((ISupportInitialize)_latencyChart).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
