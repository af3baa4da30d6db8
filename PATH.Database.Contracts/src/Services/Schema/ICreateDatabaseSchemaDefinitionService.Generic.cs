using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using PATH.Database.Contracts.Model.Schema.Column;

namespace PATH.Database.Contracts.Services.Schema;

/// <summary>
/// A service that will create a definition for a relational database
/// table based on an entity class definition.
/// </summary>
/// <typeparam name="T">The entity class type to create a table configuration for.</typeparam>
public interface ICreateDatabaseSchemaDefinitionService<T> where T : class
{
    /// <summary>
    /// Gets a newly created database table instance that represents a table
    /// configuration.
    /// </summary>
    /// <returns>A new <see cref="IDatabaseTable"/> instance.</returns>
    IDatabaseTable Get();

    /// <summary>
    /// Creates a new <see cref="IDatabaseTable"/> based on the provided entity
    /// type definition, and using the entity class property names for
    /// the columns.
    /// </summary>
    /// <param name="tableName">The name of the new database table.</param>
    /// <returns>An <see cref="IDatabaseTable"/> instance.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="tableName"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// <paramref name="tableName"/> is <see cref="string.Empty"/>.
    /// </exception>
    /// <remarks>
    /// <para>
    /// A <see cref="IDatabaseTable"/> instance is created based on the
    /// definition of the <typeparamref name="T"/> entity class. Properties of
    /// the entity class type become either columns in the database table instance,
    /// or are used to configure the database table <see cref="IDatabasePrimaryKey"/>,
    /// <see cref="IDatabaseForeignKeyList"/>, or <see cref="IDatabaseIndexList"/>.
    /// </para>
    /// <para>
    /// Column names are defined to be the same as the entity property name,
    /// so if your database table requires different names, you will need
    /// to create a map that defines the database column names using
    /// <see cref="MapColumnName"/>.
    /// </para>
    /// </remarks>
    ICreateDatabaseSchemaDefinitionService<T> CreateTableUsingPropertyNames(
        [DisallowNull]string tableName);

    /// <summary>
    /// Marks the specified <typeparamref name="T"/> entity class property as being excluded
    /// in the creation of a database table column.
    /// </summary>
    /// <param name="columnExpression">The <typeparamref name="T"/> entity class property to ignore.</param>
    /// <returns>The service instance for fluent method chaining.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="columnExpression"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// Cannot resolve expression as a property name type.
    /// </exception>
    ICreateDatabaseSchemaDefinitionService<T> Ignore(
        [DisallowNull]Expression<Func<T, object?>> columnExpression);

    /// <summary>
    /// Marks the specified <typeparamref name="T"/> entity class property collection
    /// as being excluded in the creation of a database table column.
    /// </summary>
    /// <param name="columnExpressions">The <typeparamref name="T"/> entity class property collection to ignore.</param>
    /// <returns>The service instance for fluent method chaining.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="columnExpressions"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// Cannot resolve expression as a property name type.
    /// </exception>
    ICreateDatabaseSchemaDefinitionService<T> Ignore(
        [DisallowNull]IEnumerable<Expression<Func<T, object?>>> columnExpressions);

    /// <summary>
    /// Maps a <typeparamref name="T"/> entity class property to
    /// a new, and arbitrary, database table column name.
    /// </summary>
    /// <param name="columnExpression">The <typeparamref name="T"/> entity class property to map.</param>
    /// <param name="newColumnName">The name of the database table column to map to the entity class property.</param>
    /// <returns>The service instance for fluent method chaining.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="columnExpression"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// Cannot resolve expression as a property name type.
    /// </exception>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="newColumnName"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// <paramref name="newColumnName"/> is <see cref="string.Empty"/>.
    /// </exception>
    ICreateDatabaseSchemaDefinitionService<T> MapColumnName(
        [DisallowNull]Expression<Func<T, object?>> columnExpression,
        [Localizable(false), DisallowNull]string newColumnName);

    /// <summary>
    /// Maps the data length of a <typeparamref name="T"/> entity class property.
    /// </summary>
    /// <param name="columnExpression">The <typeparamref name="T"/> entity class property to define a data length.</param>
    /// <param name="length">The data length integer value.</param>
    /// <returns>The service instance for fluent method chaining.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="columnExpression"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// Cannot resolve expression as a property name type.
    /// </exception>
    ICreateDatabaseSchemaDefinitionService<T> MapColumnDataLength(
        [DisallowNull]Expression<Func<T, object?>> columnExpression,
        int length);

    /// <summary>
    /// Maps whether a <typeparamref name="T"/> entity class property requires a
    /// value or can be null.
    /// </summary>
    /// <param name="columnExpression">The <typeparamref name="T"/> entity class property that requires the value.</param>
    /// <param name="isRequired">
    /// If <value>true</value> indicates that the database table column is required (HAS NOT NULL constraint).
    /// </param>
    /// <returns>The service instance for fluent method chaining.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="columnExpression"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// Cannot resolve expression as a property name type.
    /// </exception>
    ICreateDatabaseSchemaDefinitionService<T> MapColumnIsRequired(
        [DisallowNull]Expression<Func<T, object?>> columnExpression,
        bool isRequired);

    /// <summary>
    /// Maps a database table column type to a <typeparamref name="T"/> entity class property.
    /// </summary>
    /// <returns>The service instance for fluent method chaining.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="columnExpression"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// Cannot resolve expression as a property name type.
    /// </exception>
    ICreateDatabaseSchemaDefinitionService<T> MapColumnDataType(
        [DisallowNull]Expression<Func<T, object?>> columnExpression,
        DatabaseColumnType columnType);

    /// <summary>
    /// Sets a primary key constraint on the database table, using the specified
    /// <typeparamref name="T"/> entity class property.
    /// </summary>
    /// <param name="primaryKeyName">The name of the primary key constraint for the database table.</param>
    /// <param name="primaryKeyExpression">
    /// The <typeparamref name="T"/> entity class property to use as the primary key of the database table.
    /// </param>
    /// <returns>The service instance for fluent method chaining.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="primaryKeyName"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// <paramref name="primaryKeyName"/> is <see cref="string.Empty"/>.
    /// </exception>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="primaryKeyExpression"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// Cannot resolve expression as a property name type for <typeparamref name="T"/>.
    /// </exception>
    ICreateDatabaseSchemaDefinitionService<T> SetPrimaryKey(
    [DisallowNull]string primaryKeyName,
    [DisallowNull]Expression<Func<T, object?>> primaryKeyExpression);

    /// <summary>
    /// Sets a primary key constraint on the database table, using the specified
    /// <typeparamref name="T"/> entity class property that is an Identity Column.
    /// </summary>
    /// <param name="primaryKeyName">The name of the primary key constraint for the database table.</param>
    /// <param name="primaryKeyExpression">
    /// The <typeparamref name="T"/> entity class property to use as the primary key of the database table.
    /// </param>
    /// <param name="identityColumnStartValue">Identity Column start value</param>
    /// <param name="identityColumnIncrementValue">Identity Column increment value</param>
    /// <returns>The service instance for fluent method chaining.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="primaryKeyName"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// <paramref name="primaryKeyName"/> is <see cref="string.Empty"/>.
    /// </exception>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="primaryKeyExpression"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// Cannot resolve expression as a property name type for <typeparamref name="T"/>.
    /// </exception>
    ICreateDatabaseSchemaDefinitionService<T> SetPrimaryKey(
        [DisallowNull]string primaryKeyName,
        [DisallowNull]Expression<Func<T, object?>> primaryKeyExpression,
        int identityColumnStartValue, int identityColumnIncrementValue);

    /// <summary>
    /// Sets a primary key constraint on the database table, using multiple
    /// <typeparamref name="T"/> entity class properties.
    /// </summary>
    /// <param name="primaryKeyName">The name of the primary key constraint for the database table.</param>
    /// <param name="primaryKeyExpressions">
    /// The <typeparamref name="T"/> entity class properties to use as the primary key of the database table.
    /// </param>
    /// <returns>The service instance for fluent method chaining.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="primaryKeyName"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// <paramref name="primaryKeyName"/> is <see cref="string.Empty"/>.
    /// </exception>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="primaryKeyExpressions"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// Cannot resolve an expression as a property name type for <typeparamref name="T"/>.
    /// </exception>
    ICreateDatabaseSchemaDefinitionService<T> SetCombinedPrimaryKey(
        [DisallowNull]string primaryKeyName,
        [DisallowNull]IEnumerable<Expression<Func<T, object?>>> primaryKeyExpressions);

    /// <summary>
    /// Sets a check constraint on a concurrency related database table column.
    /// </summary>
    /// <param name="concurrencyCheckColumnExpression">The <typeparamref name="T"/> entity class property to use as the database column concurrency check.</param>
    /// <returns>The service instance for fluent method chaining.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="concurrencyCheckColumnExpression"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// Cannot resolve expression as a property name type for <typeparamref name="T"/>.
    /// </exception>
    ICreateDatabaseSchemaDefinitionService<T> SetConcurrencyCheckColumn(
        [DisallowNull]Expression<Func<T, object?>> concurrencyCheckColumnExpression);

    /// <summary>
    /// Add a foreign key constraint to the database table.
    /// </summary>
    /// <typeparam name="TFk">Foreign entity class type.</typeparam>
    /// <param name="foreignKeyName">The name of the foreign key constraint.</param>
    /// <param name="keyExpression">The <typeparamref name="T"/> entity class property.</param>
    /// <param name="foreignTable">The foreign database table reference.</param>
    /// <param name="foreignTableKey">The <typeparamref name="TFk"/> foreign entity class property.</param>
    /// <returns>The service instance for fluent method chaining.</returns>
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
    ICreateDatabaseSchemaDefinitionService<T> AddForeignKey<TFk>(
        [DisallowNull]string foreignKeyName,
        [DisallowNull]Expression<Func<T, object?>> keyExpression,
        [DisallowNull]IDatabaseTable foreignTable,
        [DisallowNull]Expression<Func<TFk, object?>> foreignTableKey)
        where TFk : class;

    /// <summary>
    /// Add an index to the database table.
    /// </summary>
    /// <param name="indexName">The name of the index constraint.</param>
    /// <param name="indexPropertyExpressions">The <typeparamref name="T"/> entity class property to use in the index affected column.</param>
    /// <param name="isUnique">If <value>true</value> indicates a unique constraint.</param>
    /// <returns>The service instance for fluent method chaining.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="indexName"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// <paramref name="indexName"/> is <see cref="string.Empty"/>.
    /// </exception>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="indexPropertyExpressions"/> is null.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// Cannot resolve expression as a property name type for <typeparamref name="T"/>.
    /// </exception>
    ICreateDatabaseSchemaDefinitionService<T> AddIndex(
        [DisallowNull]string indexName,
        [DisallowNull]Expression<Func<T, object?>> indexPropertyExpressions,
        bool isUnique = false);

    /// <summary>
    /// Builds one index over several properties; the column order follows the order of the
    /// expressions.
    /// </summary>
    ICreateDatabaseSchemaDefinitionService<T> AddCombinedIndex(
    [DisallowNull]string indexName,
    [DisallowNull]IEnumerable<Expression<Func<T, object?>>> indexPropertyExpressions,
    bool isUnique = false);

    /// <summary>
    /// Applies to an index that was already added under indexName; the order goes in
    /// IDatabaseIndexColumn.SortOrder.
    /// </summary>
    ICreateDatabaseSchemaDefinitionService<T> SetIndexColumnSortOrder(
        [DisallowNull]string indexName,
        [DisallowNull]Expression<Func<T, object?>> indexPropertyExpressions,
        DatabaseIndexReferenceSortOrder sortOrder);
}
