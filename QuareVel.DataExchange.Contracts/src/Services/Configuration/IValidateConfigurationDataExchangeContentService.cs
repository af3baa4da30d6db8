using QuareVel.DataExchange.Model.DataExchangeResultSets;

namespace QuareVel.DataExchange.Contracts.Services.Configuration;

/// <summary>
/// Checks the content of a configuration data exchange (for instance, the data to write to a
/// device) before it is used.
/// </summary>
public interface IValidateConfigurationDataExchangeContentService
{
    /// <summary>
    /// Returns whether the result set is valid, with the validation errors.
    /// </summary>
    (bool, IEnumerable<string>) IsValid(IDataExchangeResultSet dataExchangeResultSet);
}
