/*
 * Separator choices for QR code format strings, implicitly numbered 0 to 2.
 */
namespace QuareVel.PatientManagement.Model
{
    public enum QrCodeFormatStringSeparator
    {
        Comma,
        Colon,
        SemiColon
    }
}
