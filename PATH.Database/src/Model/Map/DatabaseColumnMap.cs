/*
 * Keeps a two-way mapping between entity property names and database column names, plus each
 * property's PropertyInfo. Add records a property under a column name in all three dictionaries.
 * AddAnomaly later renames the column of a property already added. Lookups then work either way:
 * from column to property, from property to column, or from column to PropertyInfo.
 */
using System.Collections.Generic;
using System.Reflection;

using PATH.Database.Contracts.Model.Map;

namespace PATH.Database.Model.Map;

internal class DatabaseColumnMap : IDatabaseColumnMap
{
    #region Internal Member Variables
    private readonly Dictionary<string, string> _propertyToColumnNameDictionary;
    private readonly Dictionary<string, string> _columnNamePropertyNameDictionary;
    private readonly Dictionary<string, PropertyInfo> _propertyInfos;
    #endregion

    #region Constructors
    public DatabaseColumnMap()
    {
        _propertyToColumnNameDictionary = new Dictionary<string, string>();
        _columnNamePropertyNameDictionary = new Dictionary<string, string>();
        _propertyInfos = new Dictionary<string, PropertyInfo>();
    }
    #endregion

    #region Internal Methods

    /// <summary>
    /// The indexer throws KeyNotFoundException for a property that was never added.
    /// </summary>
    public string GetColumn(string propertyName) => _propertyToColumnNameDictionary[propertyName];
    public IEnumerable<string> GetColumns()
    {
        foreach (string item in _columnNamePropertyNameDictionary.Keys)
        {
            // Empty column names are skipped here but are still reachable through GetPropertyName.
            if (!string.IsNullOrEmpty(item))
                yield return item;
        }
    }
    public string GetPropertyName(string columnName) => _columnNamePropertyNameDictionary[columnName];
    public IEnumerable<string> GetPropertyNames() => _propertyToColumnNameDictionary.Keys;
    public PropertyInfo GetPropertyInfo(string columnName)
    {
        // An unknown column name throws KeyNotFoundException here, before the null check.
        string key = _columnNamePropertyNameDictionary[columnName];
        return key == null ? null : _propertyInfos[key];
    }
    public void Add(string columnName, PropertyInfo propertyInfo)
    {
        string propertyName = propertyInfo.Name;
        _propertyToColumnNameDictionary[propertyName] = columnName;
        _columnNamePropertyNameDictionary[columnName] = propertyName;
        _propertyInfos[propertyName] = propertyInfo;
    }
    public void AddAnomaly(string oldColumnName, string newColumnName)
    {
        // The old column must already be mapped, or this throws. For example, with Id mapped to
        // ID, AddAnomaly("ID", "ProductId") makes GetColumn("Id") return ProductId.
        string propertyName = _columnNamePropertyNameDictionary[oldColumnName];
        if (!string.IsNullOrEmpty(propertyName))
        {
            _columnNamePropertyNameDictionary.Remove(oldColumnName);
            // Add throws ArgumentException if newColumnName is already mapped. _propertyInfos is
            // keyed by property name, so it needs no change.
            _columnNamePropertyNameDictionary.Add(newColumnName, propertyName);

            _propertyToColumnNameDictionary.Remove(propertyName);
            _propertyToColumnNameDictionary.Add(propertyName, newColumnName);
        }
    }
    #endregion Internal Methods
}
