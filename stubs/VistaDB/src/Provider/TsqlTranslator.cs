// Stand-in for VistaDB, handing the work on to SQLite: turns the program's T-SQL statements into SQLite SQL.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace VistaDB.Provider;

/// <summary>
/// A translated statement: SQLite text, or a foreign key that SQLite can only add by rewriting the table definition.
/// </summary>
internal sealed class TsqlTranslation
{
    public string Sql { get; set; } = string.Empty;

    public string? ForeignKeyTable { get; set; }

    public string? ForeignKeyConstraint { get; set; }
}

/// <summary>
/// Translates T-SQL into SQLite: #temp tables, TOP n, CONVERT/CAST, GETDATE(), NEWID(), ISNULL, LEN,
/// '...' + concatenation, @@IDENTITY/SCOPE_IDENTITY(), [sys].[...] catalog views, the column types and
/// IDENTITY of CREATE TABLE, ALTER TABLE ADD column/PRIMARY KEY/FOREIGN KEY and UPDATE ... FROM ... JOIN.
/// Parameters keep their @name.
/// </summary>
internal static class TsqlTranslator
{
    private const string LocalNow = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";
    private const string UtcNow = "strftime('%Y-%m-%d %H:%M:%f','now')";

    // A random (version 4) Guid in the text form the provider stores Guids in.
    private const string NewGuid =
        "lower(hex(randomblob(4)) || '-' || hex(randomblob(2)) || '-4' || substr(hex(randomblob(2)),2) || '-' || " +
        "substr('89ab', 1 + (abs(random()) % 4), 1) || substr(hex(randomblob(2)),2) || '-' || hex(randomblob(6)))";

    private static readonly HashSet<string> JoinWords = new(StringComparer.OrdinalIgnoreCase)
    {
        "JOIN", "INNER", "LEFT", "RIGHT", "FULL", "CROSS", "OUTER", "ON", "WHERE"
    };

    /// <summary>
    /// The condition of an IF as a query that returns 1 or 0.
    /// </summary>
    public static string TranslateCondition(List<TsqlToken> condition) =>
        $"SELECT CASE WHEN {Emit(condition, 0, condition.Count)} THEN 1 ELSE 0 END";

    public static TsqlTranslation Translate(List<TsqlToken> statement)
    {
        var words = Significant(statement);
        var first = words.Count > 0 ? statement[words[0]] : null;
        var second = words.Count > 1 ? statement[words[1]] : null;
        if (first != null && first.Is("CREATE") && second != null && second.Is("TABLE"))
        {
            return new TsqlTranslation { Sql = TranslateCreateTable(statement, words) };
        }

        if (first != null && first.Is("ALTER") && words.Count > 3 && statement[words[3]].Is("ADD"))
        {
            return TranslateAlterTableAdd(statement, words);
        }

        if (first != null && first.Is("UPDATE"))
        {
            return new TsqlTranslation { Sql = TranslateUpdate(statement) };
        }

        return new TsqlTranslation { Sql = Emit(statement, 0, statement.Count) };
    }

    private static string TranslateCreateTable(List<TsqlToken> t, List<int> words)
    {
        var name = t[words[2]];
        var isTemporary = name.Text.StartsWith("#") || name.Text.StartsWith("[#");
        var open = Enumerable.Range(words[2] + 1, t.Count - words[2] - 1).First(i => t[i].IsSign("("));
        var close = MatchingParenthesis(t, open, t.Count);
        var definitions = SplitTopLevel(t, open + 1, close, ",").Select(range => TranslateColumnDefinition(t, range.Start, range.End, false));
        return $"CREATE {(isTemporary ? "TEMP " : "")}TABLE {Emit(t, words[2], open)}({string.Join(", ", definitions)}){Emit(t, close + 1, t.Count)}";
    }

    private static TsqlTranslation TranslateAlterTableAdd(List<TsqlToken> t, List<int> words)
    {
        var table = t[words[2]];
        var tableSql = Emit(t, words[2], words[2] + 1);
        var afterAdd = words[3] + 1;
        var next = words.Count > 4 ? t[words[4]] : null;
        if (next != null && next.Is("CONSTRAINT"))
        {
            var constraintName = Emit(t, words[5], words[5] + 1);
            var kind = t[words[6]];
            if (kind.Is("FOREIGN"))
            {
                return new TsqlTranslation
                {
                    ForeignKeyTable = table.Name.TrimStart('#'),
                    ForeignKeyConstraint = Emit(t, words[4], t.Count).Trim()
                };
            }

            // SQLite adds no key to an existing table; a unique index keeps the key's rule.
            var columnsOpen = Enumerable.Range(words[6], t.Count - words[6]).First(i => t[i].IsSign("("));
            // Unlike a T-SQL PRIMARY KEY, this index makes no column NOT NULL, and SQLite lets
            // several rows with NULL in the key columns pass it.
            var columnsClose = MatchingParenthesis(t, columnsOpen, t.Count);
            return new TsqlTranslation
            {
                Sql = $"CREATE UNIQUE INDEX {constraintName} ON {tableSql} {Emit(t, columnsOpen, columnsClose + 1)}"
            };
        }

        var columns = SplitTopLevel(t, afterAdd, t.Count, ",")
            .Select(range => $"ALTER TABLE {tableSql} ADD COLUMN {TranslateColumnDefinition(t, range.Start, range.End, true)}");
        return new TsqlTranslation { Sql = string.Join(";\n", columns) };
    }

    private static string TranslateColumnDefinition(List<TsqlToken> t, int start, int end, bool isAddedToExistingTable)
    {
        var words = Significant(t, start, end);
        var name = t[words[0]];
        if (name.Is("CONSTRAINT") || name.Is("PRIMARY") || name.Is("FOREIGN") || name.Is("UNIQUE") || name.Is("CHECK"))
        {
            return Emit(t, start, end).Trim();
        }

        var typeName = t[words[1]].Name.ToUpperInvariant();
        var rest = words[1] + 1;
        var typeArguments = string.Empty;
        var afterType = NextSignificant(t, rest, end);
        if (afterType < end && t[afterType].IsSign("("))
        {
            var close = MatchingParenthesis(t, afterType, end);
            typeArguments = TsqlToken.Join(t.Skip(afterType + 1).Take(close - afterType - 1)).Trim();
            rest = close + 1;
        }

        // The tokens after the type, without IDENTITY(seed, increment); a DEFAULT function gets the
        // parentheses that SQLite wants around an expression.
        var constraints = new List<TsqlToken>();
        var isIdentity = false;
        var hasDefault = false;
        var isNotNull = false;
        for (var i = rest; i < end; i++)
        {
            if (t[i].Is("IDENTITY"))
            {
                isIdentity = true;
                var open = NextSignificant(t, i + 1, end);
                if (open < end && t[open].IsSign("("))
                {
                    // The seed and increment are skipped here, so the column starts at 1 and steps
                    // by 1 under AUTOINCREMENT, where T-SQL IDENTITY(seed, increment) uses the
                    // numbers given.
                    i = MatchingParenthesis(t, open, end);
                }

                continue;
            }

            isNotNull |= t[i].Is("NOT");
            constraints.Add(t[i]);
            if (t[i].Is("DEFAULT"))
            {
                hasDefault = true;
                var value = NextSignificant(t, i + 1, end);
                var open = NextSignificant(t, value + 1, end);
                if (value < end && t[value].Kind == TsqlTokenKind.Word && open < end && t[open].IsSign("("))
                {
                    var close = MatchingParenthesis(t, open, end);
                    constraints.Add(new TsqlToken(TsqlTokenKind.Punctuation, " ("));
                    constraints.AddRange(t.Skip(value).Take(close - value + 1));
                    constraints.Add(new TsqlToken(TsqlTokenKind.Punctuation, ")"));
                    i = close;
                }
            }
        }

        // An IDENTITY column always becomes the table's INTEGER PRIMARY KEY here, whereas T-SQL
        // also allows an identity column that is not the key.
        var type = isIdentity ? "INTEGER PRIMARY KEY AUTOINCREMENT" : ColumnType(typeName, typeArguments);

        // SQLite adds a NOT NULL column to an existing table only with a default to fill the rows.
        var fill = isAddedToExistingTable && isNotNull && !hasDefault ? $" DEFAULT {ZeroValue(typeName)}" : string.Empty;
        return $"{Emit(t, words[0], words[0] + 1)} {type} {Emit(constraints, 0, constraints.Count).Trim()}{fill}".Trim();
    }

    /// <summary>
    /// The declared type kept as T-SQL names it, so that reading can give back the T-SQL value type.
    /// </summary>
    private static string ColumnType(string typeName, string typeArguments)
    {
        // SQLite keeps a length or precision only as part of the type name and enforces neither,
        // where T-SQL refuses or truncates values that overflow them; the NOCASE collation below
        // folds only ASCII letters, unlike T-SQL's case-insensitive collations.
        var type = typeArguments.Length == 0 || typeArguments.Equals("MAX", StringComparison.OrdinalIgnoreCase)
            ? typeName
            : $"{typeName}({typeArguments})";

        // Text and Guids compare without regard to case, as under T-SQL's default collation.
        return typeName is "UNIQUEIDENTIFIER" or "NVARCHAR" or "VARCHAR" or "NCHAR" or "CHAR" or "NTEXT" or "TEXT"
            ? type + " COLLATE NOCASE"
            : type;
    }

    /// <summary>
    /// Under T-SQL, adding a NOT NULL column without a default fails on a table that has rows; here
    /// the existing rows get these values instead.
    /// </summary>
    private static string ZeroValue(string typeName) => typeName switch
    {
        "UNIQUEIDENTIFIER" => "'00000000-0000-0000-0000-000000000000'",
        "DATETIME" or "DATETIME2" or "SMALLDATETIME" or "DATE" => "'0001-01-01 00:00:00'",
        "NVARCHAR" or "VARCHAR" or "NCHAR" or "CHAR" or "NTEXT" or "TEXT" or "XML" => "''",
        "VARBINARY" or "BINARY" or "IMAGE" => "X''",
        _ => "0"
    };

    /// <summary>
    /// "UPDATE a SET a.x = b.y FROM T AS a INNER JOIN U AS b ON c WHERE w" becomes
    /// "UPDATE T AS a SET x = b.y FROM U AS b WHERE (c) AND (w)": SQLite names the target table
    /// in UPDATE and takes no qualified column on the left of SET.
    /// </summary>
    private static string TranslateUpdate(List<TsqlToken> t)
    {
        var set = IndexAtTopLevel(t, "SET", 0);
        var from = IndexAtTopLevel(t, "FROM", set);
        var where = IndexAtTopLevel(t, "WHERE", from >= 0 ? from : set);
        var setEnd = from >= 0 ? from : where >= 0 ? where : t.Count;
        var targetWords = Significant(t, 1, set);
        var target = t[targetWords.Last()].Name;
        var targetSql = Emit(t, targetWords.First(), targetWords.Last() + 1);

        var assignments = SplitTopLevel(t, set + 1, setEnd, ",").Select(range =>
        {
            var words = Significant(t, range.Start, range.End);
            var start = words.Count > 2 && t[words[1]].IsSign(".") ? words[2] : range.Start;
            return Emit(t, start, range.End).Trim();
        });
        var whereSql = where >= 0 ? Emit(t, where + 1, t.Count).Trim() : null;
        if (from < 0)
        {
            return $"UPDATE {targetSql} SET {string.Join(", ", assignments)}{(whereSql != null ? " WHERE " + whereSql : "")}";
        }

        var fromEnd = where >= 0 ? where : t.Count;
        var fromWords = Significant(t, from + 1, fromEnd);
        var tableIndex = fromWords[0];
        var position = 1;
        if (position < fromWords.Count && t[fromWords[position]].IsSign("."))
        {
            tableIndex = fromWords[position + 1];
            position += 2;
        }

        if (position < fromWords.Count && t[fromWords[position]].Is("AS"))
        {
            position++;
        }

        string? alias = null;
        if (position < fromWords.Count && t[fromWords[position]].IsName && !JoinWords.Contains(t[fromWords[position]].Text))
        {
            alias = t[fromWords[position]].Name;
            position++;
        }

        var table = t[tableIndex].Name;
        if (!string.Equals(target, alias, StringComparison.OrdinalIgnoreCase) && !string.Equals(target, table, StringComparison.OrdinalIgnoreCase))
        {
            return $"UPDATE {targetSql} SET {string.Join(", ", assignments)} FROM {Emit(t, from + 1, fromEnd).Trim()}{(whereSql != null ? " WHERE " + whereSql : "")}";
        }

        // The target is the first table of FROM: it moves into UPDATE, the first join's ON into WHERE.
        var conditions = new List<string>();
        string? otherTables = null;
        if (position < fromWords.Count)
        {
            var next = fromWords[position];
            if (t[next].IsSign(","))
            {
                otherTables = Emit(t, next + 1, fromEnd).Trim();
            }
            else
            {
                while (position < fromWords.Count && !t[fromWords[position]].Is("JOIN"))
                {
                    position++;
                }

                var joinedStart = fromWords[position] + 1;
                var on = IndexAtTopLevel(t, "ON", joinedStart);
                var conditionEnd = fromEnd;
                foreach (var word in new[] { "INNER", "LEFT", "RIGHT", "CROSS", "JOIN" })
                {
                    var nextJoin = IndexAtTopLevel(t, word, on);
                    if (nextJoin >= 0 && nextJoin < conditionEnd)
                    {
                        conditionEnd = nextJoin;
                    }
                }

                conditions.Add(Emit(t, on + 1, conditionEnd).Trim());
                otherTables = $"{Emit(t, joinedStart, on).Trim()} {Emit(t, conditionEnd, fromEnd).Trim()}".Trim();
            }
        }

        if (whereSql != null)
        {
            conditions.Add(whereSql);
        }

        var sql = new StringBuilder($"UPDATE {Emit(t, tableIndex, tableIndex + 1)}{(alias != null ? " AS " + alias : "")} SET {string.Join(", ", assignments)}");
        if (!string.IsNullOrEmpty(otherTables))
        {
            sql.Append($" FROM {otherTables}");
        }

        if (conditions.Count > 0)
        {
            sql.Append(" WHERE ").Append(string.Join(" AND ", conditions.Select(c => $"({c})")));
        }

        return sql.ToString();
    }

    /// <summary>
    /// Writes tokens start..end as SQLite text, translating functions, TOP, temporary names and catalog views.
    /// </summary>
    private static string Emit(List<TsqlToken> t, int start, int end)
    {
        var sql = new StringBuilder();
        for (var i = start; i < end; i++)
        {
            var token = t[i];
            var next = NextSignificant(t, i + 1, end);
            if (token.Kind == TsqlTokenKind.Word && token.Text.StartsWith("#"))
            {
                sql.Append(token.Text.TrimStart('#'));
            }
            else if (token.Kind == TsqlTokenKind.Bracketed && token.Text.StartsWith("[#"))
            {
                sql.Append("[").Append(token.Text.Substring(1).TrimStart('#'));
            }
            else if (token.Kind == TsqlTokenKind.Parameter && token.Text.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase))
            {
                // SQLite gives the rowid of the connection's last successful insert into any rowid
                // table, or 0 before any, where T-SQL @@IDENTITY gives NULL when no identity value
                // was inserted.
                sql.Append("last_insert_rowid()");
            }
            else if (token.IsName && token.Name.Equals("sys", StringComparison.OrdinalIgnoreCase) && next < end && t[next].IsSign("."))
            {
                var view = NextSignificant(t, next + 1, end);
                sql.Append("sys_").Append(t[view].Name.ToLowerInvariant());
                i = view;
            }
            else if (token.Kind == TsqlTokenKind.Word && next < end && t[next].IsSign("("))
            {
                var close = MatchingParenthesis(t, next, end);
                sql.Append(TranslateFunction(token, t, next + 1, close));
                i = close;
            }
            else if (token.IsSign("("))
            {
                var close = MatchingParenthesis(t, i, end);
                sql.Append('(').Append(Emit(t, i + 1, close)).Append(')');
                i = close;
            }
            else if (token.Is("SELECT"))
            {
                i = EmitSelectWithTop(t, i, end, sql);
            }
            else if (token.IsSign("+") && IsStringNeighbour(t, i, start, end))
            {
                sql.Append("||");
            }
            else
            {
                sql.Append(token.Text);
            }
        }

        return sql.ToString();
    }

    /// <summary>
    /// "SELECT [DISTINCT] TOP n ..." becomes "SELECT [DISTINCT] ... LIMIT n", the LIMIT closing this SELECT.
    /// Returns the index of the last token written.
    /// </summary>
    private static int EmitSelectWithTop(List<TsqlToken> t, int select, int end, StringBuilder sql)
    {
        var top = NextSignificant(t, select + 1, end);
        var modifier = string.Empty;
        if (top < end && (t[top].Is("DISTINCT") || t[top].Is("ALL")))
        {
            modifier = " " + t[top].Text;
            top = NextSignificant(t, top + 1, end);
        }

        if (top >= end || !t[top].Is("TOP"))
        {
            sql.Append(t[select].Text);
            return select;
        }

        var count = NextSignificant(t, top + 1, end);
        var countEnd = t[count].IsSign("(") ? MatchingParenthesis(t, count, end) : count;
        var limit = Emit(t, count, countEnd + 1);
        var scopeEnd = end;
        for (var i = countEnd + 1; i < end; i++)
        {
            if (t[i].IsSign("("))
            {
                i = MatchingParenthesis(t, i, end);
            }
            else if (t[i].Is("UNION") || t[i].Is("EXCEPT") || t[i].Is("INTERSECT"))
            {
                scopeEnd = i;
                break;
            }
        }

        var body = Emit(t, countEnd + 1, scopeEnd);
        var trimmed = body.TrimEnd();
        var limited = $"SELECT{modifier}{trimmed} LIMIT {limit}";

        // In a UNION a LIMIT would close the whole compound; a part with TOP becomes a subquery.
        var previous = select - 1;
        while (previous >= 0 && t[previous].IsBlank) previous--;
        var isCompoundPart = scopeEnd < end || (previous >= 0 && (t[previous].Is("UNION") || t[previous].Is("ALL") || t[previous].Is("EXCEPT") || t[previous].Is("INTERSECT")));
        sql.Append(isCompoundPart ? $"SELECT * FROM ({limited})" : limited).Append(body.Substring(trimmed.Length));
        return scopeEnd - 1;
    }

    private static string TranslateFunction(TsqlToken name, List<TsqlToken> t, int start, int end)
    {
        switch (name.Text.ToUpperInvariant())
        {
            case "GETDATE":
            case "SYSDATETIME":
                return LocalNow;
            case "GETUTCDATE":
            case "SYSUTCDATETIME":
                return UtcNow;
            case "NEWID":
                return NewGuid;
            case "SCOPE_IDENTITY":
                // As with @@IDENTITY above, this gives 0 rather than T-SQL's NULL when nothing has
                // been inserted, and it counts inserts into tables without an identity column.
                return "last_insert_rowid()";
            case "ISNULL":
                return $"IFNULL({Emit(t, start, end)})";
            case "LEN":
                // LEN leaves trailing blanks uncounted.
                return $"LENGTH(RTRIM({Emit(t, start, end)}))";
            case "CONVERT":
            {
                var arguments = SplitTopLevel(t, start, end, ",").ToList();
                var typeWords = Significant(t, arguments[0].Start, arguments[0].End);
                // Any third CONVERT argument is ignored, though T-SQL uses that style to pick a
                // date or number format, and so is a length such as NVARCHAR(10), which T-SQL
                // truncates to.
                return ConvertTo(t[typeWords[0]].Name, Emit(t, arguments[1].Start, arguments[1].End).Trim());
            }
            case "CAST":
            {
                var @as = IndexAtTopLevel(t, "AS", start, end);
                var typeWords = Significant(t, @as + 1, end);
                return ConvertTo(t[typeWords[0]].Name, Emit(t, start, @as).Trim());
            }
            default:
                return $"{name.Text}({Emit(t, start, end)})";
        }
    }

    /// <summary>
    /// Unlike T-SQL, none of these conversions fails on a value that does not fit: a non-Guid
    /// string only comes back lowercased, SQLite's CAST turns unreadable text into 0 for numbers,
    /// and DECIMAL's precision and scale are dropped, so nothing is rounded to a scale.
    /// </summary>
    private static string ConvertTo(string typeName, string value) => typeName.ToUpperInvariant() switch
    {
        "DATE" => $"strftime('%Y-%m-%d 00:00:00', {value})",
        "DATETIME" or "DATETIME2" or "SMALLDATETIME" => $"strftime('%Y-%m-%d %H:%M:%f', {value})",
        "BIT" => $"(CASE WHEN ({value}) <> 0 THEN 1 WHEN ({value}) = 0 THEN 0 END)",
        "INT" or "BIGINT" or "SMALLINT" or "TINYINT" => $"CAST({value} AS INTEGER)",
        "FLOAT" or "REAL" => $"CAST({value} AS REAL)",
        "DECIMAL" or "NUMERIC" or "MONEY" or "SMALLMONEY" => $"CAST({value} AS NUMERIC)",
        "UNIQUEIDENTIFIER" => $"lower({value})",
        "VARBINARY" or "BINARY" or "IMAGE" => $"CAST({value} AS BLOB)",
        _ => $"CAST({value} AS TEXT)"
    };

    private static bool IsStringNeighbour(List<TsqlToken> t, int plus, int start, int end)
    {
        var before = plus - 1;
        while (before >= start && t[before].IsBlank) before--;
        var after = NextSignificant(t, plus + 1, end);
        return (before >= start && t[before].Kind == TsqlTokenKind.Quoted) || (after < end && t[after].Kind == TsqlTokenKind.Quoted);
    }

    private static List<int> Significant(List<TsqlToken> t, int start = 0, int end = -1)
    {
        if (end < 0) end = t.Count;
        var indexes = new List<int>();
        for (var i = start; i < end; i++)
        {
            if (!t[i].IsBlank) indexes.Add(i);
        }

        return indexes;
    }

    private static int NextSignificant(List<TsqlToken> t, int i, int end)
    {
        while (i < end && t[i].IsBlank) i++;
        return i;
    }

    private static int MatchingParenthesis(List<TsqlToken> t, int open, int end)
    {
        var depth = 0;
        for (var i = open; i < end; i++)
        {
            if (t[i].IsSign("(")) depth++;
            if (t[i].IsSign(")") && --depth == 0) return i;
        }

        throw new InvalidOperationException("Unbalanced parentheses in SQL statement.");
    }

    private static int IndexAtTopLevel(List<TsqlToken> t, string word, int start, int end = -1)
    {
        if (end < 0) end = t.Count;
        var depth = 0;
        for (var i = Math.Max(start, 0); i < end; i++)
        {
            if (t[i].IsSign("(")) depth++;
            if (t[i].IsSign(")")) depth--;
            if (depth == 0 && t[i].Is(word) && i > start) return i;
        }

        return -1;
    }

    private static IEnumerable<(int Start, int End)> SplitTopLevel(List<TsqlToken> t, int start, int end, string separator)
    {
        var depth = 0;
        var from = start;
        for (var i = start; i < end; i++)
        {
            if (t[i].IsSign("(")) depth++;
            if (t[i].IsSign(")")) depth--;
            if (depth == 0 && t[i].IsSign(separator))
            {
                yield return (from, i);
                from = i + 1;
            }
        }

        if (Significant(t, from, end).Count > 0)
        {
            yield return (from, end);
        }
    }
}
