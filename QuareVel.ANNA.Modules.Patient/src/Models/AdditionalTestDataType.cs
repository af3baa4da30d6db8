/*
 * Marks whether an additional test data entry holds a comment or a tag.
 */
namespace QuareVel.ANNA.Modules.Patient.Models;

public enum AdditionalTestDataType
{
    TestComment,

    TestTag
}
