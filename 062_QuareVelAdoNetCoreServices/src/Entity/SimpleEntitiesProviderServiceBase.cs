using System.Data;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.DataReader;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.AdoNetCore.Model;
using QuareVel.AdoNetCore.Services.Converter;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.AdoNetCore.Services.Entity;

/// <summary>
/// For a single-value type such as Guid, int or DateTime? each row gives the first column's
/// value; for any other type each row gives a new T whose properties take the columns of the same
/// name, in any letter case.
/// </summary>
public abstract class SimpleEntitiesProviderServiceBase<T> : IProvideSimpleEntitiesService<T> where T : new()
{
    private readonly ILogger _logger;
    private readonly ILogDbCommandService _logDbCommandService;
    private readonly DatabaseToEntityValueConverterService _valueConverterService = new();

    public abstract ICreateDataReaderService DataReaderCreationService { get; }

    protected SimpleEntitiesProviderServiceBase(ILogFactoryService logFactoryService, ILogDbCommandService logDbCommandService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }
        _logDbCommandService = logDbCommandService ?? throw new ArgumentNullException(nameof(logDbCommandService));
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
            _logger.Error(e, "Failure while reading values of type {0}.", typeof(T));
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
            _logger.Error(e, "Failure while reading values of type {0}.", typeof(T));
            _logDbCommandService.LogCommand(dbCommand);
            throw;
        }
    }

    private List<T> Read(IDataReader reader)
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
