using QuareVel.DataExchange.Audble.Model.MessageHub;

namespace QuareVel.DataExchange.Audble.Contracts.Services.MessageHub;

/// <summary>
/// Defines a contract for a service that provides an audble data exchange summary data.
/// </summary>
/// <threadsafety static="true" instance="true"/>
public interface IProvideAudbleDataExchangeSummaryDataService {

    /// <summary>
    /// Provides the summary data text for audble data exchange summary.
    /// </summary>
    /// <param name="audbleDataExchangeSummaryData">
    /// The audble data exchange summary data.
    /// </param>
    /// <returns>
    /// <see cref="string"/> with the summary data text.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="audbleDataExchangeSummaryData"/> is null.
    /// </exception>
    public string Get(AudbleDataExchangeSummaryData audbleDataExchangeSummaryData);
}
