/*
 * Checks a package against its DeviceCommand and returns a DataPackageValidationResult;
 * incomingPackage defaults to true, so a package is checked as outgoing only when the caller
 * passes false.
 */
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Model.DataPackage;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Model.Validation;

namespace QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Services.Validation;

public interface IBinaryBlockDataPackageValidateService
{
    DataPackageValidationResult Validate(DeviceCommand deviceCommand, BinaryBlockDataPackage validationPackage, bool incomingPackage = true);
}
