/*
 * Splits a command's payload into an array of packages sized by blockSize and marks whether the
 * payload is encrypted; the bool reports success.
 */
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Model.DataPackage;

namespace QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Services.Package;

public interface ICreateBinaryDataPackageFromDeviceCommandService
{
    bool TryCreate(string command, int blockSize, byte[] playLoad, bool isPayLoadEncrypted, out BinaryBlockDataPackage[] binaryBlockDataPackages);
}
