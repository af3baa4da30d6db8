/*
 * Turns the report parameters into one PatientDemographicsUiData record for the letter subreport,
 * or flags that the fields should print blank. Initialize is the only entry and forwards to
 * LoadData. LoadData reads the patient information and the hide flag from the parameter set and
 * asks the injected services whether the patient is anonymous or a session patient. It then fills
 * name, birth date, gender, record number and a two-line address. The results sit in the two
 * public properties, which the report reads right after Initialize.
 */
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.UserInterface.Contracts.Gui.Model;
using QuareVel.UserInterface.Model.Gui;
using QuareVel.UserInterface.Model.Reports;
using System;

namespace QuareVel.UserInterface.SubReports.WithDevExpress.Patients;

public class PatientDemographicsSubReportViewModel : ObservableEntity, IViewModel
{
    private readonly IProvideStaticResourcesService _staticResourceService;
    private readonly IValidateContactInformationService _contactInformationValidationService;
    private readonly IDetectPatientTypeService _patientTypeDetectionService;
    private readonly IValidateContactAddress _contactAddressValidationService;
    private readonly IFormatAddressDataService _addressDataFormattingService;

    public bool ShowBlankFormFields { get; set; }

    public PatientDemographicsUiData? PatientDemographics { get; set; }

    public PatientDemographicsSubReportViewModel(
        IProvideStaticResourcesService staticResourceService,
        IValidateContactInformationService contactInformationValidationService,
        IDetectPatientTypeService patientTypeDetectionService,
        IValidateContactAddress contactAddressValidationService,
        IFormatAddressDataService addressDataFormattingService)
    {
        _staticResourceService = (staticResourceService ?? throw new ArgumentNullException(nameof(staticResourceService)));

        _contactInformationValidationService = contactInformationValidationService ?? throw new ArgumentNullException(nameof(contactInformationValidationService));
        _patientTypeDetectionService = patientTypeDetectionService ?? throw new ArgumentNullException(nameof(patientTypeDetectionService));
        _contactAddressValidationService = contactAddressValidationService ?? throw new ArgumentNullException(nameof(contactAddressValidationService));
        _addressDataFormattingService = addressDataFormattingService ?? throw new ArgumentNullException(nameof(addressDataFormattingService));
    }

    public void Initialize(object? parameter) => LoadData(parameter);

    private void LoadData(object? obj)
    {
        // Any other argument, including null, returns without touching ShowBlankFormFields or
        // PatientDemographics, so values from an earlier call stay.
        if (obj is not ReportParameterSet reportParameterSet)
        {
            return;
        }

        var patientInformationParameters = reportParameterSet.TryGetComplexValue<Dto.PatientManagement.DtoPatientInformation>(
            Signatures.ReportParameterPatient,
            out var patientInformation);

        reportParameterSet.TryGetSimpleValue(
            Signatures.ReportParameterHidePatientDemographics,
            out bool hidePatientDemographics);

        // The fields print blank when the patient parameter is missing, carries no patient, the
        // patient is anonymous or a session patient, or the hide flag is set. The || chain stops
        // at the first true test, so the patient-type checks only run with a non-null patient.
        var showBlankFormFields = (!patientInformationParameters || patientInformation?.Patient is null || _patientTypeDetectionService.IsAnonymousPatient(patientInformation.Patient) || _patientTypeDetectionService.IsSessionPatient(patientInformation.Patient, patientInformation.PatientContact))
            || hidePatientDemographics;

        ShowBlankFormFields = showBlankFormFields;

        if (ShowBlankFormFields)
        {
            PatientDemographics = null;

            return;
        }

        // The record number falls back to an empty string, so this non-nullable field is never
        // null.
        var patientDemographics = new PatientDemographicsUiData
        {
            MedicalRecordNumber = patientInformation?.Patient?.PatientRecordNumber ?? string.Empty
        };
        if (patientInformation?.PatientContact is Contact contact)
        {
            patientDemographics.FullName = _addressDataFormattingService.GetFullName(contact);
            patientDemographics.DoB = contact.DateOfBirth;

            string? contactGender = null;
            // Without a gender the field stays null; otherwise the stored gender value is looked
            // up through the static resource service before it is shown.
            if (contact.Gender is not null)
            {
                _staticResourceService.TryGet(contact.Gender, out contactGender);
            }

            patientDemographics.Gender = contactGender;
        }

        var patientContactAddress = patientInformation?.PatientContactAddress;
        // The patient's own address is the default, and the caregiver or mother branches below can
        // overwrite AddressLine1, AddressLine2 and AdditionalContact.
        if (patientContactAddress is not null && _contactAddressValidationService.HasAnyAddressInformation(patientContactAddress))
        {
            patientDemographics.AdditionalContact = null;
            patientDemographics.AddressLine1 = _addressDataFormattingService.GetAddressLine(patientContactAddress, 1);
            patientDemographics.AddressLine2 = _addressDataFormattingService.GetAddressLine(patientContactAddress, 2);
        }

        if (patientInformation?.Patient is not null)
        {
            // The caregiver takes precedence over the mother, who is consulted only when this
            // check fails. If the check passes but CaregiverContact is null, nothing here changes
            // and the mother is not tried.
            if (_contactInformationValidationService.IsCaregiverDataAvailable(patientInformation.Patient, patientInformation.CaregiverContact))
            {
                var caregiverContact = patientInformation.CaregiverContact;
                if (caregiverContact is not null)
                {
                    patientDemographics.AdditionalContact = _addressDataFormattingService.GetFullName(caregiverContact);

                    var caregiverAddress = patientInformation.CaregiverContactAddress;
                    if (caregiverAddress is not null && _contactAddressValidationService.HasAnyAddressInformation(caregiverAddress))
                    {
                        patientDemographics.AddressLine1 = _addressDataFormattingService.GetAddressLine(caregiverAddress, 1);
                        patientDemographics.AddressLine2 = _addressDataFormattingService.GetAddressLine(caregiverAddress, 2);
                    }
                    else
                    {
                        // A caregiver without address information blanks both lines, so the
                        // patient's address is not printed under the caregiver's name.
                        patientDemographics.AddressLine1 = null;
                        patientDemographics.AddressLine2 = null;
                    }
                }
            }
            else if (_contactInformationValidationService.IsMotherDataAvailable(patientInformation.Patient, patientInformation.MotherContact))
            {
                var motherContact = patientInformation.MotherContact;
                if (motherContact is not null)
                {
                    patientDemographics.AdditionalContact = _addressDataFormattingService.GetFullName(motherContact);

                    var motherAddress = patientInformation.MotherContactAddress;
                    // Unlike the caregiver branch, a mother without address data keeps whatever
                    // lines were set from the patient's address. For example, a patient address
                    // that is present with an empty mother address gives the mother's name over
                    // the patient's address.
                    if (motherAddress is not null && _contactAddressValidationService.HasAnyAddressInformation(motherAddress))
                    {
                        patientDemographics.AddressLine1 = _addressDataFormattingService.GetAddressLine(motherAddress, 1);
                        patientDemographics.AddressLine2 = _addressDataFormattingService.GetAddressLine(motherAddress, 2);
                    }
                }
            }
        }

        PatientDemographics = patientDemographics;
    }
}
