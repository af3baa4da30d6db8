/*
 * Maps each row of a reader to a new T through T's column map. Column positions are matched to
 * properties once per result set. Each row then fills the matched properties with values converted
 * to the property's type. The result is a fully built list.
 */
using System.Data;
using System.Reflection;
using PATH.Database.Contracts.Services.Map;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.Converter;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.AdoNetCore.Services.Entity;

/// <summary>
/// Reads one entity per row; each column found in T's column map is written to its property,
/// other columns are left out.
/// </summary>
public abstract class EntitiesProviderServiceBase<T> : DataReaderProviderServiceBase<IEnumerable<T>>, IProvideEntitiesService<T> where T : class, new()
{
    private readonly IProvideDatabaseColumnMapService<T> _columnMappingService;
    private readonly IProvideDatabaseToEntityValueConverterService _valueConverterService;

    protected EntitiesProviderServiceBase(ILogFactoryService logFactoryService, ILogDbCommandService logDbCommandService,
        IProvideDatabaseColumnMapService<T> columnMappingService,
        IProvideDatabaseToEntityValueConverterService databaseToEntityValueConverterService)
        : base(logFactoryService, logDbCommandService, "Failure while reading entities of type {0}.")
    {
        _columnMappingService = columnMappingService ?? throw new ArgumentNullException(nameof(columnMappingService));
        _valueConverterService = databaseToEntityValueConverterService ?? throw new ArgumentNullException(nameof(databaseToEntityValueConverterService));
    }

    protected override IEnumerable<T> Read(IDataReader reader)
    {
        // Create runs before the map is queried for this read.
        _columnMappingService.Create();

        // Index i holds the property for column i, or null when the column name is blank or
        // unmapped; columns Id and Extra with only Id mapped give [IdProperty, null].
        var properties = new PropertyInfo?[reader.FieldCount];
        for (var i = 0; i < properties.Length; i++)
        {
            var columnName = reader.GetName(i);
            if (!string.IsNullOrWhiteSpace(columnName) && _columnMappingService.TryGetPropertyName(columnName, out _))
            {
                properties[i] = _columnMappingService.GetPropertyInfo(columnName);
            }
        }

        var entities = new List<T>();
        while (reader.Read())
        {
            var entity = new T();
            for (var i = 0; i < properties.Length; i++)
            {
                var property = properties[i];
                // Unmatched columns are skipped, and DBNull becomes null or the value type's
                // default through the converter.
                property?.SetValue(entity, _valueConverterService.Convert(reader.GetValue(i), property.PropertyType));
            }
            entities.Add(entity);
        }

        // A list is returned so that every row is read before the base class disposes the reader.
        return entities;
    }
}
