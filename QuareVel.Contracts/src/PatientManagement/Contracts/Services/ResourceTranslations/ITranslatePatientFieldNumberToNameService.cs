/*
 * Maps a PatientFieldNumber to a name string; the CultureInfo is optional and defaults to null
 * when omitted.
 */
using System.Globalization;
using QuareVel.PatientManagement.Model.FieldConfigurations;

namespace QuareVel.PatientManagement.Contracts.Services.ResourceTranslations;

public interface ITranslatePatientFieldNumberToNameService
{
    string Get(PatientFieldNumber patientFieldNumber, CultureInfo cultureInfo = null);
}
