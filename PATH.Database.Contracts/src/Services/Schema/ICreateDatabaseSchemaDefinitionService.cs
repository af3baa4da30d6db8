using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using PATH.Database.Contracts.Model.Schema.Column;

namespace PATH.Database.Contracts.Services.Schema;

/// <summary>
/// A service that will create a definition for a relational database
/// table based on an entity class definition.
/// </summary>
public interface ICreateDatabaseSchemaDefinitionService
{
    /// <summary>
    /// Creates a new <see cref="IDatabaseTable"/> based on the provided entity
    /// type definition, and using the entity class property names for
    /// the columns.
    /// </summary>
    /// <typeparam name="T">Entity class type to use as the template for the database table.</typeparam>
    /// <param name="tableName">The name of the new database table.</param>
    /// <returns>An <see cref="IDatabaseTable"/> instance.</returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="tableName"/> is null.
    /// </exception>
    /// <exception cref="ArgumentException">
    /// <paramref name="tableName"/> is <see cref="string.Empty"/>.
    /// </exception>
    /// <remarks>
    /// <para>
    /// A <see cref="IDatabaseTable"/> instance is created based on the
    /// definition of the <typeparamref name="T"/> entity class.
    /// Properties of the entity class type become either columns in the
    /// database table instance, or are used to configure the database
    /// table <see cref="IDatabasePrimaryKey"/>, <see cref="IDatabaseForeignKeyList"/>,
    /// or <see cref="IDatabaseIndexList"/>.
    /// </para>
    /// <para>
    /// Column names are defined to be the same as the entity property name,
    /// so if your database table requires different names, you will need
    /// to create a map that defines the database column names using
    /// <see cref="MapColumnName{T}"/>.
    /// When using this method, any unmapped column, will be ignored for
    /// database managing functions.
    /// </para>
    /// </remarks>
    IDatabaseTable CreateTableUsingPropertyNames<T>(
        [DisallowNull]string tableName)
        where T : class;

    /// <summary>
    /// Marks a <typeparamref name="T"/> entity class property as being excluded
    /// in the creation of a database table column.
    /// </summary>
    /// <typeparam name="T">Entity class type.</typeparam>
    /// <param name="databaseTable">The database table to ignore the specified entity class property.</param>
    /// <param name="columnExpression">The <typeparamref name="T"/> entity class property to ignore.</param>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="columnExpression"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="databaseTable"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// Cannot resolve expression as a property name type for <typeparamref name="T"/>.
    /// </exception>
    void IgnoreColumn<T>(
        [DisallowNull]IDatabaseTable databaseTable,
        [DisallowNull]Expression<Func<T, object?>> columnExpression)
        where T : class;

    /// <summary>
    /// Maps a <typeparamref name="T"/> entity class property to a
    /// different, and arbitrary, database table column name.
    /// </summary>
    /// <typeparam name="T">Entity class type.</typeparam>
    /// <param name="databaseTable">The database table to map the specified entity class property with a different column name.</param>
    /// <param name="columnExpression">The <typeparamref name="T"/> entity class property to map.</param>
    /// <param name="newColumnName">The name of the database table column to map to the entity class property.</param>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="columnExpression"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="databaseTable"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// Cannot resolve expression as a property name type for <typeparamref name="T"/>.
    /// </exception>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="newColumnName"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// <paramref name="newColumnName"/> is <see cref="string.Empty"/>.
    /// </exception>
    void MapColumnName<T>(
        [DisallowNull]IDatabaseTable databaseTable,
        [DisallowNull]Expression<Func<T, object?>> columnExpression,
        [DisallowNull]string newColumnName)
        where T : class;

    /// <summary>
    /// Maps the data length of a <typeparamref name="T"/> entity class property.
    /// </summary>
    /// <typeparam name="T">Entity class type.</typeparam>
    /// <param name="databaseTable">The database table to map the data length of a specified entity class property.</param>
    /// <param name="columnExpression">The <typeparamref name="T"/> entity class property to define a data length for.</param>
    /// <param name="length">The integer value of the data length.</param>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="columnExpression"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="databaseTable"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// Cannot resolve expression as a property name type for <typeparamref name="T"/>.
    /// </exception>
    void MapColumnDataLength<T>(
        [DisallowNull]IDatabaseTable databaseTable,
        [DisallowNull]Expression<Func<T, object?>> columnExpression,
        int length)
        where T : class;

    /// <summary>
    /// Maps whether a <typeparamref name="T"/> entity class property requires a
    /// value or can be null.
    /// </summary>
    /// <typeparam name="T">Entity class type.</typeparam>
    /// <param name="databaseTable">The database table to map requirement of a value for the specified entity class property.</param>
    /// <param name="columnExpression">The <typeparamref name="T"/> entity class property that requires the value.</param>
    /// <param name="isRequired">
    /// If <value>true</value>, then the database table column is required (HAS NOT NULL constraint).
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="columnExpression"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="databaseTable"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// Cannot resolve expression as a property name type for <typeparamref name="T"/>.
    /// </exception>
    void MapColumnIsRequired<T>(
        [DisallowNull]IDatabaseTable databaseTable,
        [DisallowNull]Expression<Func<T, object?>> columnExpression,
        bool isRequired)
        where T : class;

    /// <summary>
    /// Maps a database table column type to a <typeparamref name="T"/> entity class property.
    /// </summary>
    /// <typeparam name="T">Entity class type.</typeparam>
    /// <param name="databaseTable">The database table to map the database column type to the specified entity class property.</param>
    /// <param name="columnExpression">The <typeparamref name="T"/> entity class property.</param>
    /// <param name="columnType">The database column type to map the entity class type property to.</param>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="columnExpression"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="databaseTable"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// Cannot resolve expression as a property name type for <typeparamref name="T"/>.
    /// </exception>
    void MapColumnDataType<T>(
        [DisallowNull]IDatabaseTable databaseTable,
        [DisallowNull]Expression<Func<T, object?>> columnExpression,
        DatabaseColumnType columnType)
        where T : class;

    /// <summary>
    /// Sets a primary key constraint on the specified database table, using the specified
    /// <typeparamref name="T"/> entity class properties.
    /// </summary>
    /// <typeparam name="T">Entity class type.</typeparam>
    /// <param name="primaryKeyName">The name of the primary key constraint for the database table.</param>
    /// <param name="databaseTable">The database table to set the primary key on.</param>
    /// <param name="keyExpression">The <typeparamref name="T"/> entity class property to use as the primary key of the database table.</param>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="primaryKeyName"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// <paramref name="primaryKeyName"/> is <see cref="string.Empty"/>.
    /// </exception>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="keyExpression"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="databaseTable"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// Cannot resolve expression as a property name type for <typeparamref name="T"/>.
    /// </exception>
    void SetPrimaryKey<T>(
        [DisallowNull]string primaryKeyName,
        [DisallowNull]IDatabaseTable databaseTable,
        [DisallowNull]Expression<Func<T, object?>> keyExpression)
        where T : class;

    /// <summary>
    /// Overload for an identity primary key. Example: start 100 with increment 10 gives 100, 110,
    /// 120.
    /// </summary>
    void SetPrimaryKey<T>(string primaryKeyName,
        [DisallowNull]IDatabaseTable databaseTable,
        [DisallowNull]Expression<Func<T, object?>> keyExpression,
        int identityColumnStartValue, int identityColumnIncrementValue)
        where T : class;

    /// <summary>
    /// Sets a primary key constraint on the specified database table, using the specified
    /// multiple <typeparamref name="T"/> entity class properties.
    /// </summary>
    /// <typeparam name="T">Entity class type.</typeparam>
    /// <param name="primaryKeyName">The name of the primary key constraint for the database table.</param>
    /// <param name="databaseTable">The database table to set the primary key on.</param>
    /// <param name="keyExpressions">The <typeparamref name="T"/> entity class properties to use as the primary key of the database table.</param>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="primaryKeyName"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// <paramref name="primaryKeyName"/> is <see cref="string.Empty"/>.
    /// </exception>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="keyExpressions"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="databaseTable"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// Cannot resolve an expression as a property name type for <typeparamref name="T"/>.
    /// </exception>
    void SetCombinedPrimaryKey<T>(
        [DisallowNull]string primaryKeyName,
        [DisallowNull]IDatabaseTable databaseTable,
        [DisallowNull]IEnumerable<Expression<Func<T, object?>>> keyExpressions)
        where T : class;

    /// <summary>
    /// Sets a check constraint on a concurrency related database table column.
    /// </summary>
    /// <typeparam name="T">Entity class type.</typeparam>
    /// <param name="databaseTable">The database table that will use the check constraint for concurrency checking.</param>
    /// <param name="concurrencyCheckColumnExpression">The <typeparamref name="T"/> entity class property.</param>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="concurrencyCheckColumnExpression"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="databaseTable"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// Cannot resolve expression as a property name type for <typeparamref name="T"/>.
    /// </exception>
    void SetConcurrencyCheckColumn<T>(
        [DisallowNull]IDatabaseTable databaseTable,
        [DisallowNull]Expression<Func<T, object?>> concurrencyCheckColumnExpression)
        where T : class;

    /// <summary>
    /// Add a foreign key constraint to the specified database table.
    /// </summary>
    /// <typeparam name="T">Entity class type.</typeparam>
    /// <typeparam name="TFk">Foreign entity class type.</typeparam>
    /// <param name="foreignKeyName">The name of the foreign key constraint.</param>
    /// <param name="databaseTable">The database table to apply the foreign key constraint on.</param>
    /// <param name="keyExpression">The <typeparamref name="T"/> entity class property.</param>
    /// <param name="foreignTable">The foreign database table reference.</param>
    /// <param name="foreignTableKey">The <typeparamref name="TFk"/> foreign entity class property.</param>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="foreignKeyName"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// <paramref name="foreignKeyName"/> is <see cref="string.Empty"/>.
    /// </exception>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="keyExpression"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// Cannot resolve expression as a property name type for <typeparamref name="T"/>.
    /// </exception>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="foreignTable"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="foreignTableKey"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// Cannot resolve expression as a property name type for <typeparamref name="TFk"/>.
    /// </exception>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="databaseTable"/> is null.
    /// </exception>
    void AddForeignKey<T, TFk>(
        [DisallowNull]string foreignKeyName,
        [DisallowNull]IDatabaseTable databaseTable,
        [DisallowNull]Expression<Func<T, object?>> keyExpression,
        [DisallowNull]IDatabaseTable foreignTable,
        [DisallowNull]Expression<Func<TFk, object?>> foreignTableKey)
        where T : class where TFk : class;

    /// <summary>
    /// Add an index to the specified database table.
    /// </summary>
    /// <typeparam name="T">Entity class type.</typeparam>
    /// <param name="databaseTable">The database table to apply the index to.</param>
    /// <param name="indexName">The name of the index constraint.</param>
    /// <param name="indexPropertyExpressions">The <typeparamref name="T"/> entity class property to use in the index affected column.</param>
    /// <param name="isUnique">If <value>true</value> indicates a unique constraint.</param>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="indexName"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// <paramref name="indexName"/> is <see cref="string.Empty"/>.
    /// </exception>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="indexPropertyExpressions"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="databaseTable"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// Cannot resolve expression as a property name type for <typeparamref name="T"/>.
    /// </exception>
    void AddIndex<T>(
        [DisallowNull]IDatabaseTable databaseTable,
        [DisallowNull]string indexName,
        [DisallowNull] Expression<Func<T, object?>> indexPropertyExpressions,
        bool isUnique = false)
            where T : class;

    /// <summary>
    /// Builds one index over several properties; the column order follows the order of the
    /// expressions.
    /// </summary>
    void AddCombinedIndex<T>(
    [DisallowNull]IDatabaseTable databaseTable,
    [DisallowNull]string indexName,
    [DisallowNull] IEnumerable<Expression<Func<T, object?>>> indexPropertyExpressions,
    bool isUnique = false)
        where T : class;

    /// <summary>
    /// The index named by indexName must already exist, since this changes one of its columns.
    /// </summary>
    void SetIndexColumnSortOrder<T>(
        [DisallowNull]IDatabaseTable databaseTable,
        [DisallowNull]string indexName,
        [DisallowNull] Expression<Func<T, object?>> indexPropertyExpressions,
        DatabaseIndexReferenceSortOrder sortOrder)
            where T : class;
}
