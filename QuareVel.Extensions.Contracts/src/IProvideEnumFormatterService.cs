namespace QuareVel.Extensions.Contracts.Services;

/// <summary>
/// Interface for class for formatting <see cref="Enum"/> values.
/// </summary>
/// <remarks>
/// <para>
/// The supported format strings are:
/// </para>
/// <list type="table">
///   <listheader>
///     <term>Format string</term>
///     <description>Description</description>
///   </listheader>
///   <item>
///     <term>D</term>
///     <description>Returns the string representation of the value, if known. Otherwise,
///     just the numeric digits.</description>
///   </item>
///   <item>
///     <term>E</term>
///     <description>Returns the string representation for all values. Intended for debug
///     purposes only.</description>
///   </item>
///   <item>
///     <term>F</term>
///     <description>Returns the formatted output of the valid bit or bits.</description>
///   </item>
/// </list>
/// </remarks>
public interface IProvideEnumFormatterService : IFormatProvider, ICustomFormatter
{
    string Format(Enum enumElement, string format = null);
    /// <summary>
    /// TEnum is only constrained to struct, so the compiler also accepts non-enum value types here.
    /// </summary>
    string Format<TEnum>(int? arg, string format = null) where TEnum : struct;
    /// <summary>
    /// The nullable argument lets callers pass an absent value; format defaults to null, as in the
    /// other overloads.
    /// </summary>
    string Format<TEnum>(TEnum? arg, string format = null) where TEnum : struct;
}
