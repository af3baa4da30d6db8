using System;
using System.Globalization;

namespace QuareVel.Assembly.Contracts.Model;

/// <summary>
///     Represents an attribute that specifies the expiration date for an assembly.
/// </summary>
/// <remarks>
///     This attribute is used to indicate the date when the current version of the software or component expires. The
///     expiration date value should be a string in the format "yyyyMMdd".
/// </remarks>
/// <example>
///     The following example demonstrates how to use the <see cref="AssemblyExpirationDateAttribute" /> to define the
///     expiration date of an assembly.
///     <code>
/// [assembly: AssemblyExpirationDate("20250211")]
/// </code>
/// </example>
/// <seealso cref="AssemblyReleaseTypeAttribute" />
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
public class AssemblyExpirationDateAttribute(string expirationDateValue) : Attribute
{
	public string ExpirationDateValue { get; } = expirationDateValue;
	public DateTime? ExpirationDate
	{
		get
		{
			var culture = CultureInfo.InvariantCulture;

			// Only exactly eight digits in year-month-day order parse. Null, malformed or
			// impossible dates give null, not an exception.
			if (DateTime.TryParseExact(ExpirationDateValue, "yyyyMMdd", culture, DateTimeStyles.None,
			                           out var result))
			{
				// The value is midnight with unspecified kind: "20250211" gives 11 February 2025
				// 00:00, not tied to any time zone.
				return result;
			}

			return null;
		}
	}
}
