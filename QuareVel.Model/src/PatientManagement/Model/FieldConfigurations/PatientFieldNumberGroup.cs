/*
 * Assigns each patient field group a fixed number, mostly spaced in tens, with Heading and Unknown
 * at 98 and 99.
 */
namespace QuareVel.PatientManagement.Model.FieldConfigurations;

public enum PatientFieldNumberGroup
{
    Internal = 0,
    Patient = 10,
    Mother = 20,
    Caregiver = 30,
    Risk = 50,
    Heading = 98,
    Unknown = 99
}
