/*
 * Outcomes of checking a package, from too little data to valid.
 */
namespace QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Model.Validation;

public enum DataPackageValidationResult
{
    NotEnoughData,
    ChecksumMismatch,
    Valid,
    InvalidData,
    NoDataAvailable,
    DebugInformation
}
