/*
 * Holds two string settings for locating dock package files, with defaults set in the constructor.
 */
namespace QuareVel.JALROVEX.DockServices.Contracts.Model.DockPackages;

public class DockPackageDiscoveryConfiguration
{
    public string DockPackageFolder { get; set; }
    public string DockPackageFileSuffix { get; set; }

    /// <summary>
    /// These defaults stay in effect until a caller overwrites the settable properties.
    /// </summary>
    public DockPackageDiscoveryConfiguration()
    {
        DockPackageFolder = "QDockSoftware";
        DockPackageFileSuffix = "QDS";
    }
}
