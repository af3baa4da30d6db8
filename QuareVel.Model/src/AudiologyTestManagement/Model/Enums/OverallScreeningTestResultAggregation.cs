/*
 * Picks either the best or the last test result, as 0 or 1.
 */
namespace QuareVel.AudiologyTestManagement.Model.Enums
{
    public enum OverallScreeningTestResultAggregation
    {
        BestTestResultWins,
        LastTestResultWins
    }
}
