/*
 * Says which side a data package is addressed to: PC or device.
 */
namespace QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Model.DataPackage
{
    public enum PackageRecipient
    {
        Pc,
        Device
    }
}
