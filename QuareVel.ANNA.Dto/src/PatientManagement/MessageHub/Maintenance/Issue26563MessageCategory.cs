/*
 * Four category codes numbered consecutively from 600 to 603 with explicit values.
 */
namespace QuareVel.ANNA.Dto.PatientManagement.MessageHub.Maintenance
{
    public enum Issue26563MessageCategory
    {
        NoPatientsAffected = 600,
        AffectedPatientsUpdated = 601,
        TrackingExportNotification = 602,
        AuditTrailNotification = 603
    }
}
