/*
 * Success and failure codes 600 and 601, the same numbers as the matching category.
 */
namespace QuareVel.ANNA.Dto.PatientManagement.MessageHub.Maintenance
{
    public enum ReplaceSolronorBavariaMrnSummary
    {
        ReplaceSolronorBavariaMrnSuccessfully = 600,
        ReplaceSolronorBavariaMrnFailed = 601
    }
}
