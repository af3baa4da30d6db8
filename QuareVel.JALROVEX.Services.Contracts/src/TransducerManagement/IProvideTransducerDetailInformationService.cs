using System.Collections.Generic;
using System.Globalization;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.JALROVEX.Model.TransducerInformation;

namespace QuareVel.JALROVEX.Services.Contracts.TransducerManagement;

/// <summary>
/// Provides functionality to get the transducer detailed information from test information.
/// </summary>
public interface IProvideTransducerDetailInformationService
{
    /// <summary>
    /// Gets the probe types.
    /// </summary>
    /// <returns>The probe types.</returns>
    IEnumerable<ProbeType> GetProbeTypes();
    /// <summary>
    /// Gets the generic transducer type for a <see cref="ProbeType"/> and serial number.
    /// </summary>
    /// <param name="probeType">The transducer type.</param>
    /// <param name="probeSerial">The transducer serial number.</param>
    AsagGenericTransducerType GetGenericTransducerType(ProbeType probeType, long? probeSerial);
    /// <summary>
    /// Gets transducer label.
    /// </summary>
    /// <param name="probeType">The probe type.</param>
    /// <param name="probeSerial">The probe serial number.</param>
    /// <returns>The transducer label.</returns>
    /// <exception cref="System.ArgumentException">Thrown when the transducer model could not be found.</exception>
    string GetTransducerLabel(ProbeType probeType, long? probeSerial, CultureInfo cultureInfo = null);
    /// <summary>
    /// Gets the transducer name.
    /// </summary>
    /// <param name="probeType">The probe type.</param>
    /// <param name="probeSerial">The probe serial number.</param>
    /// <param name="cultureInfo">The culture info.</param>
    /// <returns>The transducer name.</returns>
    string GetGenericTransducerTypeName(ProbeType probeType, long? probeSerial, CultureInfo cultureInfo = null);
    /// <summary>
    /// Gets the generic transducer type name.
    /// </summary>
    /// <param name="genericTransducerType">The generic transducer type.</param>
    /// <param name="cultureInfo">The culture info.</param>
    /// <returns>The generic transducer type name.</returns>
    string GetGenericTransducerTypeName(AsagGenericTransducerType genericTransducerType, CultureInfo cultureInfo);
    /// <summary>
    /// Gets the generic transducer names.
    /// </summary>
    /// <param name="testInformation">The test information.</param>
    /// <param name="cultureInfo">The culture info.</param>
    /// <returns>The generic transducer names.</returns>
    IEnumerable<string> GetGenericTransducerNames(ITestInformation testInformation, CultureInfo cultureInfo = null);
    /// <summary>
    /// Gets the transducer labels with serial.
    /// </summary>
    /// <param name="testInformation">The test information.</param>
    /// <param name="cultureInfo">The culture info.</param>
    /// <returns>The transducer labels with serial.</returns>
    IEnumerable<string> GetTransducerLabelsWithSerial(ITestInformation testInformation, CultureInfo cultureInfo = null);
}
