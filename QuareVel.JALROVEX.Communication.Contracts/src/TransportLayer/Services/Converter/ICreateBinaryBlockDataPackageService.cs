/*
 * Builds a BinaryBlockDataPackage from raw bytes received from the device; the bool result says
 * whether the out package was produced.
 */
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Model.DataPackage;

namespace QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Services.Converter;

public interface ICreateBinaryBlockDataPackageService
{
    bool TryCreate(byte[] receivedDeviceRawData, out BinaryBlockDataPackage binaryBlockDataPackage);
}
