/*
 * Contract that returns a tracking system's common name as a string.
 */
namespace QuareVel.TrackingManagement.Contracts;

public interface IProvideCommonTrackingSystemInformationService
{
    string GetName();
}
