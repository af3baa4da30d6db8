namespace QuareVel.HTML.Contracts.Contracts;

/// <summary>
/// Converts an HTML document or fragment to its readable text.
/// </summary>
public interface IConvertHtml2TextService
{
    /// <summary>
    /// Gets the text of the given HTML, without tags, scripts and styles, with entities decoded.
    /// </summary>
    string Get(string html);
}
