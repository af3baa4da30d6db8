/*
 * Turns a raw database value into a value of a property type. Nulls become the type's default,
 * values already of the type pass through unchanged, and enums, Guids and other types are
 * converted with the invariant culture.
 */
using System.Globalization;
using QuareVel.AdoNetCore.Contracts.Services.Converter;

namespace QuareVel.AdoNetCore.Services.Converter;

internal class DatabaseToEntityValueConverterService : IProvideDatabaseToEntityValueConverterService
{
    public object? Convert(object? databaseValue, Type targetType)
    {
        if (targetType == null)
        {
            throw new ArgumentNullException(nameof(targetType));
        }

        if (databaseValue == null || databaseValue == DBNull.Value)
        {
            // DBNull to int gives 0, while DBNull to int? or string gives null.
            return targetType.IsValueType && Nullable.GetUnderlyingType(targetType) == null
                ? Activator.CreateInstance(targetType)
                : null;
        }

        var type = Nullable.GetUnderlyingType(targetType) ?? targetType;

        if (type.IsInstanceOfType(databaseValue))
        {
            return databaseValue;
        }

        // Enums are stored as their integer value.
        if (type.IsEnum)
        {
            return databaseValue is string name
                ? Enum.Parse(type, name)
                : Enum.ToObject(type, System.Convert.ChangeType(databaseValue, Enum.GetUnderlyingType(type), CultureInfo.InvariantCulture));
        }

        if (type == typeof(Guid))
        {
            // A byte array is read as the 16 raw bytes of the Guid; any other value is parsed from
            // its text.
            return databaseValue is byte[] bytes ? new Guid(bytes) : Guid.Parse(databaseValue.ToString());
        }

        // For example, a long 5 read for an int property becomes 5.
        return System.Convert.ChangeType(databaseValue, type, CultureInfo.InvariantCulture);
    }
}
