/*
 * Flags for the ABR histogram on screen and on reports; both start false.
 */
namespace QuareVel.TestViewer.Contracts.Model;

public class AlgoAbrWpfTestViewerConfiguration

{
    public bool ShowAbrHistogram { get; set; }
    public bool ShowAbrHistogramOnReport { get; set; }
}
