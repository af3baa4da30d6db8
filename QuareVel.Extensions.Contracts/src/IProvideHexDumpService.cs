using System.ComponentModel;

namespace QuareVel.Extensions.Contracts.Services;

/// <summary>
/// Interface of a service that obtains a hex dump of a byte array.
/// </summary>
public interface IProvideHexDumpService
{
    /// <summary>
    /// Gets a string with a hex dump.
    /// </summary>
    /// <param name="data">The byte array.</param>
    /// <param name="prefix">The prefix.</param>
    /// <returns>The has dump.</returns>
    string GetHexDump(
        byte[] data,
        [Localizable(false)] string prefix = null);

    /// <summary>
    /// Gets a string with a hex dump.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <param name="prefix">The prefix.</param>
    /// <returns>The has dump.</returns>
    string GetHexDump(
        ushort data,
        [Localizable(false)] string prefix = null);

    /// <summary>
    /// Gets a string with a hex dump.
    /// </summary>
    /// <param name="text">The text that is stored in the buffer.</param>
    /// <param name="useAscii">Tells if in addition to the string of hexadecimal data
    /// the longitudinal redundancy check (LRC) is to be used.</param>
    /// <param name="prefix">The prefix.</param>
    /// <returns>The has dump.</returns>
    string GetHexDump(
        string text,
        bool useAscii,
        [Localizable(false)] string prefix = null);
}
