/*
 * Produces the records for a missed screening. ConvertToSingleTest builds one INITIAL screening
 * measurement of unknown type whose result is INCOMPLETE for each ear it covers and EMPTY for the
 * other. Convert wraps that measurement in a full test record with the patient id, the formatted
 * clinic number and the missed-screening comment. The record converter calls ConvertToSingleTest
 * directly to append such an entry to a patient's normal measurements.
 */
using System;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Tests;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Formatter;
using QuareVel.DataExchange.BavariaSolronor.Model;
using QuareVel.DataExchange.BavariaSolronor.Resources;
using QuareVel.Dto.DataExchange;


namespace QuareVel.DataExchange.BavariaSolronor.Services.Converter.Tests;

internal class BavariaSolronorScreeningTestMissedConverterService : IConvertBavariaSolronorScreeningTestMissedService
{
	public BavariaSolronorScreeningTestMissedConverterService( IFormatBavariaSolronorClinicNumber bavariaSolronorClinicNumberFormatService )
	{
		_bavariaSolronorClinicNumberFormatService
			= bavariaSolronorClinicNumberFormatService ?? throw new ArgumentNullException( nameof(bavariaSolronorClinicNumberFormatService) );
	}

	public MedicalRecordsPatientTestRecordTest Convert(
		DtoExportPatientData exportPatientData,
		Guid                 singleUniqueTestId,
		Guid                 testGroupId,
		EarType              earType,
		DateTime             asOfDate,
		int                  clinicNumber )
	{
		if ( exportPatientData is null )
		{
			throw new ArgumentNullException( nameof(exportPatientData) );
		}

		// The patient is required because its Id becomes the record's child id.
		if( exportPatientData.Patient is null )
		{
			throw new ArgumentNullException( "exportPatientData.Patient" );
		}

		MeasurementType measurementType = ConvertToSingleTest(
			singleUniqueTestId, testGroupId, earType, asOfDate );
		
		var result = new MedicalRecordsPatientTestRecordTest
		{
			ChildId      = $"{exportPatientData.Patient.Id}",
			Id           = $"{testGroupId}",
			ClinicNumber = _bavariaSolronorClinicNumberFormatService.Format( (ulong)clinicNumber ),
			TestComment  = StringResources.SolronorScreeningMissed_TestComment,
			Measurement  = new[] { measurementType },
		};

		return result;
	}

	public MeasurementType ConvertToSingleTest( Guid singleUniqueTestId, Guid testGroupId, EarType earType, DateTime asOfDate )
	{
		MeasurementType measurementType = new MeasurementType
                		{
                			Id = $"{singleUniqueTestId}",
                			TestId = $"{testGroupId}",
                			Screening = ScreeningType.INITIAL,
                			Ear = earType,

                			MeasurementType1 = MeasurementTypeType.UNKNOWN,

                			LeftResult = earType == EarType.Both || earType == EarType.Left
                				             ? EarResultType.INCOMPLETE
                				             : EarResultType.EMPTY,

                			RightResult = earType == EarType.Both || earType == EarType.Right
                				              ? EarResultType.INCOMPLETE
                				              : EarResultType.EMPTY,

                			MeasurementDate = asOfDate.Date,
                			MeasurementTime = asOfDate,
                			MeasurementComment = QuareVel.DataExchange.BavariaSolronor.Resources.StringResources.SolronorScreeningMissed_TestComment,
                		};
		
		return measurementType;
	}
	
	private readonly IFormatBavariaSolronorClinicNumber _bavariaSolronorClinicNumberFormatService;
}
