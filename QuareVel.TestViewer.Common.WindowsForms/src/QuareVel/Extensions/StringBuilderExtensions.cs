using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;

namespace QuareVel.Extensions;

/// <summary>
/// The text and list helpers the viewers call as extension methods; they work as the kernel's
/// string builder service does.
/// </summary>
public static class StringBuilderExtensions
{
    /// <summary>
    /// Appends each value that is not empty, with the separator before all but the first text of
    /// the builder.
    /// </summary>
    public static StringBuilder AppendWithSeparator(this StringBuilder source, string separator, params string[] values)
    {
        foreach (var value in values ?? new string[0])
        {
            if (!string.IsNullOrEmpty(value))
            {
                (source.Length > 0 ? source.Append(separator) : source).Append(value);
            }
        }

        return source;
    }

    public static StringBuilder AppendWithPrefix(this StringBuilder source, string prefix, string text) => source.Append(prefix).Append(text);

    public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source) => new(source);
}
