namespace PATH.DataExchange.PRISARIA.England.Contracts.Services;

/// <summary>
/// An interface describes the responsible service for extracting a Html-Exception from a serialized exception
/// </summary>
internal interface IExtractHtmlFromExceptionService
{
    /// <summary>
    /// Extracts the Html from an exception text
    /// </summary>
    /// <param name="exceptionText">The complete exception text</param>
    /// <returns>The extracted Html</returns>
    /// <exception cref="ArgumentNullException">If the exception text is empty</exception>
    string ExtractHtmlFromException(string exceptionText);
}
