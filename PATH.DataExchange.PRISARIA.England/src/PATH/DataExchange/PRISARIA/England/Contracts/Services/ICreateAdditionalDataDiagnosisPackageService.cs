using static PATH.DataExchange.PRISARIA.England.Model.S4HSignatures;

namespace PATH.DataExchange.PRISARIA.England.Contracts.Services;

/// <summary>
/// An interface declaring the anticipated responsibilities to prepare the XML-text for the additional data diagnosis package for an eSP test.
/// </summary>
internal interface ICreateAdditionalDataDiagnosisPackageService
{
    /// <summary>
    /// Creates a diagnosis package element containing the XML-text for the diagnosis digraph and classification digraph sections of an eSP test result.
    /// </summary>
    /// <param name="contentElements">Contents to insert into the pattern.</param>
    /// <returns>The tag data type and the binary data of the diagnosis package element.</returns>
    (Guid id, byte[] package) Create(Dictionary<string, string> contentElements);
}
