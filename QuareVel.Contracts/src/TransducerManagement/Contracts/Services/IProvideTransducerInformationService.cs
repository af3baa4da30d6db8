using QuareVel.TransducerManagement.Model;

namespace QuareVel.TransducerManagement.Contracts.Services;

/// <summary>
/// Names transducers from their numeric probe type codes and serial numbers.
/// </summary>
public interface IProvideTransducerInformationService
{
    GenericTransducerType GetGenericTransducerType(ProbeTypes probeType);

    /// <summary>
    /// Joins "type serial" for each transducer with " / "; arrays of different lengths give an
    /// empty string.
    /// </summary>
    string Get(int[] transducerTypes, long[] transducerSerials);
}
