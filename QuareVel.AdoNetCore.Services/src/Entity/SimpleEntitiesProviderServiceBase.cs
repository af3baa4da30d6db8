using System.Data;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.AdoNetCore.Services.Converter;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.AdoNetCore.Services.Entity;

/// <summary>
/// For a single-value type such as Guid, int or DateTime? each row gives the first column's
/// value; for any other type each row gives a new T whose properties take the columns of the same
/// name, in any letter case.
/// </summary>
public abstract class SimpleEntitiesProviderServiceBase<T> : DataReaderProviderServiceBase<IEnumerable<T>>, IProvideSimpleEntitiesService<T> where T : new()
{
    private readonly DatabaseToEntityValueConverterService _valueConverterService = new();

    protected SimpleEntitiesProviderServiceBase(ILogFactoryService logFactoryService, ILogDbCommandService logDbCommandService)
        : base(logFactoryService, logDbCommandService, "Failure while reading values of type {0}.")
    {
    }

    protected override IEnumerable<T> Read(IDataReader reader)
    {
        var result = new List<T>();
        var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
        var isSingleValue = type.IsPrimitive || type.IsEnum || type == typeof(decimal) || type == typeof(Guid) ||
                            type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(TimeSpan);

        if (isSingleValue)
        {
            while (reader.Read())
            {
                result.Add((T)_valueConverterService.Convert(reader.GetValue(0), typeof(T))!);
            }
            return result;
        }

        var properties = Enumerable.Range(0, reader.FieldCount)
            .Select(i => typeof(T).GetProperties().FirstOrDefault(p => p.CanWrite &&
                string.Equals(p.Name, reader.GetName(i), StringComparison.OrdinalIgnoreCase)))
            .ToArray();
        while (reader.Read())
        {
            object entity = new T();
            for (var i = 0; i < properties.Length; i++)
            {
                var property = properties[i];
                property?.SetValue(entity, _valueConverterService.Convert(reader.GetValue(i), property.PropertyType));
            }
            result.Add((T)entity);
        }

        return result;
    }
}
