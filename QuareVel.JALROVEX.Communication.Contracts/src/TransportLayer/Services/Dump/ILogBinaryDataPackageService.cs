/*
 * Logs one package together with the side it is addressed to and whether its payload is encrypted.
 */
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Model.DataPackage;

namespace QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Services.Dump;

public interface ILogBinaryDataPackageService
{
    void Log(BinaryBlockDataPackage binaryBlockDataPackage, PackageRecipient packageRecipient, bool isPayLoadEncrypted);
}
