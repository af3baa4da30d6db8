using QuareVel.Dto.PatientManagement;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.DtoPatientInfos;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;
using System;
using System.Text;

namespace QuareVel.PatientManagement.Services.DtoPatientInfos;

/// <summary>
/// Defines a service that provides summary information of patient's master data based on a <see cref="DtoPatientInformation"/> instance.
/// </summary>
class DtoPatientInformationSummaryProviderService : IProvideDtoPatientInformationSummary
{
	/// <summary>
	/// Holds the service that provides functionalities surrounding medical record numbers.
	/// </summary>
	private readonly IMedicalRecordNumberInformationService _medicalRecordNumberInformationService;

	/// <summary>
	/// Holds the factory service to create instances of <see cref="IProvideStringPrefixService"/>.
	/// </summary>
	private readonly IProvideStringPrefixFactoryService _stringPrefixFactoryService;

	/// <summary>
	/// Constructor for <see cref="DtoPatientInformationSummaryProviderService"/>.
	/// </summary>
	/// <param name="medicalRecordNumberInformationService">An instance implementing the <see cref="IMedicalRecordNumberInformationService"/> interface that provides medical record number information functionalities.</param>
	/// <param name="stringPrefixFactoryService">An instance inplementing the <see cref="IProvideStringPrefixFactoryService"/> interface.</param>
	/// <exception cref="ArgumentNullException"></exception>
	public DtoPatientInformationSummaryProviderService(IMedicalRecordNumberInformationService medicalRecordNumberInformationService, IProvideStringPrefixFactoryService stringPrefixFactoryService)
	{
		_medicalRecordNumberInformationService = medicalRecordNumberInformationService ?? throw new ArgumentNullException(nameof(medicalRecordNumberInformationService));
		_stringPrefixFactoryService = stringPrefixFactoryService ?? throw new ArgumentNullException(nameof(stringPrefixFactoryService));
	}

	#region Implementation of IProvideDtoPatientInformationSummary

	/// <summary>
	/// Provide the textual full summary of the given patient.
	/// </summary>
	/// <param name="dtoPatientInformation">An instance of <see cref="DtoPatientInformation"/> that provides the information about the patient.</param>
	/// <returns>The textual full summary of the given patient.</returns>
	/// <exception cref="ArgumentNullException"></exception>
	public string GetFullSummary(DtoPatientInformation dtoPatientInformation)
	{
		if (dtoPatientInformation is null)
		{
			throw new ArgumentNullException(nameof(dtoPatientInformation));
		}

		// One prefix provider is created per call; its state is reset at the start of each section
		// so every section begins afresh.
		var provideStringPrefixService = _stringPrefixFactoryService.Create();

		var sb = new StringBuilder();
		if (!string.IsNullOrWhiteSpace(dtoPatientInformation.Patient?.PatientRecordNumber))
		{
			// The formatter can return blank text, which is checked again so no empty record
			// number line appears.
			var formatted = _medicalRecordNumberInformationService.MedicalRecordNumberFormatterService.Format(dtoPatientInformation.Patient?.PatientRecordNumber);
			if (!string.IsNullOrWhiteSpace(formatted))
			{
				sb.Append($"{provideStringPrefixService.Get()}{FieldLabelResources.PatientField_PatientRecordNumber}: {formatted}");
			}
		}

		if (!string.IsNullOrWhiteSpace(dtoPatientInformation.PatientContact?.Surname))
		{
			sb.Append($"{provideStringPrefixService.Get()}{FieldLabelResources.PatientField_PatientContactLastName}: {dtoPatientInformation.PatientContact.Surname}");
		}

		if (!string.IsNullOrWhiteSpace(dtoPatientInformation.PatientContact?.Forename1))
		{
			sb.Append($"{provideStringPrefixService.Get()}{FieldLabelResources.PatientField_PatientContactFirstName1}: {dtoPatientInformation.PatientContact.Forename1}");
		}

		if (dtoPatientInformation.PatientContact?.DateOfBirth is not null)
		{
			sb.Append($"{provideStringPrefixService.Get()}{FieldLabelResources.PatientField_DateOfBirth}: {dtoPatientInformation.PatientContact.DateOfBirth:d}");
		}

		// The mother section is written only if at least one of its four fields is given, so no
		// blank line is added for an empty section.
		var noMotherContactInformationIsGiven = string.IsNullOrWhiteSpace(dtoPatientInformation.MotherContact?.SocialSecurityNumber) && string.IsNullOrWhiteSpace(dtoPatientInformation.MotherContact?.Surname) && string.IsNullOrWhiteSpace(dtoPatientInformation.MotherContact?.Forename1) && dtoPatientInformation.MotherContact?.DateOfBirth is null;
		if (!noMotherContactInformationIsGiven)
		{
			// Each section after the patient starts on a new line, and the prefix is reset so its
			// first field gets the section's opening prefix.
			sb.AppendLine();
			provideStringPrefixService.Reset();

			if (!string.IsNullOrWhiteSpace(dtoPatientInformation.MotherContact?.SocialSecurityNumber))
			{
				// The mother's social security number is shown under its own label.
				sb.Append($"{provideStringPrefixService.Get()}{FieldLabelResources.PatientField_MotherSocialSecurityNumber}: {dtoPatientInformation.MotherContact.SocialSecurityNumber}");
			}

			if (!string.IsNullOrWhiteSpace(dtoPatientInformation.MotherContact?.Surname))
			{
				sb.Append($"{provideStringPrefixService.Get()}{FieldLabelResources.PatientField_MotherContactLastName}: {dtoPatientInformation.MotherContact.Surname}");
			}

			if (!string.IsNullOrWhiteSpace(dtoPatientInformation.MotherContact?.Forename1))
			{
				sb.Append($"{provideStringPrefixService.Get()}{FieldLabelResources.PatientField_MotherContactFirstName1}: {dtoPatientInformation.MotherContact.Forename1}");
			}

			if (dtoPatientInformation.MotherContact?.DateOfBirth is not null)
			{
				sb.Append($"{provideStringPrefixService.Get()}{FieldLabelResources.PatientField_MotherContactDateOfBirth}: {dtoPatientInformation.MotherContact.DateOfBirth:d}");
			}
		}

		// Only surname and first name decide whether the caregiver section is written.
		var noCaregiverContactInformationIsGiven = string.IsNullOrWhiteSpace(dtoPatientInformation.CaregiverContact?.Surname) && string.IsNullOrWhiteSpace(dtoPatientInformation.CaregiverContact?.Forename1);
		if (!noCaregiverContactInformationIsGiven)
		{
			sb.AppendLine();
			provideStringPrefixService.Reset();

			if (!string.IsNullOrWhiteSpace(dtoPatientInformation.CaregiverContact?.Surname))
			{
				sb.Append($"{provideStringPrefixService.Get()}{FieldLabelResources.PatientField_CaregiverContactLastName}: {dtoPatientInformation.CaregiverContact.Surname}");
			}

			if (!string.IsNullOrWhiteSpace(dtoPatientInformation.CaregiverContact?.Forename1))
			{
				sb.Append($"{provideStringPrefixService.Get()}{FieldLabelResources.PatientField_CaregiverContactFirstName1}: {dtoPatientInformation.CaregiverContact.Forename1}");
			}
		}

		var result = sb.ToString();
		// A non-empty summary is returned as is; otherwise the internal ID is used so the summary
		// is never empty.
		if (!string.IsNullOrEmpty(result))
		{
			return result;
		}

		sb.Clear();
		// Patient is dereferenced without a null check here, so a call with no Patient and no
		// other data throws a NullReferenceException.
		sb.Append($"{FieldLabelResources.InternalId}: {dtoPatientInformation.Patient.Id}");
		return sb.ToString();
	}

	#endregion
}
