/*
 * Maps an XML data-exchange summary to a message hub summary entity whose source, text and
 * description are always the same. Only the Successful flag depends on the summary value.
 */
using PATH.DataExchange.XML.Model;
using QuareVel.Messaging.Contracts.Services;
using tStringResources = QuareVel.ANNA.Application.Resources.StringResources;

namespace QuareVel.ANNA.Application.MessageHub.Services.DataExchange.Xml
{
    /// <summary>Default implementation of the <see cref="IConvertSourceSummaryService{TSummary,TConvertedSummary}"/> for XML-DataExchange summaries.</summary>
    public class XmlSummaryConverterService : IConvertSourceSummaryService<XmlDataExchangeSummary, Model.MessageHubSummaryEntity>
    {
        /// <summary>
        /// The data argument is not read.
        /// </summary>
        public Model.MessageHubSummaryEntity Convert(XmlDataExchangeSummary summary, object? data)
        {
            Model.MessageHubSummaryEntity entity = new()
                                                   {
                                                       Source = Model.AnnaMessageSource.DataExchange,
                                                       Text = tStringResources.XML_DataExchange_SummaryText,
                                                       Description = tStringResources.XML_DataExchange_SummaryDescription,
                                                   };

            switch (summary)
            {
                case XmlDataExchangeSummary.Ok:
                // An import with problems still counts as a success.
                case XmlDataExchangeSummary.WithProblems:
                    entity.Successful = true;
                    break;
                case XmlDataExchangeSummary.WithErrors:
                // WithErrors and any value not listed above are both reported as unsuccessful.
                default:
                    entity.Successful = false;
                    break;
            }

            return entity;
        }
    }
}
