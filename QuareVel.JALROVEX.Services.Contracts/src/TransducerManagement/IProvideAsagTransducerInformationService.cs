using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.TransducerInformation;
using System.Collections.Generic;

namespace QuareVel.JALROVEX.Services.Contracts.TransducerManagement;

/// <summary>
/// Provides functionality to get the transducer information from test information.
/// </summary>
public interface IProvideAsagTransducerInformationService
{
    /// <summary>
    /// Get the ASAG instrument specific transducer information as JSON.
    /// </summary>
    /// <param name="testInformation">The test to get the transducer information from.</param>
    /// <returns>The transducer information or null if not available.</returns>
    string Get(IJalrovexTestInformation testInformation);
    /// <summary>
    /// Gets the transducer information from raw test parameters.
    /// </summary>
    /// <param name="transducerTypes">The transducer types.</param>
    /// <param name="transducerSerials">The transducer serials.</param>
    /// <returns>A JSON string containing the transducer information</returns>
    string GetTransducerInformation(int[] transducerTypes, long[] transducerSerials);
    /// <summary>
    /// Gets the generic transducer type for a given probe type.
    /// </summary>
    /// <param name="probeType">The probe type.</param>
    /// <returns>The generic transducer type.</returns>
    AsagGenericTransducerType GetGenericTransducerType(int? probeType);
    /// <summary>
    /// Gets the transducer information from a test.
    /// </summary>
    /// <param name="testInformation">The test information.</param>
    /// <returns>The transducer information.</returns>
    IEnumerable<AsagGenericTransducerType> GetTransducerInformation(IJalrovexTestInformation testInformation);
}
