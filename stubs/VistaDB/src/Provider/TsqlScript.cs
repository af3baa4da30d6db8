// Stand-in for VistaDB, handing the work on to SQLite: splits a T-SQL batch into statements and IF/ELSE blocks.
using System.Collections.Generic;
using System.Linq;

namespace VistaDB.Provider;

/// <summary>
/// One step of a batch: a statement, or an IF with its two branches.
/// </summary>
internal abstract class TsqlStep
{
}

internal sealed class TsqlStatement : TsqlStep
{
    public TsqlStatement(List<TsqlToken> tokens) => Tokens = tokens;

    public List<TsqlToken> Tokens { get; }
}

internal sealed class TsqlCondition : TsqlStep
{
    public TsqlCondition(List<TsqlToken> condition, List<TsqlStep> then, List<TsqlStep> otherwise)
    {
        Condition = condition;
        Then = then;
        Otherwise = otherwise;
    }

    public List<TsqlToken> Condition { get; }

    public List<TsqlStep> Then { get; }

    public List<TsqlStep> Otherwise { get; }
}

/// <summary>
/// Reads a batch as T-SQL writes it: statements end at ";" or where the next statement starts,
/// IF ... BEGIN ... END [ELSE BEGIN ... END] makes blocks.
/// </summary>
internal static class TsqlScript
{
    /// <summary>
    /// Without a ";" a statement ends only before one of these words or a block word. A following
    /// statement that opens with any other word, such as EXEC, stays part of the one before it,
    /// where T-SQL reads it as a statement of its own.
    /// </summary>
    private static readonly HashSet<string> StatementStarts = new(System.StringComparer.OrdinalIgnoreCase)
    {
        "CREATE", "ALTER", "DROP", "INSERT", "UPDATE", "DELETE", "TRUNCATE", "DECLARE", "SELECT"
    };

    private static readonly HashSet<string> BlockWords = new(System.StringComparer.OrdinalIgnoreCase)
    {
        "IF", "BEGIN", "END", "ELSE"
    };

    public static List<TsqlStep> Parse(string sql)
    {
        var tokens = TsqlToken.Tokenize(sql);
        var position = 0;
        var steps = new List<TsqlStep>();
        while (SkipBlanks(tokens, ref position))
        {
            steps.AddRange(ParseOne(tokens, ref position));
        }

        return steps;
    }

    /// <summary>
    /// True when every step is a plain statement, so the batch can go to SQLite as one text.
    /// </summary>
    public static bool IsFlat(IEnumerable<TsqlStep> steps) => steps.All(step => step is TsqlStatement);

    private static List<TsqlStep> ParseOne(List<TsqlToken> tokens, ref int position)
    {
        var token = tokens[position];
        if (token.Is("BEGIN"))
        {
            position++;
            var block = new List<TsqlStep>();
            while (SkipBlanks(tokens, ref position) && !tokens[position].Is("END"))
            {
                block.AddRange(ParseOne(tokens, ref position));
            }

            position++;
            return block;
        }

        if (token.Is("IF"))
        {
            position++;
            var condition = ReadUntilBoundary(tokens, ref position, isCondition: true);
            SkipBlanks(tokens, ref position);
            var then = ParseOne(tokens, ref position);
            var otherwise = new List<TsqlStep>();
            var afterThen = position;
            if (SkipBlanks(tokens, ref afterThen) && tokens[afterThen].Is("ELSE"))
            {
                position = afterThen + 1;
                SkipBlanks(tokens, ref position);
                otherwise = ParseOne(tokens, ref position);
            }

            return new List<TsqlStep> { new TsqlCondition(condition, then, otherwise) };
        }

        return new List<TsqlStep> { new TsqlStatement(ReadUntilBoundary(tokens, ref position, isCondition: false)) };
    }

    private static List<TsqlToken> ReadUntilBoundary(List<TsqlToken> tokens, ref int position, bool isCondition)
    {
        var statement = new List<TsqlToken>();
        var depth = 0;
        var caseDepth = 0;
        string? first = null;
        TsqlToken? previous = null;
        var insertHasSource = false;
        for (; position < tokens.Count; position++)
        {
            var token = tokens[position];
            if (depth == 0 && !token.IsBlank)
            {
                if (token.IsSign(";"))
                {
                    position++;
                    break;
                }

                if (token.Kind == TsqlTokenKind.Word && (first != null || isCondition))
                {
                    if (caseDepth == 0 && BlockWords.Contains(token.Text))
                    {
                        break;
                    }

                    if (StatementStarts.Contains(token.Text) && StartsNewStatement(token, first, previous, insertHasSource))
                    {
                        break;
                    }
                }
            }

            if (token.IsSign("(")) depth++;
            if (token.IsSign(")")) depth--;
            if (token.Is("CASE")) caseDepth++;
            if (token.Is("END") && caseDepth > 0) caseDepth--;
            if (!token.IsBlank)
            {
                first ??= token.Text.ToUpperInvariant();
                if (depth == 0 && first == "INSERT" && (token.Is("SELECT") || token.Is("VALUES")))
                {
                    insertHasSource = true;
                }

                previous = token;
            }

            statement.Add(token);
        }

        return statement;
    }

    private static bool StartsNewStatement(TsqlToken token, string? first, TsqlToken? previous, bool insertHasSource)
    {
        if (first == null)
        {
            return true;
        }

        // "ON DELETE/UPDATE" of a key and "ALTER TABLE ... DROP" stay in their statement.
        if (previous != null && previous.Is("ON"))
        {
            return false;
        }

        if (first == "ALTER" && (token.Is("DROP") || token.Is("ADD")))
        {
            return false;
        }

        if (!token.Is("SELECT"))
        {
            return true;
        }

        if (previous != null && (previous.Is("UNION") || previous.Is("ALL") || previous.Is("EXCEPT") || previous.Is("INTERSECT")))
        {
            return false;
        }

        return !(first == "INSERT" && !insertHasSource);
    }

    private static bool SkipBlanks(List<TsqlToken> tokens, ref int position)
    {
        while (position < tokens.Count && (tokens[position].IsBlank || tokens[position].IsSign(";")))
        {
            position++;
        }

        return position < tokens.Count;
    }
}
