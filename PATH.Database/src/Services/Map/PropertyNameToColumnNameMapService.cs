/*
 * Builds, once per instance, the map between properties of T and column names, then answers
 * lookups in both directions. Create reads T's properties through the reflection service, keeps
 * the writable ones whose type the column-type map supports, and records them in a
 * DatabaseColumnMap. AddAnomaly then gives a property a different column name. Lookups read the
 * same map, so calls made before Create see an empty map, and AddAnomaly throws for every
 * property.
 */
namespace PATH.Database.Services.Map
{
    using Database.Contracts.Model.Map;
    using Database.Contracts.Services.Map;
    using Database.Model.Map;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using QuareVel.Reflection.Contracts.Services;

    internal class PropertyNameToColumnNameMapService<T> : IProvideDatabaseColumnMapService<T> where T : class
    {
        private readonly IProvidePropertyNameReflectionService _propertyNameReflectionService;
        private readonly IProvideDatabaseColumnTypeMapService _databaseColumnTypeMappingService;
        private readonly IDatabaseColumnMap _databaseColumnMap;

        /// <summary>
        /// Set only inside the lock after the map is filled, and read outside the lock for the fast
        /// path.
        /// </summary>
        private bool _isInitialized = false;
        private readonly object _initializationLocker = new object();

        public PropertyNameToColumnNameMapService(
            IProvidePropertyNameReflectionService propertyNameReflectionService,
            IProvideDatabaseColumnTypeMapService databaseColumnTypeMappingService
        )
        {
            _propertyNameReflectionService = propertyNameReflectionService ?? throw new ArgumentNullException(nameof(propertyNameReflectionService));
            _databaseColumnTypeMappingService = databaseColumnTypeMappingService ?? throw new ArgumentNullException(nameof(databaseColumnTypeMappingService));
            _databaseColumnMap = new DatabaseColumnMap();
        }

        public IProvideDatabaseColumnMapService<T> Create()
        {
            // Double-checked: the unlocked check skips the lock after initialization, and the
            // second check inside stops a waiting thread from adding every property again.
            if (_isInitialized)
            { return this; }

            lock (_initializationLocker)
            {
                if (_isInitialized)
                { return this; }
                
                // Only properties with a set accessor qualify, so read-only properties get no
                // column.
                Dictionary<string, PropertyInfo> propertyNames = _propertyNameReflectionService.Get<T>().
                    Where(p => p.Value != null && p.Value.CanWrite && p.Value.SetMethod != null).
                    ToDictionary(x => x.Key, x => x.Value);

                foreach (KeyValuePair<string, PropertyInfo> propertyNameInfo in propertyNames)
                {
                    string propertyName = propertyNameInfo.Key;
                    PropertyInfo propertyInfo = propertyNameInfo.Value;

                    if (string.IsNullOrEmpty(propertyName) || propertyInfo == null) { continue; }
                    Type propertyType = propertyInfo.PropertyType;                    
                    // Properties of unsupported types, such as a nested class type, are skipped
                    // silently and never appear in the map.
                    if (_databaseColumnTypeMappingService.IsSupportedType(propertyType))
                    { _databaseColumnMap.Add(propertyName, propertyInfo); }
                }

                _isInitialized = true;
            }
        
            return this;
        }

        public IProvideDatabaseColumnMapService<T> AddAnomaly(string propertyName, string columnName)
        {
            if (string.IsNullOrWhiteSpace(propertyName)) { throw new ArgumentNullException(nameof(propertyName)); }
            if (string.IsNullOrWhiteSpace(columnName)) { throw new ArgumentNullException(nameof(columnName)); }

            // The current column is looked up first, so renaming a property that Create did not
            // keep throws InvalidOperationException. The map then receives the old and the new
            // column name.
            string oldColumnName = _databaseColumnMap.GetColumn(propertyName);
            if (string.IsNullOrEmpty(oldColumnName)) { throw new InvalidOperationException($"The property \"{propertyName}\" doesn't contain a column definition"); }

            _databaseColumnMap.AddAnomaly(oldColumnName, columnName);

            return this;
        }

        // Get the property name by passing the column name
        public bool TryGetPropertyName(string columnName, out string propertyName)
        {
            if (string.IsNullOrWhiteSpace(columnName)) { throw new ArgumentNullException(nameof(columnName)); }

            // Membership is checked before the lookup, so an unknown column gives false with a
            // null name instead of reaching GetPropertyName.
            propertyName = _databaseColumnMap.GetColumns().Contains(columnName) ? _databaseColumnMap.GetPropertyName(columnName) : null;

            return !string.IsNullOrWhiteSpace(propertyName);
        }

        // Get the column name by passing the associated property name
        public bool TryGetColumnName(string propertyName, out string columnName)
        {
            if (string.IsNullOrWhiteSpace(propertyName)) { throw new ArgumentNullException(nameof(propertyName)); }

            // The same pattern works keyed by property name, and an empty or whitespace column
            // name also counts as not found.
            columnName = _databaseColumnMap.GetPropertyNames().Contains(propertyName) ? _databaseColumnMap.GetColumn(propertyName) : null;

            return !string.IsNullOrWhiteSpace(columnName);
        }

        public IEnumerable<string> GetDatabaseColumnNames()
        {
            IEnumerable<string> columnNames = _databaseColumnMap.GetColumns();

            return columnNames;
        }

        public IEnumerable<string> GetPropertyNames()
        {
            return _databaseColumnMap.GetPropertyNames();
        }

        public PropertyInfo GetPropertyInfo(string columnName)
        {
            // Only the whitespace check is done here, and the column map handles unknown names.
            if (string.IsNullOrWhiteSpace(columnName)) { throw new ArgumentNullException(nameof(columnName)); }

            return _databaseColumnMap.GetPropertyInfo(columnName);
        }
    }
}
