/*
 * Pairs two read-only mask properties with Format and Normalize, each of which takes and returns a
 * medical record number string.
 */
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;

public interface IMedicalRecordNumberFormatterService
{
    #region properties

    MedicalRecordNumberTypeMaskType MedicalRecordNumberMaskType { get; }

    string MedicalRecordNumberMask { get; }

    #endregion

    #region methods

    string Format(string mrn);

    string Normalize(string mrn);

    #endregion
}
