using QuareVel.AuditTrail.Contracts.Model;

namespace QuareVel.AuditTrail.Business.Contracts.Services;

/// <summary>
/// Writes one audit trail session with its entries; the message identifier names the message
/// raised when the save fails.
/// </summary>
public interface ISaveDtoAuditTrailInformationService
{
    (bool success, Guid? messageIdentifier) Save(DtoAuditTrailInformation dtoAuditTrailInformation);

    Task<(bool success, Guid? messageIdentifier)> SaveAsync(DtoAuditTrailInformation dtoAuditTrailInformation, CancellationToken cancellationToken);
}
