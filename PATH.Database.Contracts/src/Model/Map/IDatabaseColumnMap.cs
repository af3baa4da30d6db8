using System.Collections.Generic;
using System.Reflection;

namespace PATH.Database.Contracts.Model.Map
{
    /// <summary>
    /// A utility class that stores the mapping between database table column names and entity properties.
    /// </summary>
    public interface IDatabaseColumnMap
    {
        /// <summary>
        /// Gets the name of the database column that relates to the specified entity property.
        /// </summary>
        /// <param name="propertyName">The name of the entity property.</param>
        /// <returns>The name of the database table column related to the entity property.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="propertyName"/> is null.</exception>
        /// <exception cref="System.ArgumentException"><paramref name="propertyName"/> is <see cref="string.Empty"/>.</exception>
        /// <exception cref="System.ArgumentException">An entity property cannot be found with the specified propertyName</exception>
        string GetColumn(string propertyName);

        /// <summary>
        /// Gets all database table columns that are mapped to entity properties.
        /// </summary>
        IEnumerable<string> GetColumns();

        /// <summary>
        /// Gets the name of the entity property related to the specified database table column.
        /// </summary>
        /// <param name="columnName">The name of the database table column.</param>
        /// <returns>The entity property name related to the specified database table column.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="columnName"/> is null.</exception>
        /// <exception cref="System.ArgumentException"><paramref name="columnName"/> is <see cref="string.Empty"/>.</exception>
        /// <exception cref="System.ArgumentException">A database table column cannot be found with the specified columnName.</exception>
        string GetPropertyName(string columnName);

        /// <summary>
        /// Gets all entity properties that are mapped to database table columns.
        /// </summary>
        IEnumerable<string> GetPropertyNames();

        /// <summary>
        /// Gets the <see cref="System.Reflection.PropertyInfo"/> for the entity property related to the specified database table column.
        /// </summary>
        /// <param name="columnName">The name of the database table column.</param>
        /// <returns>The <see cref="System.Reflection.PropertyInfo"/> for the related entity property.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="columnName"/> is null.</exception>
        /// <exception cref="System.ArgumentException"><paramref name="columnName"/> is <see cref="string.Empty"/>.</exception>
        /// <exception cref="System.ArgumentException">A database table column cannot be found with the specified columnName.</exception>
        PropertyInfo GetPropertyInfo(string columnName);

        /// <summary>
        /// Add a new mapping between a database table column name and an entity property.
        /// </summary>
        /// <param name="columnName">The database table column name.</param>
        /// <param name="propertyInfo">A <see cref="PropertyInfo"/> of the entity property that will be mapped to the <paramref name="columnName"/>.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="columnName"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="propertyInfo"/> is null.</exception>
        /// <exception cref="System.ArgumentException"><paramref name="columnName"/> is <see cref="string.Empty"/>.</exception>
        /// <exception cref="System.ArgumentException">A unique database column name is required for mapping.</exception>
        /// <exception cref="System.ArgumentException">A unique entity property name is required for mapping.</exception>
        void Add(string columnName, PropertyInfo propertyInfo);

        /// <summary>
        /// Replaces an existing column name with a new one, for a column whose database name
        /// differs from the default mapping.
        /// </summary>
        void AddAnomaly(string oldColumnName, string newColumnName);
    }
}
