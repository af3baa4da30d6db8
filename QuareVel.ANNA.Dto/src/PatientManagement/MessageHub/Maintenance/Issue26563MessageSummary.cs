/*
 * Summary codes 0, 100, 150 and 200, set explicitly with gaps.
 */
namespace QuareVel.ANNA.Dto.PatientManagement.MessageHub.Maintenance
{
    public enum Issue26563MessageSummary
    {
        Empty = 0,
        Successfully = 100,
        Skipped = 150,
        Failed = 200
    }
}
