using System.Text;

namespace QuareVel.Extensions.Contracts.Services;

/// <summary>
/// Interface for extending what is provided by the <see cref="StringBuilder"
/// /> class.
/// </summary>
public interface IProvideStringBuilderExtensionsService
{
    /// <summary>
    /// Appends a separator to the current StringBuilder object using the specified 
    /// string to append.
    /// </summary>
    /// <param name="source">The StringBuilder object.</param>
    /// <param name="separator">The string to append on the StringBuilder object. The 
    /// string can be null.</param>
    /// <returns>The StringBuilder object.</returns>
    StringBuilder AppendSeparator(StringBuilder source, string separator);

    /// <summary>
    /// Appends to the current StringBuilder object the defined parameter separator 
    /// and each string object in the arry, using the specified separator.
    /// </summary>
    /// <param name="source">The StringBuilder object.</param>
    /// <param name="separator">The string to append on the StringBuilder object. The 
    /// string can be null.</param>
    /// <param name="ignoreEmptyStrings">States wether to ignore parameters that are
    /// null or empty.</param>
    /// <param name="values">The array of strings to append to the StringBuilder
    /// object. Both the array and each string represented by an item in the array can
    /// be null.</param>
    /// <returns>The StringBuilder object.</returns>
    StringBuilder AppendWithSeparator(
        StringBuilder source,
        string separator,
        bool ignoreEmptyStrings,
        params string[] values);

    /// <summary>
    /// Appends to the current StringBuilder object the defined parameter separator 
    /// and each string object in the arry, using the specified separator.
    /// </summary>
    /// <param name="source">The StringBuilder object.</param>
    /// <param name="separator">The string to append on the StringBuilder object. The 
    /// string can be null.</param>
    /// <param name="values">The array of strings to append to the StringBuilder
    /// object. Both the array and each string represented by an item in the array can
    /// be null.</param>
    /// <returns>The StringBuilder object.</returns>
    StringBuilder AppendWithSeparator(
        StringBuilder source,
        string separator,
        params string[] values);

    /// <summary>
    /// Appends a formatted string, which contains zero or more format items, to the 
    /// current StringBuilder instance using the specified format provider and an array
    /// of objects.
    /// </summary>
    /// <param name="source">The StringBuilder object.</param>
    /// <param name="separator">The string to append on the StringBuilder object. The 
    /// string can be null.</param>
    /// <param name="format">A composite format string.</param>
    /// <param name="args">An array of objects to format.</param>
    /// <returns>The StringBuilder object.</returns>
    StringBuilder AppendFormatWithSeparator(
        StringBuilder source,
        string separator,
        string format,
        params object[] args);

    /// <summary>
    /// Appends with a prefix.
    /// </summary>
    /// <param name="source">The StringBuilder object.</param>
    /// <param name="prefix">The prefix.</param>
    /// <param name="text">The text.</param>
    /// <returns>The StringBuilder object.</returns>
    StringBuilder AppendWithPrefix(StringBuilder source, string prefix, string text);
}
