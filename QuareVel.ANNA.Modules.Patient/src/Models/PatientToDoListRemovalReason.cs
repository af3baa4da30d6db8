/*
 * Reasons for taking a patient off the to-do list, each with a display description and a fixed
 * numeric value.
 */
using System.ComponentModel;

namespace QuareVel.ANNA.Modules.Patient.Models;

public enum PatientToDoListRemovalReason
{
    [Description("Discharged")]
    Discharged = 100,

    [Description("Refused")]
    Refused = 102,

    [Description("Others")]
    Other = 103
}
