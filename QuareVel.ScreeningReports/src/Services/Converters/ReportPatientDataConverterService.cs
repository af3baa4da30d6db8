/*
 * Converts a Patient into the record-number fields of the report's patient data. It formats the
 * number with a medical record number service chosen by the configured medical record type.
 */
using System;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;
using QuareVel.PatientManagement.Model;
using QuareVel.ScreeningReports.ReportDto;

namespace QuareVel.ScreeningReports.Services.Converters;

public class ReportPatientDataConverterService
{
    private readonly IMedicalRecordNumberInformationService _medicalRecordNumberInformationService;

    public ReportPatientDataConverterService(ITypeResolverService typeResolverService,
        ILoadConfigurationService<MedicalRecordNumberConfiguration> loadMedicalRecordNumberConfigurationService)
    {
        ArgumentNullException.ThrowIfNull(typeResolverService);
        ArgumentNullException.ThrowIfNull(loadMedicalRecordNumberConfigurationService);

        // The configuration is loaded once, in the constructor, so the chosen service stays fixed
        // for this instance.
        var medicalRecordType = loadMedicalRecordNumberConfigurationService.Load().MedicalRecordType;
        _medicalRecordNumberInformationService = typeResolverService.Resolve<IMedicalRecordNumberInformationService>(medicalRecordType);
    }

    public ReportPatientData Convert(Patient patient)
    {
        // PatientRecordNumber holds the formatted value for display, while
        // BarCodePatientRecordNumber keeps the unformatted number.
        var reportPatientData = new ReportPatientData
        {
            PatientRecordNumber = _medicalRecordNumberInformationService.MedicalRecordNumberFormatterService.Format(patient.PatientRecordNumber),
            BarCodePatientRecordNumber = patient.PatientRecordNumber,
        };
        return reportPatientData;
    }
}
