// Stand-in for VistaDB, handing the work on to SQLite: runs the program's T-SQL batches on SQLite.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace VistaDB.Provider;

/// <summary>
/// A T-SQL command on a <see cref="VistaDBConnection"/>. The batch is split into statements and
/// IF blocks (<see cref="TsqlScript"/>), each statement translated (<see cref="TsqlTranslator"/>)
/// and run by SQLite in the connection's transaction.
/// </summary>
public class VistaDBCommand : DbCommand
{
    private readonly VistaDBParameterCollection _parameters = new();
    private VistaDBConnection? _connection;
    private string _commandText = string.Empty;

    public override string CommandText
    {
        get => _commandText;
        set => _commandText = value ?? string.Empty;
    }

    public override int CommandTimeout { get; set; } = 30;

    public override CommandType CommandType { get; set; } = CommandType.Text;

    public override bool DesignTimeVisible { get; set; }

    public override UpdateRowSource UpdatedRowSource { get; set; }

    protected override DbConnection? DbConnection
    {
        get => _connection;
        set => _connection = (VistaDBConnection?)value;
    }

    protected override DbParameterCollection DbParameterCollection => _parameters;

    protected override DbTransaction? DbTransaction { get; set; }

    /// <summary>
    /// Statements run to their end once started; there is nothing to cancel.
    /// </summary>
    public override void Cancel()
    {
    }

    /// <summary>
    /// Each statement is prepared when it runs.
    /// </summary>
    public override void Prepare()
    {
    }

    public override int ExecuteNonQuery() => VistaDBConnection.Run(() =>
    {
        var affected = RunSteps(Parse());
        return affected ?? -1;
    }, "ExecuteNonQuery");

    public override object? ExecuteScalar()
    {
        using var reader = ExecuteDbDataReader(CommandBehavior.Default);
        return reader.Read() ? reader.GetValue(0) : null;
    }

    protected override DbParameter CreateDbParameter() => new VistaDBParameter();

    /// <summary>
    /// A batch of plain statements goes to SQLite as one text, so its result sets follow each other;
    /// a batch with IF blocks or added foreign keys runs step by step up to its last statement, which gives the reader.
    /// </summary>
    protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => VistaDBConnection.Run(() =>
    {
        var steps = Parse();
        var translations = steps.OfType<TsqlStatement>().Select(s => TsqlTranslator.Translate(s.Tokens)).ToList();
        if (TsqlScript.IsFlat(steps) && translations.All(t => t.ForeignKeyTable == null))
        {
            var sql = string.Join(";\n", translations.Select(t => t.Sql));
            return new VistaDBDataReader(CreateInnerCommand(sql).ExecuteReader(behavior));
        }

        if (steps.Last() is not TsqlStatement last)
        {
            throw new NotSupportedException("A batch read as data must end with a statement.");
        }

        RunSteps(steps.Take(steps.Count - 1));
        return new VistaDBDataReader(CreateInnerCommand(TsqlTranslator.Translate(last.Tokens).Sql).ExecuteReader(behavior));
    }, "ExecuteReader");

    private List<TsqlStep> Parse()
    {
        if (CommandType != CommandType.Text)
        {
            throw new NotSupportedException($"Command type \"{CommandType}\" is not supported.");
        }

        if (_connection == null)
        {
            throw new InvalidOperationException("The command has no connection.");
        }

        return TsqlScript.Parse(CommandText);
    }

    /// <summary>
    /// Runs the steps one by one; returns the rows changed, or null when no statement changed rows.
    /// </summary>
    private int? RunSteps(IEnumerable<TsqlStep> steps)
    {
        int? affected = null;
        foreach (var step in steps)
        {
            int? changed;
            if (step is TsqlCondition condition)
            {
                using var test = CreateInnerCommand(TsqlTranslator.TranslateCondition(condition.Condition));
                changed = RunSteps(Convert.ToInt64(test.ExecuteScalar()) == 1 ? condition.Then : condition.Otherwise);
            }
            else
            {
                var translation = TsqlTranslator.Translate(((TsqlStatement)step).Tokens);
                if (translation.ForeignKeyTable != null)
                {
                    _connection!.AddForeignKey(translation.ForeignKeyTable, translation.ForeignKeyConstraint!);
                    continue;
                }

                using var command = CreateInnerCommand(translation.Sql);
                var rows = command.ExecuteNonQuery();

                // Only INSERT, UPDATE and DELETE count rows, as in T-SQL.
                var first = ((TsqlStatement)step).Tokens.FirstOrDefault(token => !token.IsBlank);
                changed = first != null && (first.Is("INSERT") || first.Is("UPDATE") || first.Is("DELETE")) ? rows : null;
            }

            if (changed != null)
            {
                affected = (affected ?? 0) + changed;
            }
        }

        return affected;
    }

    private SqliteCommand CreateInnerCommand(string sql)
    {
        if (sql.IndexOf("sys_objects", StringComparison.OrdinalIgnoreCase) >= 0)
        {
            _connection!.RefreshObjectCatalog();
        }

        var command = _connection!.CreateInnerCommand(sql);
        command.CommandTimeout = CommandTimeout;
        foreach (var parameter in _parameters.Items)
        {
            command.Parameters.Add(parameter.ToSqlite());
        }

        return command;
    }
}
