/*
 * Builds a bare reply package carrying only a command and a package state: block 0 of 1, the same
 * header signal as the other creation services, an empty payload and a zeroed 16-byte checksum
 * array, the length of an MD5 hash. Because the payload is empty, the validator never compares
 * that checksum, and TryCreate always returns true.
 */
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Model.DataPackage;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Services.Package;

namespace QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer.Services.Package;

internal class BinaryBlockResponseDataPackageCreationService : ICreateBinaryBlockResponsePackageService
{
    /// <inheritdoc />
    public bool TryCreate(string command, PackageState packageState, out BinaryBlockDataPackage responsePackage)
    {
        var response = new BinaryBlockDataPackage();

        response.Command = command;
        response.TransmissionHeaderSignal = 0x2468;
        response.BlockNumber = Convert.ToUInt16(0);
        response.TotalBlocks = Convert.ToUInt16(1);
        response.State = packageState;
        response.PayLoadSize = 0;
        response.PayLoad = new byte[0];
        response.CheckSum = new byte[0x10];

        responsePackage = response;

        return true;
    }
}
