using QuareVel.DataExchange.PRISARIA.England;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AudiologyTestManagement.Model;
using PATH.DataExchange.PRISARIA.England.Model;

namespace PATH.DataExchange.PRISARIA.England.Contracts.Services.Communication;

/// <summary>
/// An interface describes the responsible service to upload the given S4H test results to the SoltaRo.
/// </summary>
internal interface IUploadS4HTestResultService
{
    /// <summary>
    /// Generates a transmission report and sends it to the PRISARIA server.
    /// </summary>
    /// <param name="s4HTransmissionId">The transmission guid.</param>
    /// <param name="localPatient">Local patient candidate containing the patient and its possible pathways</param>
    /// <param name="localTest">The exacrt local test result like audio test with audiogram</param>
    /// <param name="s4HTestResult">The S4H test result to send.</param>
    /// <param name="serializedS4HTestResult">The serialized <paramref name="s4HTestResult"/> to compare with existing signitures</param>
    /// <param name="s4HTransmissionCheckSum">The S4H transmission checksum.</param>
    /// <param name="cancellationToken">The cancellation token that may be used to abort the operation.</param>
    /// <param name="s4HDataExchangeContext">The data exchange context.</param>
    Task<(bool success, EspDataExchangeMessageCategory messageCategory, string Message, string additionalText)> SendPatientWithTestAsync(Guid s4HTransmissionId,
                                                                                                                                         PATH.DataExchange.PRISARIA.England.Services.Export.LocalExportPatientCandidate localPatient,
                                                                                                                                         AudiologyTestInformation localTest,
                                                                                                                                         eSPTestResults s4HTestResult,
                                                                                                                                         string serializedS4HTestResult,
                                                                                                                                         Guid? s4HTransmissionCheckSum,
                                                                                                                                         Contracts.Model.IS4HDataExchangeContext s4HDataExchangeContext,
                                                                                                                                         CancellationToken cancellationToken);
}
