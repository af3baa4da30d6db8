/*
 * Builds one export test record for a patient's test group. The group and patient GUIDs become the
 * record and child ids, and the context's clinic number is formatted to eight digits. The
 * audiology tests are converted to measurements and sorted by date, then time, after which at most
 * one missed-screening measurement is appended. When both missed dates are given, a single
 * Both-ear entry is created with the left date; otherwise a Left or Right entry is created for
 * whichever date exists.
 */
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Model;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Tests;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Formatter;
using QuareVel.DataExchange.BavariaSolronor.Model;
using DateTime = System.DateTime;
using Guid = System.Guid;

namespace QuareVel.DataExchange.BavariaSolronor.Services.Converter.Tests;

internal class BavariaSolronorMedicalRecordsPatientTestRecordTestConverterService : IConvertBavariaSolronorMedicalRecordsPatientTestRecordTestService
{
	public BavariaSolronorMedicalRecordsPatientTestRecordTestConverterService(
		IConvertBavariaSolronorMeasurementTypeService   testTypeConverterService,
		IConvertBavariaSolronorScreeningTestMissedService createMissedScreeningTestService,
		IFormatBavariaSolronorClinicNumber              clinicNumberFormatService
	)
	{
		_testTypeConverterService         = testTypeConverterService ?? throw new ArgumentNullException( nameof(testTypeConverterService) );
		_createMissedScreeningTestService = createMissedScreeningTestService ?? throw new ArgumentNullException( nameof(createMissedScreeningTestService) );
		_clinicNumberFormatService        = clinicNumberFormatService ?? throw new ArgumentNullException( nameof(clinicNumberFormatService) );

	}
	public MedicalRecordsPatientTestRecordTest ConvertToSolronorTest(
		ISolronorDataExchangeContext        dataExchangeContext,
		Guid                           patientId,
		Guid                           testGroupId,
		IEnumerable<AudiologyTestInformation> audiologyTestInformationList,
		DateTime?                      leftEarScreeningMissedDate,
		DateTime?                      rightEarScreeningMissedDate
	)
	{
		// The list is materialized once because it is checked for content and then passed on for
		// conversion; a null list makes ToArray throw ArgumentNullException.
		AudiologyTestInformation[] audiologyTestInformation
			= audiologyTestInformationList as AudiologyTestInformation[] ?? audiologyTestInformationList.ToArray();
		
		MedicalRecordsPatientTestRecordTest theSolronorTest = new MedicalRecordsPatientTestRecordTest
		{
			Id = $"{testGroupId}",
			ChildId = $"{patientId}",
			ClinicNumber = _clinicNumberFormatService.Format( (ulong)dataExchangeContext.ClinicNumber ),
		};

		List<MeasurementType> measurements = new List<MeasurementType>();
		if ( audiologyTestInformation.Any() )
		{
			// convert to .*MeasurementType
			// IMPORTANT: order is important for the SOLRONOR export validation.
			var orderedMeasurementList = _testTypeConverterService
			                             .Convert( testGroupId, audiologyTestInformation )
			                             .OrderBy( l => l.MeasurementDate ).ThenBy( l => l.MeasurementTime )
			                             .ToList();

			if ( orderedMeasurementList.Any() )
			{
				measurements.AddRange( orderedMeasurementList );
			}
		}

		// add a screening missed values
		if ( leftEarScreeningMissedDate.HasValue && rightEarScreeningMissedDate.HasValue )
		{
			// The right-ear date is not used here; the Both entry carries only the left date.
			measurements.Add( _createMissedScreeningTestService.ConvertToSingleTest(
				                  Guid.NewGuid(), testGroupId, EarType.Both, leftEarScreeningMissedDate.Value ) );
		}
		else if ( leftEarScreeningMissedDate.HasValue )
		{
			measurements.Add( _createMissedScreeningTestService.ConvertToSingleTest(
				                  Guid.NewGuid(), testGroupId, EarType.Left, leftEarScreeningMissedDate.Value ) );
		}
		else if ( rightEarScreeningMissedDate.HasValue )
		{
			measurements.Add( _createMissedScreeningTestService.ConvertToSingleTest(
				                  Guid.NewGuid(), testGroupId, EarType.Right, rightEarScreeningMissedDate.Value ) );
		}

		// Always assigned, even as an empty array when there are no tests and no missed dates.
		theSolronorTest.Measurement = measurements.ToArray();
		return theSolronorTest;
	}
	
	private readonly IConvertBavariaSolronorMeasurementTypeService   _testTypeConverterService;
	private readonly IConvertBavariaSolronorScreeningTestMissedService _createMissedScreeningTestService;
	private readonly IFormatBavariaSolronorClinicNumber              _clinicNumberFormatService;

}
