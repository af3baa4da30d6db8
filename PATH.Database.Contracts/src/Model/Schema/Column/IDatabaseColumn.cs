using System.Reflection;

namespace PATH.Database.Contracts.Model.Schema.Column;

/// <summary>
/// Object that holds the details of a Database Table Column
/// </summary>
public interface IDatabaseColumn
{
    /// <summary>
    /// Read-only, so a column stays tied to the table that holds it.
    /// </summary>
    IDatabaseTable DatabaseTable { get; }

    /// <summary>
    /// Column Name in Database Table
    /// </summary>
    string Name { get; set; }

    /// <summary>
    /// Related Entity Property Info
    /// </summary>
    PropertyInfo PropertyInfo { get; set; }

    /// <summary>
    /// Database Table Column Type
    /// </summary>
    DatabaseColumnType DbType { get; set; }

    /// <summary>
    /// Is Database Table Column Required? (NOT NULL)
    /// </summary>
    bool IsRequired { get; set; }

    /// <summary>
    /// Database Table Column Data Length
    /// </summary>
    int? DataLength { get; set; }

    /// <summary>
    /// Determines the order in which a record field has in a Table, shown by some GUI Tools
    /// </summary>
    int? HasOrderNumber { get; set; }
}
