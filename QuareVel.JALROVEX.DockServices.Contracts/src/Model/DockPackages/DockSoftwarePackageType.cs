/*
 * Lists three package kinds numbered from 1, so the enum's default value 0 names none of them.
 */
namespace QuareVel.JALROVEX.DockServices.Contracts.Model.DockPackages;

public enum DockSoftwarePackageType
{
    BridgeWare = 1,
    Packages = 2,
    DirectPrint = 3
}
