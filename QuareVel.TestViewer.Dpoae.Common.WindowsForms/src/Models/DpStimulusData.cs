using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeDiagnostic;
using System.Collections.Generic;
using System.Windows.Forms.DataVisualization.Charting;

namespace QuareVel.TestViewer.Dpoae.Common.WindowsForms.Models
{
	/// <summary>
	/// Container to store the viewer related data of a DPGram result.
	/// </summary>
	public class DpStimulusData
	{
		/// <summary>
		/// Gets the single test results.
		/// </summary>
		public List<DpSingleTestResult> SingleTestResults { get; private set; }

		/// <summary>
		/// Gets the series for the ranges.
		/// </summary>
		public List<Series> Series { get; private set; }

		/// <summary>
		/// Gets the annotations for the ranges.
		/// </summary>
		public List<Annotation> Annotations { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="DpStimulusData"/> class.
		/// </summary>
		public DpStimulusData()
		{
			// All three lists start empty and are never null, so callers can add to them without
			// checks.
			this.SingleTestResults = new List<DpSingleTestResult>();
			this.Series = new List<Series>();
			this.Annotations = new List<Annotation>();
		}
	}
}
