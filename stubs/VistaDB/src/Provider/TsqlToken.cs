// Stand-in for VistaDB, handing the work on to SQLite: splits T-SQL text into tokens for TsqlTranslator.
using System.Collections.Generic;
using System.Text;

namespace VistaDB.Provider;

internal enum TsqlTokenKind
{
    Word,
    Quoted,
    Bracketed,
    Number,
    Parameter,
    Punctuation,
    Space,
    Comment
}

/// <summary>
/// One token of a T-SQL text: a word, a 'string', a [name], a number, an @parameter, a sign, blanks or a comment.
/// </summary>
internal sealed class TsqlToken
{
    public TsqlToken(TsqlTokenKind kind, string text)
    {
        Kind = kind;
        Text = text;
    }

    public TsqlTokenKind Kind { get; }

    public string Text { get; }

    public bool IsBlank => Kind is TsqlTokenKind.Space or TsqlTokenKind.Comment;

    /// <summary>
    /// The name without brackets or quotes, for words and [names].
    /// </summary>
    public string Name => Kind == TsqlTokenKind.Bracketed
        ? Text.Substring(1, Text.Length - 2).Replace("]]", "]")
        : Text;

    public bool Is(string word) => Kind == TsqlTokenKind.Word && string.Equals(Text, word, System.StringComparison.OrdinalIgnoreCase);

    public bool IsSign(string sign) => Kind == TsqlTokenKind.Punctuation && Text == sign;

    public bool IsName => Kind is TsqlTokenKind.Word or TsqlTokenKind.Bracketed;

    public override string ToString() => Text;

    public static List<TsqlToken> Tokenize(string sql)
    {
        var tokens = new List<TsqlToken>();
        var i = 0;
        while (i < sql.Length)
        {
            var c = sql[i];
            var start = i;
            if (char.IsWhiteSpace(c))
            {
                while (i < sql.Length && char.IsWhiteSpace(sql[i])) i++;
                tokens.Add(new TsqlToken(TsqlTokenKind.Space, sql.Substring(start, i - start)));
            }
            else if (c == '-' && Next(sql, i) == '-')
            {
                while (i < sql.Length && sql[i] != '\n') i++;
                tokens.Add(new TsqlToken(TsqlTokenKind.Comment, sql.Substring(start, i - start)));
            }
            else if (c == '/' && Next(sql, i) == '*')
            {
                var end = sql.IndexOf("*/", i + 2, System.StringComparison.Ordinal);
                i = end < 0 ? sql.Length : end + 2;
                tokens.Add(new TsqlToken(TsqlTokenKind.Comment, sql.Substring(start, i - start)));
            }
            else if (c == '\'' || ((c == 'N' || c == 'n') && Next(sql, i) == '\''))
            {
                // N'...' is a unicode literal in T-SQL; SQLite strings are unicode already.
                if (c != '\'') start = ++i;
                i = SkipQuoted(sql, i, '\'', '\'');
                tokens.Add(new TsqlToken(TsqlTokenKind.Quoted, sql.Substring(start, i - start)));
            }
            else if (c == '[')
            {
                i = SkipQuoted(sql, i, '[', ']');
                tokens.Add(new TsqlToken(TsqlTokenKind.Bracketed, sql.Substring(start, i - start)));
            }
            else if (c == '"')
            {
                i = SkipQuoted(sql, i, '"', '"');
                var name = sql.Substring(start + 1, i - start - 2).Replace("\"\"", "\"");
                tokens.Add(new TsqlToken(TsqlTokenKind.Bracketed, "[" + name.Replace("]", "]]") + "]"));
            }
            else if (char.IsDigit(c) || (c == '.' && char.IsDigit(Next(sql, i))))
            {
                while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '.')) i++;
                tokens.Add(new TsqlToken(TsqlTokenKind.Number, sql.Substring(start, i - start)));
            }
            else if (c == '@')
            {
                i++;
                if (Next(sql, start) == '@') i++;
                while (i < sql.Length && IsWordChar(sql[i])) i++;
                tokens.Add(new TsqlToken(TsqlTokenKind.Parameter, sql.Substring(start, i - start)));
            }
            else if (IsWordChar(c) || c == '#')
            {
                // "#name" names a temporary table and stays one word.
                i++;
                while (i < sql.Length && (IsWordChar(sql[i]) || sql[i] == '#')) i++;
                tokens.Add(new TsqlToken(TsqlTokenKind.Word, sql.Substring(start, i - start)));
            }
            else
            {
                var pair = i + 1 < sql.Length ? sql.Substring(i, 2) : null;
                i += pair is "<=" or ">=" or "<>" or "!=" or "||" ? 2 : 1;
                tokens.Add(new TsqlToken(TsqlTokenKind.Punctuation, sql.Substring(start, i - start)));
            }
        }

        return tokens;
    }

    public static string Join(IEnumerable<TsqlToken> tokens)
    {
        var builder = new StringBuilder();
        foreach (var token in tokens)
        {
            builder.Append(token.Text);
        }

        return builder.ToString();
    }

    private static char Next(string sql, int i) => i + 1 < sql.Length ? sql[i + 1] : '\0';

    private static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '$';

    private static int SkipQuoted(string sql, int i, char open, char close)
    {
        i++;
        while (i < sql.Length)
        {
            if (sql[i] == close)
            {
                // A doubled closing sign stands for itself inside the quotes.
                if (Next(sql, i) == close && (open == close || close == ']'))
                {
                    i += 2;
                    continue;
                }

                return i + 1;
            }

            i++;
        }

        return i;
    }
}
