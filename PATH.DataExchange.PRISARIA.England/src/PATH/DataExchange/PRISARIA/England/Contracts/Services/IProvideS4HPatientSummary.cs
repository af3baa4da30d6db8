using QuareVel.AudiologyTestManagement.Model;

namespace PATH.DataExchange.PRISARIA.England.Contracts.Services;

/// <summary>
/// Describes a service to summarize a patient and one of his tests.
/// </summary>
internal interface IProvideS4HPatientSummary
{
    /// <summary>
    /// Gets a summary text of the given patient and test.
    /// </summary>
    /// <param name="localExportPatient">Local patient candidate containing the patient and its possible pathways.</param>
    /// <param name="localTest">The local test result.</param>
    /// <returns>The summary text.</returns>
    string GetPatientAndTestSummary(PATH.DataExchange.PRISARIA.England.Services.Export.LocalExportPatientCandidate localExportPatient,
                                    AudiologyTestInformation localTest);
}
