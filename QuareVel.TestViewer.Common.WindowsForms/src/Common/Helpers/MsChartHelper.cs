using System;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.Utils.Extensions;

namespace QuareVel.TestViewer.Common.WindowsForms.Common.Helpers {
	/// <summary>
	/// Hilfsklasse, um die Ms.Chart manipulieren zu ermöglichen
	/// </summary>
	public static class MsChartHelper {
		/// <summary>
		/// Versteckt alle Legenden im Chart.
		/// </summary>
		/// <param name="chart"></param>
		public static void DisableAllLegends ( Chart chart ) {
			if ( chart == null ) {
				return;
			}

			// Legends are disabled, not removed, so they can be enabled again later.
			if ( ( chart.Legends != null ) && chart.Legends.Any() ) {
				chart.Legends.ForEach( l => l.Enabled = false );
			}
		}

		/// <summary>
		/// Holt die Legendensymbol-Zelle des Charts anhand des LegendenWerts. Bei dieser Methode wird vorausgesetzt,
		/// dass der Legendenwert in der zweiten Spalte steht.
		/// </summary>
		/// <param name="chart">Chart, dessen Legende gefunden werden soll.</param>
		/// <param name="legendValue">Wert der Legende, den Sie finden möchten.</param>
		/// <param name="legendNumber">Legendenreihennummer (Standardwert ist der erste Eintrag).</param>
		/// <returns>Legendensymbol (derzeit immer <c>null</c>)</returns>
		public static object GetLegendSymbol ( Chart chart, object legendValue, int legendNumber = 0 ) {
			object legendCell = null;
			// A legendNumber beyond the existing legends returns null instead of throwing.
			if ( ( chart == null ) || ( chart.Legends == null ) || chart.Legends.Count < ( legendNumber + 1 ) ) {
				return legendCell;
			}

			var legend = chart.Legends[ legendNumber ];

			if ( ( legend.CellColumns == null ) || !legend.CellColumns.Any() ) {
				return legendCell;
			}

			return legendCell;
		}

		/// <summary>
		/// Removes all series, chartareas and legends from a Chart
		/// </summary>
		/// <param name="chart"></param>
		public static void Clear ( Chart chart ) {
			if ( chart == null ) {
				return;
			}

			// Removes annotations, images and titles as well. All six collections are assumed
			// non-null.
			chart.Series.Clear();
			chart.ChartAreas.Clear();
			chart.Legends.Clear();
			chart.Annotations.Clear();
			chart.Images.Clear();
			chart.Titles.Clear();
		}
	}
}
