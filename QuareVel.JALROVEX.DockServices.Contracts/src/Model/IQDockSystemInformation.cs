/*
 * Mutable record of a connection flag and three nullable component version numbers.
 */
namespace QuareVel.JALROVEX.DockServices.Contracts.Model;

public interface IQDockSystemInformation
{
    public bool IsConnected { get; set; }
    public int? BridgeWareVersion { get; set; }
    public int? DirectPrintVersion { get; set; } 
    public int? PackagesBundleVersion { get; set; }
}
