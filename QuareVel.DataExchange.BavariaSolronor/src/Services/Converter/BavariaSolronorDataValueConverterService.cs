/*
 * Turns raw values into export strings. Numeric strings are padded either to a caller-given
 * minimum length or to a digit mask. The mask is the count of '0' characters in the configured
 * medical record number format, computed once and then cached. Text values are trimmed, blanks are
 * dropped, and the rest are joined with a separator and kept within a maximum length. Both public
 * GetString overloads funnel into one private join routine. That routine resets the injected
 * prefix service at its start, so the separator sequence is state shared only within a single
 * call.
 */
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.PatientManagement.Model;
using System.Text;


namespace QuareVel.DataExchange.BavariaSolronor.Services.Converter;

internal class BavariaSolronorDataValueConverterService : IProvideBavariaSolronorDataValueService
{
	public BavariaSolronorDataValueConverterService(
		IProvideStringPrefixService                             stringPrefixService, 
		IProvideStringExtensionsService                         stringService, 
		ILoadConfigurationService<MedicalRecordNumberConfiguration> medicalRecordNumberConfigurationService )
	{
		_stringPrefixService = stringPrefixService ?? throw new ArgumentNullException( nameof(stringPrefixService) );
		_stringService       = stringService ?? throw new ArgumentNullException( nameof(stringService) );
		
		// The configuration is loaded only on first use of the mask and then cached. For example,
		// a format string holding six '0' characters gives 6, and a null or whitespace format
		// gives 0.
		_solronorMaskLengthOfDigits = new Lazy<int>( 
			() =>
			{
				string mnFormatString = medicalRecordNumberConfigurationService.Load().FormatString;
				if ( string.IsNullOrWhiteSpace( mnFormatString ) )
				{
					return 0;
				}

				int countNumbers = 0;
				foreach ( char c in mnFormatString )
				{
					if ( c == '0' )
					{
						++countNumbers;
					}
				}

				return countNumbers;
			}
		);
	}
	
	public string? GetMinNumericString( int minLength, string? value )
	{
		if ( minLength < 0 )
		{
			throw new ArgumentOutOfRangeException( nameof(minLength) );
		}

		if ( string.IsNullOrWhiteSpace( value ) )
		{
			return string.Empty;
		}

		// Non-blank text that is not a valid long is reported as out of range rather than as a
		// format error.
		if ( !long.TryParse( value, out long longValue ) )
		{
			throw new ArgumentOutOfRangeException( nameof(value) );
		}
		
		// Digit count of positive values, so zero and negatives count as 0 digits; for example
		// 4711 gives log10 ≈ 3.67, plus 1 is 4.67, floored to 4.
		int length = longValue < 1 ? 0 : (int)Math.Abs( Math.Floor( Math.Log10( longValue ) + 1 ) );
		if ( length < minLength )
		{
			// Shorter values are padded to the requested minimum, for example 4711 with minLength
			// 6 gives "004711".
			return $"{longValue}".PadLeft( minLength, '0' );
		}

		// Otherwise the configured mask decides the width, for example minLength 3, value 4711 and
		// mask 6 give "{0:000000}" and so "004711".
		string format = "{0:" + string.Empty.PadLeft( _solronorMaskLengthOfDigits.Value, '0' ) + "}";
		return string.Format( format, longValue );
	}
	
	/// <summary>
	/// Wraps the single value in a one-element array with no separator, so only trimming, blank
	/// handling and the length cut apply.
	/// </summary>
	public  string GetString( int maxLength, string? value = null )
	{
		return GetString( new[] { value }, string.Empty, maxLength );

	}
	
	public  string GetString( int maxLength, string separator, params string?[]? values )
	{
		return GetString( values, separator, maxLength );
	}

	private string GetString( IEnumerable<string?>? values, string separator, int maxLength = 250 )
	{
		// Reuses an incoming array to avoid a second enumeration; a null sequence stays null.
		string?[] preparedValues = values as string?[] ?? ( values?.ToArray() ?? null );
		if ( preparedValues?.Any() != true )
		{
			// Null or empty input yields null, not an empty string.
			return null!;
		}

		_stringPrefixService.Reset();
		_stringPrefixService.FirstPrefix   = string.Empty;
		_stringPrefixService.DefaultPrefix = separator;
		
		StringBuilder builder = new StringBuilder();
		foreach ( string? value in preparedValues )
		{
			if ( string.IsNullOrEmpty( value ) )
			{
				continue;
			}
			
			// A value that becomes blank after trimming is skipped and does not use up a prefix,
			// so no doubled separators appear.
			string theValue = _stringService.TrimWhiteSpaces( value ).Trim();
			if ( string.IsNullOrWhiteSpace( theValue ) )
			{
				continue;
			}
			
			// first is the value without a prefix
			string prefix = _stringPrefixService.Get() ?? string.Empty;
			string noEmptyValue = prefix + theValue;
			// The check reserves the prefix plus one character, so a value is added as long as its
			// first character still fits. For example, with a builder length of 9, separator ", "
			// and maxLength 12, 9 + 3 = 12 is not over the limit, so the value is appended.
			int prefixLength = prefix.Length + 1;
			
			// cut the string if the length "would be" crossed
			if ( builder.Length + prefixLength > maxLength )
			{
				// don't add the value that would have crossed the max. length
				break;
			}
			
			builder.Append( $"{noEmptyValue}" );
		}

		string theResult = builder.ToString();

		// aligned to the max length of array size constraint of class member
		theResult = theResult.Substring( 0, Math.Min( maxLength, theResult.Length ) );

		if ( string.IsNullOrEmpty( theResult ) )
		{
			// When every value was skipped, null is returned instead of an empty string.
			return null!;
		}

		return theResult;
	}
	
	private readonly IProvideStringPrefixService     _stringPrefixService;
	
	private readonly IProvideStringExtensionsService _stringService;

	private readonly Lazy<int> _solronorMaskLengthOfDigits;
}
