/*
 * Formats a clinic number as exactly eight digits with leading zeros, for example 4711 becomes
 * "00004711", and throws for anything above 99999999.
 */
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Formatter;

namespace QuareVel.DataExchange.BavariaSolronor.Services.Converter;

internal class BavariaSolronorClinicNumberFormatService : IFormatBavariaSolronorClinicNumber
{
	public string Format( ulong clinicNumber )
	{
		if ( clinicNumber > 99999999 )
		{
			throw new ArgumentOutOfRangeException( nameof( clinicNumber ) );
		}

		return $"{clinicNumber:00000000}";
	}
}
