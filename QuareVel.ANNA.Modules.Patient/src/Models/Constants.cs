/*
 * Holds one shared logger name string for the patient module.
 */
namespace QuareVel.ANNA.Modules.Patient.Models;

internal class Constants
{
    public static readonly string LoggerName = "ANNA.PatientModule";
}
