/*
 * Returns the tracking patient field configuration set. It loads the customized-or-default
 * tracking set and keeps only the fields whose field number converts to a UFN. The kept fields are
 * sorted by order number, and the copy is wrapped in a business result. A missing set or any
 * exception comes back as an unsuccessful result instead of propagating.
 */
using System;
using System.Linq;
using QuareVel.ANNA.Services.Contracts.PatientManagement;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;
using QuareVel.Dto;
using QuareVel.Infrastructure.FieldConfigurations;
using QuareVel.PatientManagement.Contracts.Services.FieldConfigurations.Tracking;
using QuareVel.PatientManagement.Model.FieldConfigurations;

namespace QuareVel.ANNA.Services.Services.PatientManagement.PatientFieldConfigurations;

/// <summary>
/// Depends on two collaborators that the constructor requires to be non-null: one loads the
/// tracking configuration set and one tests field numbers for UFN conversion.
/// </summary>
internal class ConfigurablePatientFieldsProviderService : IProvideConfigurablePatientFieldsService
{
    private readonly ILoadTrackingPatientFieldConfigurationSetService _trackingPatientFieldConfigurationLoadService;

    private readonly IConvertPatientFieldNumberToUfnService _patientFieldNumberToUfnConverterService;

    public ConfigurablePatientFieldsProviderService(ILoadTrackingPatientFieldConfigurationSetService trackingPatientPatientFieldConfigurationLoadService,
        IConvertPatientFieldNumberToUfnService patientFieldNumberToUfnConverterService)
    {
        _trackingPatientFieldConfigurationLoadService = trackingPatientPatientFieldConfigurationLoadService
                                                        ?? throw new ArgumentNullException(nameof(trackingPatientPatientFieldConfigurationLoadService));

        _patientFieldNumberToUfnConverterService = patientFieldNumberToUfnConverterService
                                              ?? throw new ArgumentNullException(nameof(patientFieldNumberToUfnConverterService));
    }

    public DtoBusinessResultEntity<FieldConfigurationSet<PatientFieldNumber, PatientFieldNumberGroup>> GetLocalPatientFields()
    {
        throw new NotSupportedException();
    }

    public DtoBusinessResultEntity<FieldConfigurationSet<PatientFieldNumber, PatientFieldNumberGroup>> GetTrackingPatientFields()
    {
        try
        {
            // A null result means no set is available, either customized or default, and it is
            // reported as failure without values.
            TrackingPatientFieldConfigurationSet? trackingPatientFields = _trackingPatientFieldConfigurationLoadService.GetCustomizedOrDefault();

            if (trackingPatientFields is null)
            {
                return new DtoBusinessResultEntity<FieldConfigurationSet<PatientFieldNumber, PatientFieldNumberGroup>>(false);
            }

            // The signature and the filtered field list are read through the generic base type and
            // copied into a new set, so the loaded set itself is not reordered or filtered. If
            // FieldConfigurations is null, the null-conditional makes the result's list null too.
            var fieldConfigurationSetResult = new FieldConfigurationSet<PatientFieldNumber, PatientFieldNumberGroup>
            {
                FieldConfigurationSetSignature = ((FieldConfigurationSet<PatientFieldNumber, PatientFieldNumberGroup>)trackingPatientFields).FieldConfigurationSetSignature,
                FieldConfigurations = ((FieldConfigurationSet<PatientFieldNumber, PatientFieldNumberGroup>)trackingPatientFields).FieldConfigurations?.
                    Where(fc => _patientFieldNumberToUfnConverterService.TryConvert(fc.FieldNumber, out var ufn))
                    .OrderBy(fc => fc.OrderNumber)
                    .ToList()
            };

            return new DtoBusinessResultEntity<FieldConfigurationSet<PatientFieldNumber, PatientFieldNumberGroup>>(true, fieldConfigurationSetResult);
        }
        catch (Exception)
        {
            return new DtoBusinessResultEntity<FieldConfigurationSet<PatientFieldNumber, PatientFieldNumberGroup>>(false);
        }
    }
}
