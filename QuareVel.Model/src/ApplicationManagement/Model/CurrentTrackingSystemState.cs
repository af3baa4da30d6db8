/*
 * Reports whether the tracking system is empty, changed or unchanged.
 */
namespace QuareVel.ApplicationManagement.Model;

public enum CurrentTrackingSystemState
{
	TrackingSystemEmpty,
	TrackingSystemChanged,
	TrackingSystemUnchanged
}
