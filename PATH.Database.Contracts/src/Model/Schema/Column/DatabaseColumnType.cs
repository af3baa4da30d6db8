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
    DateTimeOffset,

    /// <summary>
    /// Not a DbType member: kept apart from Byte, since the SQL Server type map lists both.
    /// </summary>
    UnsignedByte,

    // Names the callers use for the members above; each one has the value of its DbType member.
    Bit = Boolean,
    Bool = Boolean,
    Int8 = SByte,
    UInt8 = Byte,
    UnsignedInt16 = UInt16,
    UnsignedInt32 = UInt32,
    UnsignedInt64 = UInt64,
    SmallInt = Int16,
    Int = Int32,
    INT = Int32,
    Integer = Int32,
    Real = Double,
    Blob = Binary,
    Datetime = DateTime,
    UniqueIdentifier = Guid,
    Uniqueidentifier = Guid,
    TSqlUniqueIdentifier = Guid,
    Uuid = Guid,
    NVarChar = String,
    StringUnicode = String,
    VARCHAR = AnsiString,
    Varchar = AnsiString,
    Text = AnsiString,
    Binary16 = Guid,
    Binary2 = Int16,
    Enum = Int16
}
