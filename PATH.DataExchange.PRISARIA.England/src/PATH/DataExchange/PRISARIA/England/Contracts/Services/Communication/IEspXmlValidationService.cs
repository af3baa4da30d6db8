namespace PATH.DataExchange.PRISARIA.England.Contracts.Services.Communication;

/// <summary>
/// Describes a service to verify an ESP XML-message
/// </summary>
public interface IEspXmlValidationService
{
    /// <summary>
    /// Validates the message text for an expected sync all message.
    /// </summary>
    /// <param name="messageText">The message to validate.</param>
    /// <returns>Success flag and an error message.</returns>
    (bool validationSuccessful, string validationResult) ValidateSyncAllRequest(string messageText);

    /// <summary>
    /// Validates the message text for an expected sync all message.
    /// </summary>
    /// <param name="messageText">The message to validate.</param>
    /// <returns>Success flag and an error message.</returns>
    (bool validationSuccessful, string validationResult) ValidateSyncAllResponse(string messageText);
}
