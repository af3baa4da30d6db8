/*
 * Contract for turning a table definition and column-keyed parameters into the text of one DML
 * statement. The statement names each parameter only by its ParameterName, so the same parameter
 * objects must be attached to the command that runs the text.
 */
using System.Data;
using PATH.Database.Contracts.Model.Schema.Column;

namespace QuareVel.AdoNetCore.Contracts.Services.Templates;

/// <summary>
/// Builds DML statements in the provider's dialect; the dictionaries are keyed by column name.
/// </summary>
public interface IProvideSqlStatementTemplateService
{
    string GetSelectStatement(IDatabaseTable databaseTable, IEnumerable<string> columnNames,
        Dictionary<string, IDbDataParameter> whereColumnParameters);

    string GetInsertStatement(IDatabaseTable databaseTable, Dictionary<string, IDbDataParameter> columnParameters);

    string GetUpdateStatement(IDatabaseTable databaseTable, Dictionary<string, IDbDataParameter> columnValueParameters,
        Dictionary<string, IDbDataParameter> whereColumnParameters);

    string GetDeleteStatement(IDatabaseTable databaseTable, Dictionary<string, IDbDataParameter> whereColumnParameters);
}
