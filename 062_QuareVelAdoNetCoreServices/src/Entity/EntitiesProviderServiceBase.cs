using System.Data;
using System.Reflection;
using PATH.Database.Contracts.Services.Map;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.Converter;
using QuareVel.AdoNetCore.Contracts.Services.DataReader;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.AdoNetCore.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.AdoNetCore.Services.Entity;

/// <summary>
/// Reads one entity per row; each column found in T's column map is written to its property,
/// other columns are left out.
/// </summary>
public abstract class EntitiesProviderServiceBase<T> : IProvideEntitiesService<T> where T : class, new()
{
    private readonly ILogger _logger;
    private readonly ILogDbCommandService _logDbCommandService;
    private readonly IProvideDatabaseColumnMapService<T> _columnMappingService;
    private readonly IProvideDatabaseToEntityValueConverterService _valueConverterService;

    /// <summary>
    /// Creates the readers for the data store this service works on.
    /// </summary>
    public abstract ICreateDataReaderService DataReaderCreationService { get; }

    protected EntitiesProviderServiceBase(ILogFactoryService logFactoryService, ILogDbCommandService logDbCommandService,
        IProvideDatabaseColumnMapService<T> columnMappingService,
        IProvideDatabaseToEntityValueConverterService databaseToEntityValueConverterService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }
        _logDbCommandService = logDbCommandService ?? throw new ArgumentNullException(nameof(logDbCommandService));
        _columnMappingService = columnMappingService ?? throw new ArgumentNullException(nameof(columnMappingService));
        _valueConverterService = databaseToEntityValueConverterService ?? throw new ArgumentNullException(nameof(databaseToEntityValueConverterService));
        _logger = logFactoryService.Create(AdoNetCoreConstants.LoggerName);
    }

    public IEnumerable<T> Get(IDbCommand dbCommand)
    {
        try
        {
            using var reader = DataReaderCreationService.Create(dbCommand);
            return Read(reader);
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while reading entities of type {0}.", typeof(T));
            _logDbCommandService.LogCommand(dbCommand);
            throw;
        }
    }

    public async Task<IEnumerable<T>> GetAsync(IDbCommand dbCommand, CancellationToken cancellationToken)
    {
        try
        {
            using var reader = await DataReaderCreationService.CreateAsync(dbCommand, cancellationToken);
            return Read(reader);
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while reading entities of type {0}.", typeof(T));
            _logDbCommandService.LogCommand(dbCommand);
            throw;
        }
    }

    private List<T> Read(IDataReader reader)
    {
        _columnMappingService.Create();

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
                property?.SetValue(entity, _valueConverterService.Convert(reader.GetValue(i), property.PropertyType));
            }
            entities.Add(entity);
        }

        return entities;
    }
}
