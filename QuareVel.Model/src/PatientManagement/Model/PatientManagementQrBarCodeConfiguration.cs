/*
 * Default bar code and QR code settings: Code128 bar codes, a digit count left null, a semicolon
 * separator, and an ordered array of patient fields for QR codes.
 */
namespace QuareVel.PatientManagement.Model
{
    using QuareVel.PatientManagement.Model.FieldConfigurations;

    public class PatientManagementQrBarCodeConfiguration
    {
        public BarCodeFormat BarCodeFormat { get; set; }
        public int? BarCodeNumberOfDigits { get; set; }
        public QrCodeFormatStringSeparator QrCodeFormatStringSeparator { get; set; }
        public PatientFieldNumber[] QrCodePatientFields { get; set; }

        public PatientManagementQrBarCodeConfiguration()
        {
            this.BarCodeFormat = BarCodeFormat.Code128;
            this.BarCodeNumberOfDigits = null;
            this.QrCodeFormatStringSeparator = QrCodeFormatStringSeparator.SemiColon;
            // Each instance gets its own new array, so changing one instance's elements leaves the
            // defaults of other instances unchanged. The five fields keep the order written here.
            this.QrCodePatientFields = new[]
            {
                PatientFieldNumber.PatientRecordNumber,
                PatientFieldNumber.PatientContactLastName,
                PatientFieldNumber.PatientContactFirstName1,
                PatientFieldNumber.PatientContactDateOfBirth,
                PatientFieldNumber.PatientGuidQrCode
            };
        }
    }
}
