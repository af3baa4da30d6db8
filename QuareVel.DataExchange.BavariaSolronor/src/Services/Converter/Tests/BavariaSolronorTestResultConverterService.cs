/*
 * Maps a nullable audiology result to the export ear result through a fixed lookup table. A null
 * input, or any result not listed in the table, falls back to EMPTY instead of throwing, so the
 * conversion never fails on unexpected values.
 */
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Tests;
using QuareVel.DataExchange.BavariaSolronor.Model;

namespace QuareVel.DataExchange.BavariaSolronor.Services.Converter.Tests;

internal class BavariaSolronorTestResultConverterService : IConvertBavariaSolronorTestResultService
{
	/// <summary>
	/// Several source results collapse into one: uncertain and not completed count as INCOMPLETE.
	/// </summary>
	private readonly Dictionary<AudiologyTestResult, EarResultType> _pathToBavariaSolronorMap = new Dictionary<AudiologyTestResult, EarResultType>
	{
		{ AudiologyTestResult.Empty, EarResultType.EMPTY },
		{ AudiologyTestResult.Pass, EarResultType.PASS },
		{ AudiologyTestResult.Refer, EarResultType.REFER },
		{ AudiologyTestResult.Incomplete, EarResultType.INCOMPLETE },
		{ AudiologyTestResult.Uncertain, EarResultType.INCOMPLETE },
		{ AudiologyTestResult.NotCompleted, EarResultType.INCOMPLETE },
	};

	public EarResultType Convert( AudiologyTestResult? audiologyTestResult )
	{
		var result = EarResultType.EMPTY;
		// TryGetValue avoids a KeyNotFoundException, so results added to the source enum later are
		// exported as EMPTY until they are added to the table.
		if ( audiologyTestResult.HasValue && _pathToBavariaSolronorMap.TryGetValue( audiologyTestResult.Value, out var earResultType ) )
		{
			return earResultType;
		}
		return result;
	}
}
