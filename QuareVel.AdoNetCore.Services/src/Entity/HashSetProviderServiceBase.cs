/*
 * Reads the first column of each row, converts it to T and adds it to a set, so column values 1,
 * 2, 2 give the set {1, 2}.
 */
using System.Data;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.AdoNetCore.Services.Converter;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.AdoNetCore.Services.Entity;

/// <summary>
/// Collects the first column of every row.
/// </summary>
public abstract class HashSetProviderServiceBase<T> : DataReaderProviderServiceBase<HashSet<T>>, IProvideHashSetService<T> where T : new()
{
    /// <summary>
    /// The converter is created here rather than injected, so this class does not go through a
    /// registered converter.
    /// </summary>
    private readonly DatabaseToEntityValueConverterService _valueConverterService = new();

    protected HashSetProviderServiceBase(ILogFactoryService logFactoryService, ILogDbCommandService logDbCommandService)
        : base(logFactoryService, logDbCommandService, "Failure while reading the set of {0}.")
    {
    }

    protected override HashSet<T> Read(IDataReader reader)
    {
        var result = new HashSet<T>();
        while (reader.Read())
        {
            result.Add((T)_valueConverterService.Convert(reader.GetValue(0), typeof(T))!);
        }
        return result;
    }
}
