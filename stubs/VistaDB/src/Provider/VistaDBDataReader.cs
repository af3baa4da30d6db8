// Stand-in for VistaDB, handing the work on to SQLite: reads SQLite rows back as the T-SQL column types.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace VistaDB.Provider;

/// <summary>
/// Reads the rows of a SQLite result and gives each value the .NET type of its declared T-SQL
/// column type: UNIQUEIDENTIFIER as Guid, DATETIME as DateTime, BIT as bool, INT as int and so on.
/// A computed column has no declared type; its integer is an int when it fits (as COUNT(*) is in
/// T-SQL), and its text a Guid or DateTime when it has exactly that form.
/// </summary>
public class VistaDBDataReader : DbDataReader
{
    private static readonly Regex DateTimeText = new(@"^\d{4}-\d{2}-\d{2}( \d{2}:\d{2}(:\d{2}(\.\d+)?)?)?$");

    private readonly SqliteDataReader _inner;

    internal VistaDBDataReader(SqliteDataReader inner)
    {
        _inner = inner;
    }

    public override int Depth => _inner.Depth;

    public override int FieldCount => _inner.FieldCount;

    public override bool HasRows => _inner.HasRows;

    public override bool IsClosed => _inner.IsClosed;

    public override int RecordsAffected => _inner.RecordsAffected;

    public override object this[int ordinal] => GetValue(ordinal);

    public override object this[string name] => GetValue(GetOrdinal(name));

    public override bool Read() => VistaDBConnection.Run(() => _inner.Read(), "Read");

    public override bool NextResult() => VistaDBConnection.Run(() => _inner.NextResult(), "NextResult");

    public override void Close() => _inner.Close();

    public override string GetName(int ordinal) => _inner.GetName(ordinal);

    public override int GetOrdinal(string name) => _inner.GetOrdinal(name);

    public override string GetDataTypeName(int ordinal) => _inner.GetDataTypeName(ordinal);

    public override DataTable? GetSchemaTable() => _inner.GetSchemaTable();

    public override IEnumerator GetEnumerator() => new DbEnumerator(this);

    public override bool IsDBNull(int ordinal) => _inner.IsDBNull(ordinal);

    public override Type GetFieldType(int ordinal) => DeclaredType(ordinal) switch
    {
        "UNIQUEIDENTIFIER" => typeof(Guid),
        "DATETIME" or "DATETIME2" or "SMALLDATETIME" or "DATE" => typeof(DateTime),
        "BIT" => typeof(bool),
        "TINYINT" => typeof(byte),
        "SMALLINT" => typeof(short),
        "INT" or "INTEGER" => typeof(int),
        "BIGINT" => typeof(long),
        "FLOAT" or "DOUBLE" or "REAL" => typeof(double),
        "DECIMAL" or "NUMERIC" or "MONEY" or "SMALLMONEY" => typeof(decimal),
        "NVARCHAR" or "VARCHAR" or "NCHAR" or "CHAR" or "NTEXT" or "TEXT" or "XML" => typeof(string),
        "VARBINARY" or "BINARY" or "IMAGE" or "BLOB" => typeof(byte[]),
        _ => _inner.GetFieldType(ordinal)
    };

    public override object GetValue(int ordinal)
    {
        if (_inner.IsDBNull(ordinal))
        {
            return DBNull.Value;
        }

        switch (DeclaredType(ordinal))
        {
            case "UNIQUEIDENTIFIER":
                return GetGuid(ordinal);
            case "DATETIME":
            case "DATETIME2":
            case "SMALLDATETIME":
            case "DATE":
                return _inner.GetDateTime(ordinal);
            case "BIT":
                return ToBoolean(_inner.GetValue(ordinal));
            case "TINYINT":
                return _inner.GetByte(ordinal);
            case "SMALLINT":
                return _inner.GetInt16(ordinal);
            case "INT":
                return _inner.GetInt32(ordinal);
            case "INTEGER":
                var number = _inner.GetInt64(ordinal);
                return number is >= int.MinValue and <= int.MaxValue ? (object)(int)number : number;
            case "BIGINT":
                return _inner.GetInt64(ordinal);
            case "FLOAT":
            case "DOUBLE":
            case "REAL":
                return _inner.GetDouble(ordinal);
            case "DECIMAL":
            case "NUMERIC":
            case "MONEY":
            case "SMALLMONEY":
                return _inner.GetDecimal(ordinal);
            case "TEXT":
                return FromText(_inner.GetString(ordinal));
            default:
                return _inner.GetValue(ordinal);
        }
    }

    public override int GetValues(object[] values)
    {
        var count = Math.Min(values.Length, FieldCount);
        for (var i = 0; i < count; i++)
        {
            values[i] = GetValue(i);
        }

        return count;
    }

    public override Guid GetGuid(int ordinal) => _inner.GetValue(ordinal) switch
    {
        byte[] bytes when bytes.Length == 16 => new Guid(bytes),
        var value => Guid.Parse(Convert.ToString(value, CultureInfo.InvariantCulture)!)
    };

    public override DateTime GetDateTime(int ordinal) => GetValue(ordinal) is DateTime value ? value : _inner.GetDateTime(ordinal);

    public override bool GetBoolean(int ordinal) => ToBoolean(GetValue(ordinal));

    public override byte GetByte(int ordinal) => Convert.ToByte(GetValue(ordinal), CultureInfo.InvariantCulture);

    public override short GetInt16(int ordinal) => Convert.ToInt16(GetValue(ordinal), CultureInfo.InvariantCulture);

    public override int GetInt32(int ordinal) => Convert.ToInt32(GetValue(ordinal), CultureInfo.InvariantCulture);

    public override long GetInt64(int ordinal) => Convert.ToInt64(GetValue(ordinal), CultureInfo.InvariantCulture);

    public override float GetFloat(int ordinal) => Convert.ToSingle(GetValue(ordinal), CultureInfo.InvariantCulture);

    public override double GetDouble(int ordinal) => Convert.ToDouble(GetValue(ordinal), CultureInfo.InvariantCulture);

    public override decimal GetDecimal(int ordinal) => Convert.ToDecimal(GetValue(ordinal), CultureInfo.InvariantCulture);

    public override string GetString(int ordinal) => Convert.ToString(GetValue(ordinal), CultureInfo.InvariantCulture)!;

    public override char GetChar(int ordinal) => GetString(ordinal)[0];

    public override long GetBytes(int ordinal, long dataOffset, byte[]? buffer, int bufferOffset, int length) =>
        _inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);

    public override long GetChars(int ordinal, long dataOffset, char[]? buffer, int bufferOffset, int length) =>
        _inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            _inner.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// The declared type without its length, in upper case; a computed column gives SQLite's storage class.
    /// </summary>
    private string DeclaredType(int ordinal) => _inner.GetDataTypeName(ordinal).ToUpperInvariant();

    private static object FromText(string text)
    {
        if (text.Length == 36 && Guid.TryParseExact(text, "D", out var guid))
        {
            return guid;
        }

        if (DateTimeText.IsMatch(text) && DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dateTime))
        {
            return dateTime;
        }

        return text;
    }

    private static bool ToBoolean(object value) => value switch
    {
        bool flag => flag,
        string text => text == "1" || bool.Parse(text),
        _ => Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0
    };
}
