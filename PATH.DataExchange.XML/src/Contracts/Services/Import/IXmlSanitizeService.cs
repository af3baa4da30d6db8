/*
 * Sanitizes special characters in a PatientType, changing the object passed in.
 */
using QuareVel.DataExchange.XML;

namespace PATH.DataExchange.XML.Contracts.Services.Import;

internal interface IXmlSanitizeService
{
    void SanitizeSpecialChars(PatientType patientType);
}
