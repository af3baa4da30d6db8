/*
 * Builds the additional-data record sent for one exported patient. It checks the input, then
 * always sets ChildId from the patient Id. The child's details and the mother's contact are added
 * only when tracking consent allows it. Birth weight and sibling order go to their own converters.
 * Every text field passes through the data value provider's GetString with a length argument of
 * 250, and name and phone parts are joined there with a separator.
 */
using System;
using System.Linq;
using System.Text;

using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Demographics;
using QuareVel.DataExchange.BavariaSolronor.Model;
using QuareVel.Dto.DataExchange;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataExchange.BavariaSolronor.Services.Converter.Demographics;

/// <summary>
/// Holds only injected converters and constants, so one instance can serve repeated Convert calls.
/// </summary>
internal class BavariaSolronorAdditionalDataConverterService : IConvertBavariaSolronorAdditionalDataService
{
    /// <summary>
    /// Separator that puts the mother's forename before her surname, e.g. "Anna" and "Maier" become
    /// "Anna Maier".
    /// </summary>
    private const string Space = " ";
    /// <summary>
    /// Length argument passed to every GetString call in Convert.
    /// </summary>
    private const int StringFieldLength250 = 250;
    private readonly IProvideBavariaSolronorDataValueService _bavariaSolronorDataValueConverterService;
    private readonly IConvertBavariaSolronorBirthWeightService _birthWeightConverterService;
    private readonly IConvertBavariaSolronorSiblingStateService _siblingStateConverterService;

    /// <summary>
    /// Rejects any null dependency, so Convert can call all three without null checks.
    /// </summary>
    public BavariaSolronorAdditionalDataConverterService(IProvideBavariaSolronorDataValueService bavariaSolronorDataValueConverterService, IConvertBavariaSolronorBirthWeightService birthWeightConverterService, IConvertBavariaSolronorSiblingStateService siblingStateConverterService)
    {
        _bavariaSolronorDataValueConverterService = bavariaSolronorDataValueConverterService ??
                                               throw new ArgumentNullException(nameof(bavariaSolronorDataValueConverterService));
        _birthWeightConverterService =
            birthWeightConverterService ?? throw new ArgumentNullException(nameof(birthWeightConverterService));
        _siblingStateConverterService = siblingStateConverterService ??
                                        throw new ArgumentNullException(nameof(siblingStateConverterService));
    }

    /// <inheritdoc/>
    public AdditionalDataType Convert(DtoExportPatientData exportPatient)
    {
        // A null export, a null Patient or an empty Guid Id each throw before any field is set.
        if (exportPatient == null) throw new ArgumentNullException(nameof(exportPatient));
        if (exportPatient.Patient == null) throw new ArgumentNullException("exportPatient.Patient");
        if (exportPatient.Patient.Id == Guid.Empty) throw new ArgumentOutOfRangeException("exportPatient.Patient.Id");

        // Joins the mother's phone and cell phone into one field.
        var AddressSplitter = ", ";

        // The Guid is written in its default hyphenated 36-character form and is set whatever the
        // consent.
        var additionalData = new AdditionalDataType
        {
            ChildId = $"{exportPatient.Patient.Id}"
        };

        // Child details and mother contact are filled only for FullTracking, Unknown or no tracking
        // consent recorded; NoTracking and SimpleTracking leave every field but ChildId unset.
        if (exportPatient.Patient.TrackingConsent == TrackingConsentType.FullTracking ||
            exportPatient.Patient.TrackingConsent == TrackingConsentType.Unknown ||
            exportPatient.Patient.TrackingConsent == null)
        {
            // A missing PatientContact passes a null weight, which the birth-weight converter
            // turns into an empty string.
            additionalData.BirthWeight = _birthWeightConverterService.Convert(exportPatient.PatientContact?.Weight);

            // Gestational age is written as a plain number, e.g. 38 becomes "38". A missing value
            // leaves the field null.
            additionalData.PregnancyWeek = exportPatient.Patient?.GestationalAge != null
                ? $"{exportPatient.Patient.GestationalAge.Value}"
                : null;

            // Pregnancy Day is not used, because not used by the core system
            additionalData.PregnancyWeekDay = null;

            // The sibling converter returns a tuple, and only its siblingBirthOrder element is
            // used here.
            additionalData.Sibling = _siblingStateConverterService.Convert(exportPatient.Patient?.BirthOrder).siblingBirthOrder;

            // The ?? binds tighter than ?:, so a null flag counts as false and gives No.
            additionalData.PublicHealthServicesRejected = exportPatient.Patient?.PublicHealthServiceRejected ?? false
                ? YesNoType.Yes
                : YesNoType.No;

            additionalData.ImportantRemark =
                _bavariaSolronorDataValueConverterService.GetString(StringFieldLength250, exportPatient.Patient?.ImportantRemark);

            // Without a PatientContact, Title and AdditonalName stay unset.
            if (exportPatient.PatientContact != null)
            {
                additionalData.Title = _bavariaSolronorDataValueConverterService
                    .GetString(StringFieldLength250, exportPatient.PatientContact?.Title);

                additionalData.AdditonalName = _bavariaSolronorDataValueConverterService
                    .GetString(StringFieldLength250, exportPatient.PatientContact?.AlsoKnownAs);
            }

            // Mother fields need a MotherContact. Address fields read MotherContactAddress
            // separately, so a missing address passes nulls to GetString.
            if (exportPatient.MotherContact != null)
            {
                additionalData.MotherName = _bavariaSolronorDataValueConverterService
                    .GetString(StringFieldLength250, Space, exportPatient.MotherContact?.Forename1,
                        exportPatient.MotherContact?.Surname);

                additionalData.MotherStreet = _bavariaSolronorDataValueConverterService
                    .GetString(StringFieldLength250, exportPatient.MotherContactAddress?.Address1);

                additionalData.MotherPostalCode = _bavariaSolronorDataValueConverterService
                    .GetString(StringFieldLength250, exportPatient.MotherContactAddress?.Zip);

                additionalData.MotherCity = _bavariaSolronorDataValueConverterService
                    .GetString(StringFieldLength250, exportPatient.MotherContactAddress?.City);

                // With both numbers present the result has the form "phone, cellphone".
                additionalData.MotherTelephone = _bavariaSolronorDataValueConverterService
                    .GetString(StringFieldLength250, AddressSplitter, exportPatient.MotherContactAddress?.Phone,
                        exportPatient.MotherContactAddress?.CellPhone);
            }
        }

        // Under NoTracking or SimpleTracking consent, only ChildId is set on the returned object.
        return additionalData;
    }
}
