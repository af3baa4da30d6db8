/*
 * Open session choices: assign a patient (0) or save as a session patient (1).
 */
namespace QuareVel.InstrumentManagement.Model
{
    public enum OpenSessionConceptType
    {
        AssignPatient,
        SaveAsSessionPatient
    }
}
