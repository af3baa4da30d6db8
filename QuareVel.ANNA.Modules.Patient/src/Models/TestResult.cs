/*
 * The four display states into which GetTestResult reduces detailed audiology results.
 */
namespace QuareVel.ANNA.Modules.Patient.Models;

public enum TestResult
{
    Pass,

    Refer,

    Incomplete,

    Diagnosis
}
