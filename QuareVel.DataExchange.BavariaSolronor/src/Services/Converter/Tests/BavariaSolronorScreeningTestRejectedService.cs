/*
 * Builds a test record that reports a refused screening for a patient whose ScreeningConsent is
 * No. It first checks the patient and the consent value. It then wraps one measurement, an initial
 * screening of both ears with REFUSED results and an UNKNOWN type, in a record that carries the
 * patient id, the formatted clinic number and a fixed comment text. Measurement date and time are
 * taken from the patient's Modified timestamp.
 */
using System;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Tests;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Formatter;
using QuareVel.DataExchange.BavariaSolronor.Model;
using QuareVel.DataExchange.BavariaSolronor.Resources;
using QuareVel.Dto.DataExchange;
using QuareVel.PatientManagement.Model;


namespace QuareVel.DataExchange.BavariaSolronor.Services.Converter.Tests;

/// <summary>
/// Creates a refused screening record for a patient whose consent is Denied.
/// </summary>
internal class BavariaSolronorScreeningTestRejectedService : IConvertBavariaSolronorScreeningTestRejectedService
{
	public BavariaSolronorScreeningTestRejectedService( IFormatBavariaSolronorClinicNumber bavariaSolronorClinicNumberFormatService )
	{
		_bavariaSolronorClinicNumberFormatService
			= bavariaSolronorClinicNumberFormatService ?? throw new ArgumentNullException( nameof(bavariaSolronorClinicNumberFormatService) );
	}

	public MedicalRecordsPatientTestRecordTest Convert(
		DtoExportPatientData patientData,
		Guid                 singleUniqueTestId,
		Guid                 testGroupId,
		int                  clinicNumber )
	{
		// Only Patient is checked; a null patientData itself throws NullReferenceException here.
		if ( patientData.Patient is null )
		{
			// The exception names patientData even though the null member is its Patient.
			throw new ArgumentNullException( nameof(patientData) );
		}

		// Any consent value other than Denied is rejected.
		if ( patientData.Patient.ScreeningConsent != ScreeningConsentType.No )
		{
			throw new ArgumentOutOfRangeException( "ScreeningConsent" );
		}

		// singleUniqueTestId becomes the measurement's Id, while testGroupId becomes both the
		// measurement's TestId and the record's Id, which links the two.
		MeasurementType measurementTypeTest = new MeasurementType()
		{
			Id                    = $"{singleUniqueTestId}",
			TestId                = $"{testGroupId}",
			Screening             = ScreeningType.INITIAL,
			Ear                   = EarType.Both,
			MeasurementType1      = MeasurementTypeType.UNKNOWN,
			LeftResult            = EarResultType.REFUSED,
			RightResult           = EarResultType.REFUSED,
			MeasurementDate       = patientData.Patient.Modified.Date,
			MeasurementTime       = patientData.Patient.Modified,
		};
		
		// clinicNumber is cast to ulong before formatting; in an unchecked context a negative
		// value becomes a very large number.
		var result         = new MedicalRecordsPatientTestRecordTest
		{
			ChildId      = $"{patientData.Patient.Id}",
			Id           = $"{testGroupId}",
			ClinicNumber = _bavariaSolronorClinicNumberFormatService.Format( (ulong)clinicNumber ),
			TestComment  = StringResources.SolronorScreeningRefused_TestComment,
			Measurement  = new[] { measurementTypeTest },
		};

		// The returned record always holds exactly one measurement.
		return result;
	}
	
	private readonly IFormatBavariaSolronorClinicNumber _bavariaSolronorClinicNumberFormatService;
}
