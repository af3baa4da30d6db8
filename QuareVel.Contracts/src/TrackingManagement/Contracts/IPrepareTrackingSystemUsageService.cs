/*
 * Contract that tries post-preparation of a tracking system by id and reports success.
 */
namespace QuareVel.TrackingManagement.Contracts;

public interface IPrepareTrackingSystemUsageService
{
    bool TryPostPrepare(Guid trackingSystemId);
}
