namespace QuareVel.JALROVEX.Services.Contracts.DataExchange;

using QuareVel.DataExchange.Model.DataExchangeResultSets;

/// <summary>
/// Gets a service that provides a copy service for DataExchangeResultSet.
/// </summary>
public interface IProvidePatientRelatedDataExchangeResultSetCopyService
{
    /// <summary>
    /// Copies all 'patient' related data from the source <paramref name="sourceDataExchangeResultSet"/> to the target <paramref name="targetDataExchangeResultSet"/> in an asynchronous way.
    /// </summary>
    /// <param name="patientIds">The patient identifiers of the patient whose data should be copied.</param>
    /// <param name="sourceDataExchangeResultSet">The <see cref="IDataExchangeResultSet" /> to copy data from.</param>
    /// <param name="targetDataExchangeResultSet">The target <see cref="IDataExchangeResultSet" /> to copy data to.</param>
    /// <param name="copyPatientResultSet">Specifies whether the patient result set shall be copied or not.</param>
    /// <param name="cancellationToken">The token used to await a potential canceling.</param>
    Task CopyAsync(List<Guid> patientIds, IDataExchangeResultSet sourceDataExchangeResultSet, IDataExchangeResultSet targetDataExchangeResultSet, bool copyPatientResultSet, CancellationToken cancellationToken);
}
