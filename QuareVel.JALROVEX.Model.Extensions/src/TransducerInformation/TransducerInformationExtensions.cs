using QuareVel.JALROVEX.Model.TransducerInformation;
using System.Linq;

namespace QuareVel.JALROVEX.Model.Extensions.TransducerInformation;

/// <summary>
/// Provides extended methods for the transducer information.
/// </summary>
public static class TransducerInformationExtensions
{
    /// <summary>
    /// Checks if the current instance of <see cref="ITransducerInformation"/> has a valid <see cref="ITransducerInformation.TransducerSerialNumberList"/> or <see cref="ITransducerInformation.TransducerTypeList"/>.
    /// </summary>
    /// <returns> Returns true if the <paramref name="transducerInformation"/> has information, otherwise false.</returns>
    public static bool HasTransducerInformation(this ITransducerInformation transducerInformation)
    {
        // Either list being non-empty is enough, unlike the probe check which needs both fields; a
        // null list is treated like an empty one.
        var result = (transducerInformation is not null) && (transducerInformation.TransducerSerialNumberList?.Any() == true || transducerInformation.TransducerTypeList?.Any() == true);
        return result;
    }
}
