/*
 * Chooses whether ABR or ASSR results prevail, implicitly numbered 0 and 1.
 */
namespace QuareVel.AudiologyTestManagement.Model.Aeps
{
    public enum AepsTestResultEvaluationOption
    {
        AbrWins,
        AssrWins
    }
}
