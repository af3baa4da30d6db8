namespace PATH.Database.Contracts.Model.Schema.Column;

/// <summary>
/// Data Type of a Database Table Column
/// </summary>
public enum DatabaseColumnType
{
    /// <summary>
    /// The members follow the order of the framework's System.Data.DbType, so the implicit values
    /// line up with it.
    /// </summary>
    AnsiString,
    Binary,
    Byte,
    Boolean,
    Currency,
    Date,
    DateTime,
    Decimal,
    Double,
    Guid,
    Int16,
    Int32,
    Int64,
    Object,
    SByte,
    Single,
    String,
    Time,
    UInt16,
    UInt32,
    UInt64,
    VarNumeric,
    AnsiStringFixedLength,
    StringFixedLength,
    /// <summary>
    /// Set explicitly because the two values before it are skipped, which keeps the members after
    /// it at the same numbers as DbType.
    /// </summary>
    Xml = 25,
    DateTime2,
    DateTimeOffset
}
