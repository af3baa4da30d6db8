/*
 * Turns audiology test records into export measurement entries, one per record, all carrying one
 * caller-given id as their TestId. The single-record overload copies ids and the test date itself,
 * then hands test type, tested ear and the per-ear results to three injected converters. The list
 * overload skips null records and calls the single-record overload for each of the rest. Ear
 * results are only requested for the ears that the test object covers.
 */
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Tests;
using QuareVel.DataExchange.BavariaSolronor.Model;
using Task = System.Threading.Tasks.Task;

namespace QuareVel.DataExchange.BavariaSolronor.Services.Converter.Tests;

internal class BavariaSolronorMeasurementTypeConverterService : IConvertBavariaSolronorMeasurementTypeService
{
	/// <summary>
	/// All three converters are required, so a missing one fails at construction instead of at the
	/// first conversion.
	/// </summary>
	public BavariaSolronorMeasurementTypeConverterService(
		IConvertBavariaSolronorMeasurementTypeTypeService bavariaSolronorMeasurementTypeTypeConverterService,
		IConvertBavariaSolronorEarTypeService             bavariaSolronorEarTypeConverterService,
		IConvertBavariaSolronorTestResultService          bavariaSolronorTestResultConverterService )
	{
		_bavariaSolronorMeasurementTypeTypeConverterService
			= bavariaSolronorMeasurementTypeTypeConverterService ?? throw new ArgumentNullException( nameof(bavariaSolronorMeasurementTypeTypeConverterService) );
		_bavariaSolronorEarTypeConverterService = bavariaSolronorEarTypeConverterService ?? throw new ArgumentNullException( nameof(bavariaSolronorEarTypeConverterService) );
		_bavariaSolronorTestResultConverterService
			= bavariaSolronorTestResultConverterService ?? throw new ArgumentNullException( nameof(bavariaSolronorTestResultConverterService) );
	}

	/// <summary>
	/// Builds one export measurement; every record is marked as initial screening and carries
	/// commonId as its TestId.
	/// </summary>
	public MeasurementType Convert( AudiologyTestInformation audiologyTestInformation, Guid commonId )
	{
		if ( audiologyTestInformation is null )
		{
			throw new ArgumentNullException( nameof(audiologyTestInformation) );
		}

		// Id and TestId come from different places: Id is the record's own TestDetailId, while
		// TestId is the shared commonId, so records converted in one list call get distinct Ids
		// but the same TestId.
		MeasurementType result = new MeasurementType
		{
			Id        = $"{audiologyTestInformation.TestDetailId}",
			TestId    = $"{commonId}",
			Screening = ScreeningType.INITIAL,
		};

		// Without a test date both date and time stay at their defaults.
		if ( audiologyTestInformation.TestDate != default )
		{
			// MeasurementDate keeps only the date part at midnight, while MeasurementTime keeps
			// the full timestamp; a test taken at 14:30 gives midnight of that day and 14:30 of
			// that day respectively.
			result.MeasurementDate = audiologyTestInformation.TestDate.Date;
			result.MeasurementTime = audiologyTestInformation.TestDate;
		}

		result.MeasurementType1 = _bavariaSolronorMeasurementTypeTypeConverterService.Convert( audiologyTestInformation.ETestType );

		result.Ear = _bavariaSolronorEarTypeConverterService.Convert( audiologyTestInformation.ETestObject );

		// Only the tested ears get a result; an untested ear keeps the default result of the
		// measurement type.
		if ( audiologyTestInformation.ETestObject == TestObject.LeftEar || audiologyTestInformation.ETestObject == TestObject.BothEars )
		{
			// With BothEars both this branch and the right-ear branch run; with None neither runs.
			result.LeftResult = _bavariaSolronorTestResultConverterService.Convert( audiologyTestInformation.ELeftEarTestResult );
		}

		if ( audiologyTestInformation.ETestObject == TestObject.RightEar || audiologyTestInformation.ETestObject == TestObject.BothEars )
		{
			result.RightResult = _bavariaSolronorTestResultConverterService.Convert( audiologyTestInformation.ERightEarTestResult );
		}

		return result;
	}

	/// <summary>
	/// Null entries are skipped; the output keeps input order, and an empty input gives an empty
	/// list.
	/// </summary>
	public IEnumerable<MeasurementType> Convert( Guid commonId, IEnumerable<AudiologyTestInformation> audiologyTestInformationList )
	{
		// The list is filled eagerly, so every record is converted before the method returns; a
		// null input sequence throws NullReferenceException when the foreach starts.
		List<MeasurementType> theResultList = new List<MeasurementType>();
		
		foreach ( AudiologyTestInformation audiologyTestInformation in audiologyTestInformationList )                 
		{
			if ( audiologyTestInformation is null ) continue;

			// Argument order differs from this overload: the record comes first here and commonId
			// second.
			MeasurementType bavariaSolronorTestInformation = Convert( audiologyTestInformation, commonId );
			theResultList.Add( bavariaSolronorTestInformation );
		}

		return theResultList;
	}

	/// <summary>
	/// The three converter fields are set only in the constructor and are never null after it.
	/// </summary>
	private readonly IConvertBavariaSolronorMeasurementTypeTypeService _bavariaSolronorMeasurementTypeTypeConverterService;

	private readonly IConvertBavariaSolronorEarTypeService _bavariaSolronorEarTypeConverterService;

	private readonly IConvertBavariaSolronorTestResultService _bavariaSolronorTestResultConverterService;
}
