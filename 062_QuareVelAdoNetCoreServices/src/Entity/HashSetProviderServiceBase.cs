using System.Data;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.DataReader;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.AdoNetCore.Model;
using QuareVel.AdoNetCore.Services.Converter;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.AdoNetCore.Services.Entity;

/// <summary>
/// Collects the first column of every row.
/// </summary>
public abstract class HashSetProviderServiceBase<T> : IProvideHashSetService<T> where T : new()
{
    private readonly ILogger _logger;
    private readonly ILogDbCommandService _logDbCommandService;
    private readonly DatabaseToEntityValueConverterService _valueConverterService = new();

    public abstract ICreateDataReaderService DataReaderCreationService { get; }

    protected HashSetProviderServiceBase(ILogFactoryService logFactoryService, ILogDbCommandService logDbCommandService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }
        _logDbCommandService = logDbCommandService ?? throw new ArgumentNullException(nameof(logDbCommandService));
        _logger = logFactoryService.Create(AdoNetCoreConstants.LoggerName);
    }

    public HashSet<T> Get(IDbCommand dbCommand)
    {
        try
        {
            using var reader = DataReaderCreationService.Create(dbCommand);
            return Read(reader);
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while reading the set of {0}.", typeof(T));
            _logDbCommandService.LogCommand(dbCommand);
            throw;
        }
    }

    public async Task<HashSet<T>> GetAsync(IDbCommand dbCommand, CancellationToken cancellationToken)
    {
        try
        {
            using var reader = await DataReaderCreationService.CreateAsync(dbCommand, cancellationToken);
            return Read(reader);
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while reading the set of {0}.", typeof(T));
            _logDbCommandService.LogCommand(dbCommand);
            throw;
        }
    }

    private HashSet<T> Read(IDataReader reader)
    {
        var result = new HashSet<T>();
        while (reader.Read())
        {
            result.Add((T)_valueConverterService.Convert(reader.GetValue(0), typeof(T))!);
        }
        return result;
    }
}
