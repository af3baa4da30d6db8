/*
 * Two display flags; new instances show the norm area on screen but not on reports.
 */
namespace QuareVel.TestViewer.Contracts.Model;

public class AbrScreeningWpfTestViewerSettings
{
    public bool ShowNormArea { get; set; }
    public bool ShowNormAreaOnReport { get; set; }


    public AbrScreeningWpfTestViewerSettings()
    {
        ShowNormArea = true;
        ShowNormAreaOnReport = false;
    }
}
