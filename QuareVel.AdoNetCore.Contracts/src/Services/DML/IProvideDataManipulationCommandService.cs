using System.Data;
using System.Linq.Expressions;
using PATH.Database.Contracts.Model.Schema.Column;
using QuareVel.DataStore.Contracts.Services;

namespace QuareVel.AdoNetCore.Contracts.Services.DML;

/// <summary>
/// Builds SELECT, INSERT, UPDATE and DELETE commands for entity type T from the table definition
/// the data store's schema holds for T. The chosen columns and where values are kept between calls
/// until Reset.
/// </summary>
public interface IProvideDataManipulationCommandService<T>
{
    IDatabaseTable GetSchema();

    IProvideDataManipulationCommandService<T> UseAllColumns();

    IProvideDataManipulationCommandService<T> UseColumn(Expression<Func<T, object>> propertyExpression);

    IProvideDataManipulationCommandService<T> IgnoreColumn(Expression<Func<T, object>> propertyExpression);

    /// <summary>
    /// The chosen columns, comma separated, each prefixed with "prefix." when a prefix is given.
    /// </summary>
    string GetColumnNames(string columnNamePrefix);

    /// <summary>
    /// For x => new { x.A, x.B } the value is an object whose properties A and B hold the values.
    /// </summary>
    IProvideDataManipulationCommandService<T> WhereColumnValue(Expression<Func<T, object>> propertyExpression, object value);

    /// <summary>
    /// Drops the chosen columns and where values.
    /// </summary>
    IProvideDataManipulationCommandService<T> Reset();

    IDbCommand GetSelectCommand(IProvideDataStoreService dataStoreService);

    IDbCommand GetInsertCommand(IProvideDataStoreService dataStoreService, T entity);

    IDbCommand GetUpdateCommand(IProvideDataStoreService dataStoreService, T entity);

    /// <summary>
    /// Replaces the command's parameters with the entity's values, to run an update again.
    /// </summary>
    void RefreshUpdateCommand(IProvideDataStoreService dataStoreService, IDbCommand dbCommand, T entity);

    IDbCommand GetDeleteCommand(IProvideDataStoreService dataStoreService);
}
