// Stand-in for VistaDB, handing the work on to SQLite: a command parameter, bound to SQLite under its @name.
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Microsoft.Data.Sqlite;

namespace VistaDB.Provider;

/// <summary>
/// A named command parameter. Guids are stored as their lower-case text, DateTimes as
/// "yyyy-MM-dd HH:mm:ss.FFFFFFF" text, booleans and enums as integers.
/// </summary>
public class VistaDBParameter : DbParameter
{
    private string _parameterName = string.Empty;
    private string _sourceColumn = string.Empty;

    public override DbType DbType { get; set; } = DbType.String;

    public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;

    public override bool IsNullable { get; set; }

    public override string ParameterName
    {
        get => _parameterName;
        set => _parameterName = value ?? string.Empty;
    }

    public override int Size { get; set; }

    public override string SourceColumn
    {
        get => _sourceColumn;
        set => _sourceColumn = value ?? string.Empty;
    }

    public override bool SourceColumnNullMapping { get; set; }

    public override object? Value { get; set; }

    public override void ResetDbType() => DbType = DbType.String;

    internal SqliteParameter ToSqlite() => new(ParameterName, ToStoredValue(Value));

    internal static object ToStoredValue(object? value) => value switch
    {
        null or DBNull => DBNull.Value,
        Guid guid => guid.ToString("D"),
        Enum @enum => Convert.ToInt64(@enum, CultureInfo.InvariantCulture),
        bool flag => flag ? 1L : 0L,
        DateTime dateTime => dateTime.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture),
        DateTimeOffset dateTimeOffset => dateTimeOffset.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFFzzz", CultureInfo.InvariantCulture),
        char character => character.ToString(),
        _ => value
    };
}
