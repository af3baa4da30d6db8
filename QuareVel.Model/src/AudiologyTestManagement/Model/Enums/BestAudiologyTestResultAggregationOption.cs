/*
 * Preference orders among pass, refer and incomplete, implicitly numbered 0 to 2.
 */
namespace QuareVel.AudiologyTestManagement.Model.Enums
{
    public enum BestAudiologyTestResultAggregationOption
    {
        PassIncompleteRefer,
        PassRefer,
        PassReferIncomplete
    }
}
