/*
 * For each of BridgeWare, Packages, DirectPrint and the report logo, holds a flag that forces an
 * update and an installation time in seconds, plus one flag for storing the report logo package.
 */
namespace QuareVel.JALROVEX.DockServices.Contracts.Model;

public class QDockSynchronizationConfiguration
{
    public bool ForceUpdateBridgeWare { get; set; }
    public int BridgeWareInstallationTimeS { get; set; }

    public bool ForceUpdatePackages { get; set; }
    public int PackagesInstallationTimeS { get; set; }

    public bool ForceUpdateDirectPrint { get; set; }
    public int DirectPrintInstallationTimeS { get; set; }

    public bool ForceUpdateReportLogo { get; set; }
    public int ReportLogoInstallationTimeS { get; set; }

    public bool StoreReportLogoPackage { get; set; }

    /// <summary>
    /// By default nothing is forced and the logo package is not stored; Packages gets 1200 s (20
    /// minutes), and the other three get 300 s (5 minutes) each.
    /// </summary>
    public QDockSynchronizationConfiguration()
    {
        ForceUpdateBridgeWare = false;
        ForceUpdatePackages = false;
        ForceUpdateDirectPrint = false;
        ForceUpdateReportLogo = false;
        StoreReportLogoPackage = false;

        BridgeWareInstallationTimeS = 300;
        PackagesInstallationTimeS = 1200;
        DirectPrintInstallationTimeS = 300;
        ReportLogoInstallationTimeS = 300;

    }
}
