/*
 * Two category codes, 600 for a successful update and 601 for failure.
 */
namespace QuareVel.ANNA.Dto.PatientManagement.MessageHub.Maintenance
{
    public enum ReplaceSolronorBavariaMrnCategory
    {
        PatientConfigurationUpdatedSuccessfully = 600,
        PatientConfigurationUpdateFailed = 601
    }
}
