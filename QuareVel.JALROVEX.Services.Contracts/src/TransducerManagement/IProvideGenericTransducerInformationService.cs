using System.Collections.Generic;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.JALROVEX.Model.TransducerInformation;

namespace QuareVel.JALROVEX.Services.Contracts.TransducerManagement;

/// <summary>
/// Provides information about the generic transducer types.
/// </summary>
public interface IProvideGenericTransducerInformationService
{
    /// <summary>
    /// Gets all generic types of the single transducers in a <see cref="ITestInformation"/>.
    /// </summary>
    /// <param name="testInformation">The test information.</param>
    /// <returns>The generic transducer types.</returns>
    IEnumerable<AsagGenericTransducerType> GetTypes(ITestInformation testInformation);
    /// <summary>
    /// Gets the generic transducer type for a given probe type.
    /// </summary>
    /// <param name="probeType">The probe type.</param>
    /// <returns>The generic transducer type.</returns>
    AsagGenericTransducerType Get(ProbeType probeType);
}
