/*
 * Builds a response package for a command code and a PackageState, such as an acknowledgement; the
 * bool reports whether it was built.
 */
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Model.DataPackage;

namespace QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Services.Package;

public interface ICreateBinaryBlockResponsePackageService
{
    bool TryCreate(string command, PackageState packageState, out BinaryBlockDataPackage responsePackage);
}
