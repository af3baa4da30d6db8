/*
 * Exposes a read-only MedicalRecordNumberConfiguration property and nothing else.
 */
using QuareVel.Dto;
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Contracts.Services;

public interface IMedicalRecordNumberConfigurationService
{
    MedicalRecordNumberConfiguration FullMedicalRecordNumberConfiguration { get; }
}
