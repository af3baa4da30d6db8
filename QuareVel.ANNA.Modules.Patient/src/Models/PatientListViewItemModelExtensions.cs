namespace QuareVel.ANNA.Modules.Patient.Models;

/// <summary>
/// Checks on the rows of a patient's test list.
/// </summary>
public static class PatientListViewItemModelExtensions
{
    /// <summary>
    /// True when the test has a result for at least one ear and every ear with a result passed.
    /// </summary>
    public static bool CurrentScreeningIsPAss(this PatientTestListViewItemModel test)
    {
        if (test is null || (test.LeftResult is null && test.RightResult is null))
            return false;

        return test.LeftResult is null or TestResult.Pass && test.RightResult is null or TestResult.Pass;
    }
}
