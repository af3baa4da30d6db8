/*
 * ValidResponse and InvalidResponse, 13175 and 30583, are the decimal forms of 0x3377 and 0x7777.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Maus
{
    public enum MausTestResult
    {
        None = 0,
        ValidResponse = 13175,
        InvalidResponse = 30583
    }
}
