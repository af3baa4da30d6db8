/*
 * Groups a software release's description, creation time and version number with the packages it
 * contains.
 */
namespace QuareVel.JALROVEX.DockServices.Contracts.Model.DockPackages;

public class QDockSoftware
{
    public string Description { get; set; }
    public DateTime CreateTimeStamp { get; set; }
    public int Version { get; set; }
    public IEnumerable<DockSoftwarePackage> Packages { get; set; }

    public QDockSoftware()
    {
        // Starts as an empty list, so Packages can be enumerated without a null check unless it is
        // reassigned.
        Packages = new List<DockSoftwarePackage>();
    }
}
