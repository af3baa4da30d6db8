/*
 * Two-way map between properties of entity type T and column names; Create and AddAnomaly return a
 * service so calls can be chained, and the Try lookups report success through their bool result.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace PATH.Database.Contracts.Services.Map;

public interface IProvideDatabaseColumnMapService<T> where T : class
{
    IProvideDatabaseColumnMapService<T> Create();

    /// <summary>
    /// The property name comes first here and the column name second.
    /// </summary>
    IProvideDatabaseColumnMapService<T> AddAnomaly(
        [DisallowNull]string property, [DisallowNull]string columnName);

    bool TryGetPropertyName([DisallowNull]string columnName,
            out string? propertyName);

    IEnumerable<string> GetPropertyNames();

    bool TryGetColumnName(
        [DisallowNull]string propertyName, out string? columnName);

    IEnumerable<string> GetDatabaseColumnNames();

    PropertyInfo GetPropertyInfo(
        [DisallowNull]string columnName);
}
