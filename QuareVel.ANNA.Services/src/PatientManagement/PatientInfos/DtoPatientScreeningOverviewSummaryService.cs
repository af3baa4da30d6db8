/*
 * Builds short display strings for a patient screening overview. GetPatientSummary joins the
 * formatted record number, last name and first name, each with its field label, while
 * GetPatientNameSummary joins only the two names. Both methods take a fresh prefix service from
 * the factory per call and place its output before each segment. Any field that is null, empty or
 * whitespace is skipped.
 */
using System.Text;
using QuareVel.ANNA.Dto.PatientManagement.Results;
using QuareVel.ANNA.Services.Contracts.PatientManagement;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;

namespace QuareVel.ANNA.Services.PatientManagement.PatientInfos;

/// <summary>
/// Provides functionality to create a patient screening summary.
/// </summary>
internal class DtoPatientScreeningOverviewSummaryService : IProvideDtoPatientScreeningOverviewSummaryService
{
    /// <summary>
    /// Supplies the formatter that turns the raw medical record number into its display form.
    /// </summary>
    private readonly IMedicalRecordNumberInformationService _medicalRecordNumberInformationService;
    
    /// <summary>
    /// Provides a string prefix factory service instance.
    /// </summary>
    private readonly IProvideStringPrefixFactoryService _stringPrefixFactoryService;


    
    /// <summary>
    /// Constructor of the <see cref="DtoPatientScreeningOverviewSummaryService"/> class.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// Any provided parameters are <c>null</c>.
    /// </exception>
    /// <param name="medicalRecordNumberInformationService">A medical record number information service instance.</param>
    /// <param name="stringPrefixFactoryService">A string prefix factory service instance.</param>
    public DtoPatientScreeningOverviewSummaryService(
        IMedicalRecordNumberInformationService medicalRecordNumberInformationService,
        IProvideStringPrefixFactoryService stringPrefixFactoryService)
    {
        _medicalRecordNumberInformationService =
            medicalRecordNumberInformationService
            ?? throw new ArgumentNullException(nameof(medicalRecordNumberInformationService));

        _stringPrefixFactoryService =
            stringPrefixFactoryService
            ?? throw new ArgumentNullException(nameof(stringPrefixFactoryService));
    }



    /// <summary>
    /// Returns a patient summary.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// The provided parameter is <c>null</c>.
    /// </exception>
    /// <param name="patientScreeningOverView">A patient overview instance.</param>
    /// <returns>A patient screening summary.</returns>
    /// <exception cref="T:System.ArgumentNullException">
    /// A patient overview instance is <c>null</c>.
    /// </exception>
    public string GetPatientSummary(DtoPatientScreeningOverview patientScreeningOverView)
    {
        if (patientScreeningOverView == null)
        {
            throw new ArgumentNullException(nameof(patientScreeningOverView));
        }

        // A new prefix service is created for every summary, so anything it tracks between Get
        // calls starts over each time.
        var stringPrefixService = _stringPrefixFactoryService.Create();

        var patientInfoStringBuilder = new StringBuilder();
        // The record number needs two checks: the raw value must have content before formatting,
        // and the formatted result must too, or the segment is left out.
        if (!string.IsNullOrWhiteSpace(patientScreeningOverView.MedicalRecordNumber))
        {
            var formattedId =
                _medicalRecordNumberInformationService
                    .MedicalRecordNumberFormatterService
                    .Format(patientScreeningOverView.MedicalRecordNumber);

            if (!string.IsNullOrWhiteSpace(formattedId))
            {
                // With a record number, last name Doe and a blank first name, the result holds two
                // segments. The first is prefix, record label, colon and formatted number; the
                // second is prefix, last name label, colon and Doe.
                patientInfoStringBuilder
                    .Append(
                        $"{stringPrefixService.Get()}{FieldLabelResources.PatientField_PatientRecordNumber + ": " + formattedId}");
            }
        }

        if (!string.IsNullOrWhiteSpace(patientScreeningOverView.LastName))
        {
            patientInfoStringBuilder
                .Append(
                    $"{stringPrefixService.Get()}{FieldLabelResources.PatientField_PatientContactLastName + ": "}{patientScreeningOverView.LastName}");
        }

        if (!string.IsNullOrWhiteSpace(patientScreeningOverView.FirstName))
        {
            patientInfoStringBuilder
                .Append(
                    $"{stringPrefixService.Get()}{FieldLabelResources.PatientField_PatientContactFirstName1 + ": "}{patientScreeningOverView.FirstName}");
        }

        // If all three fields are blank, the builder stays empty and an empty string is returned,
        // not null.
        return patientInfoStringBuilder.ToString();
    }

    /// <summary>
    /// Works like GetPatientSummary but without labels or the record number, so it needs no
    /// formatter; last name still comes before first name.
    /// </summary>
    public string GetPatientNameSummary(DtoPatientScreeningOverview patientScreeningOverView)
    {
        if (patientScreeningOverView == null)
        {
            throw new ArgumentNullException(nameof(patientScreeningOverView));
        }

        // As above, a fresh prefix service is used for each call.
        var stringPrefixService = _stringPrefixFactoryService.Create();

        var patientInfoStringBuilder = new StringBuilder();

        if (!string.IsNullOrWhiteSpace(patientScreeningOverView.LastName))
        {
            patientInfoStringBuilder
                .Append(
                    $"{stringPrefixService.Get()}{patientScreeningOverView.LastName}");
        }

        if (!string.IsNullOrWhiteSpace(patientScreeningOverView.FirstName))
        {
            patientInfoStringBuilder
                .Append(
                    $"{stringPrefixService.Get()}{patientScreeningOverView.FirstName}");
        }

        // Returns an empty string when both names are blank.
        return patientInfoStringBuilder.ToString();
    }
}
