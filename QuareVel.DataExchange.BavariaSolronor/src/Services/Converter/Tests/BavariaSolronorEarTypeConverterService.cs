/*
 * Maps a nullable test object to the export ear type through a fixed table of four entries. A null
 * input, or any value missing from the table, gives EarType.Empty rather than throwing.
 */
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Tests;
using QuareVel.DataExchange.BavariaSolronor.Model;

namespace QuareVel.DataExchange.BavariaSolronor.Services.Converter.Tests;

internal class BavariaSolronorEarTypeConverterService : IConvertBavariaSolronorEarTypeService
{
	private readonly Dictionary<TestObject, EarType> _pathToBavariaSolronorMap = new Dictionary<TestObject, EarType>
	{
		{ TestObject.None, EarType.Empty },
		{ TestObject.LeftEar, EarType.Left },
		{ TestObject.RightEar, EarType.Right },
		{ TestObject.BothEars, EarType.Both },
	};

	public EarType Convert( TestObject? cybeVoObject )
	{
		var result = EarType.Empty;
		if ( cybeVoObject.HasValue && _pathToBavariaSolronorMap.TryGetValue( cybeVoObject.Value, out var earType ) )
		{
			return earType;
		}
		return result;
	}
}
