/*
 * Describes one package: its kind, an optional version, and a named file's raw bytes.
 */
namespace QuareVel.JALROVEX.DockServices.Contracts.Model.DockPackages;

public class DockSoftwarePackage
{
    public DockSoftwarePackageType PackageType { get; set; }
    public int? Version { get; set; }
    public string FileName { get; set; }
    public byte[] FileContent { get; set; }
}
