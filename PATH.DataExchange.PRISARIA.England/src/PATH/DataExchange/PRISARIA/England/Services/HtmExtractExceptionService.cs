/*
 * Turns an exception message that embeds an HTML page into plain text. When the text holds an HTML
 * block that starts past its first two characters, only that block is passed to the HTML-to-text
 * converter. Otherwise the input is returned unchanged.
 */
using PATH.DataExchange.PRISARIA.England.Contracts.Services;
using QuareVel.HTML.Contracts.Contracts;
using System;

namespace PATH.DataExchange.PRISARIA.England.Services
{
    internal class HtmExtractExceptionService : IExtractHtmlFromExceptionService
    {
        private IConvertHtml2TextService _convertHtml2TextService;

        public HtmExtractExceptionService(IConvertHtml2TextService html2TextService)
        {
            _convertHtml2TextService = html2TextService;
        }

        public string ExtractHtmlFromException(string exceptionText)
        {
            const string htmlStartTag = "<HTML";
            const string htmlEndTag = "</HTML>";

            var htmlStartIndex = exceptionText.IndexOf(htmlStartTag, StringComparison.InvariantCultureIgnoreCase);
            // The end index points just past the closing tag. For "Err: <html><b>x</b></html>",
            // the start is 5 and the end is 19 + 7 = 26, so the 21-character substring covers the
            // whole HTML block.
            var htmlEndIndex = exceptionText.IndexOf(htmlEndTag, StringComparison.InvariantCultureIgnoreCase) + htmlEndTag.Length;

            // A block that begins at index 0 or 1 fails the start check, so such text is returned
            // as is.
            if (htmlStartIndex > 1 && htmlEndIndex > 1 && htmlEndIndex > htmlStartIndex && htmlEndIndex - htmlStartIndex > 0)
            {
                var htmlExceptionMessage = exceptionText.Substring(htmlStartIndex, htmlEndIndex - htmlStartIndex);

                if (!string.IsNullOrWhiteSpace(htmlExceptionMessage))
                {
                    return _convertHtml2TextService.Get(htmlExceptionMessage);
                }
            }

            return exceptionText;
        }
    }
}
