using QuareVel.DataExchangeManagement.Model;
using QuareVel.Infrastructure;
using System;

namespace QuareVel.DataExchangeManagement.Services;
#region ***DataExchangeManagementMessageIdInformationService****************************************************************
/// <summary>
/// Provides information about message ids from the <see cref="T:QuareVel.DataExchangeManagement.Model"/> assembly.
/// </summary>
/// <remarks>
/// Initializes a new instance of the <see cref="DataExchangeManagementMessageIdInformationService"/> class.
/// </remarks>
internal class DataExchangeManagementMessageIdInformationService()
    : IProvideMessageIdInformationService
{
    #region properties
    #region public
    #region MessageCategoryId
    /// <summary>
    /// Gets the identifier for the message category, which this message belongs to.
    /// </summary>
    /// <value>The identifier for the message category, which this message belongs to.</value>
    public Guid MessageCategoryId
    {
        // Must match the key used when this service is registered.
        get
        {
            return DataExchangeManagementMessageIds.CategoryId;
        }
    }
    #endregion
    #endregion
    #endregion

    #region methods
    #region public
    #region GetMessageTextOrDefault

    /// <summary>
    /// Gets the message text for the specified <paramref name="messageId"/> or the <paramref name="defaultMessage"/>, 
    /// if no message text is available for this <paramref name="messageId"/>.
    /// </summary>
    /// <param name="messageId">The message identifier.</param>
    /// <param name="defaultMessage">The default message to return, if no message could be found for the <paramref name="messageId"/>.</param>
    /// <returns>The message text for the <paramref name="messageId"/> or the <paramref name="defaultMessage"/>, if no message text is available for this <paramref name="messageId"/>.</returns>
    public string GetMessageTextOrDefault(Guid? messageId, string? defaultMessage = null)
    {
        string? result;

        // A pattern with a when guard is used because the message ids are not constants and cannot
        // be case labels. A null messageId matches no guard and falls to default.
        switch (messageId)
        {
            case var item when item == DataExchangeManagementMessageIds.GeneralDatabaseFailure:
                // The two resource lines are joined with the platform newline, so the separator is
                // "\r\n" on Windows and "\n" elsewhere.
                result = $"{MessageIdsStringResources.MessageIdInformationService_MessageId_GeneralDatabaseFailure_Line1}{Environment.NewLine}{MessageIdsStringResources.MessageIdInformationService_MessageId_GeneralDatabaseFailure_Line2}";
                break;

            case var item when item == DataExchangeManagementMessageIds.ConcurrencyFailure:
                result = $"{MessageIdsStringResources.DataExchangeManagementMessageIdInformationService_MessageId_ConcurrencyFailure}";
                break;

            default:
                // The caller's default message is returned as it is. Only when it is null are the
                // two undefined-message resources concatenated, with no separator, as the
                // fallback.
                result = $"{defaultMessage ?? $"{MessageIdsStringResources.MessageIdInformationService_MessageId_Undefined}{MessageIdsStringResources.DataExchangeManagementMessageIdInformationService_MessageId_Undefined}"}";
                break;
        }

        return result;
    }
    #endregion
    #endregion
    #endregion
}
#endregion
