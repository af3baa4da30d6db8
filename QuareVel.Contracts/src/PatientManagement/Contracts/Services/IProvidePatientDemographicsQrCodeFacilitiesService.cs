/*
 * Declares converting a PatientManagementQrBarCodeConfiguration into a byte format and a format
 * string, and producing QR text for a patient from it. It also declares rebuilding a configuration
 * from a format string plus a byte array.
 */
using QuareVel.Dto.PatientManagement;
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Contracts.Services;

public interface IProvidePatientDemographicsQrCodeFacilitiesService
{
    byte[] GetBarCodeFormat(PatientManagementQrBarCodeConfiguration patientQrBarCodeConfiguration);
    string GetQrCodeFormatString(PatientManagementQrBarCodeConfiguration patientQrBarCodeConfiguration);
    string GetPatientDemographicsQrCodeText(PatientManagementQrBarCodeConfiguration patientQrBarCodeConfiguration, DtoPatientInformation dtoPatientInformation);

    PatientManagementQrBarCodeConfiguration GetQrBarCodeConfiguration(string qrCodeFormatString, byte[] barCodeFormatValues);
}
