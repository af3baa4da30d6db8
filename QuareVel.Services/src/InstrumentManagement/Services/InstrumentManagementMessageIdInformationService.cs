namespace QuareVel.InstrumentManagement.Services;

using System;
using QuareVel.Infrastructure;
using QuareVel.InstrumentManagement.Model;

/// <summary>Implements the <see cref="IProvideMessageIdInformationService" /> interface.</summary>
/// <seealso cref="IProvideMessageIdInformationService" />
#pragma warning disable CA1812 // Avoid uninstantiated internal classes
internal class InstrumentManagementMessageIdInformationService : IProvideMessageIdInformationService
#pragma warning restore CA1812 // Avoid uninstantiated internal classes
{
    #region IProvideMessageIdInformationService Members

    /// <summary>Gets the message category unique identifier.</summary>
    /// <value>The message category unique identifier.</value>
    public Guid MessageCategoryId => InstrumentManagementMessageIds.CategoryId;

    /// <summary>
    /// Returns the message-text of the specified identifier message or the <paramref name="defaultMessage" /> if no
    /// message matches the identifier.
    /// </summary>
    /// <param name="messageId">Identifier of the message.</param>
    /// <param name="defaultMessage">The default return value, if no message matches the requested message identifier. If the value <c>null</c> the formatted message-id will be returned.</param>
    /// <returns>The message-text of the matching message or the global message-id as default.</returns>
    public string GetMessageTextOrDefault(Guid? messageId, string? defaultMessage = null) =>
        messageId switch
        {
            _ when messageId == InstrumentManagementMessageIds.ConcurrencyFailure => MessageIdsStringResources.InstrumentManagement_MessageId_ConcurrencyFailure,
            _ when messageId == InstrumentManagementMessageIds.DataStoreLoadFailure => MessageIdsStringResources.InstrumentManagement_MessageId_DataStoreLoadFailure,
            _ when messageId == InstrumentManagementMessageIds.DataStoreSaveFailure => MessageIdsStringResources.InstrumentManagement_MessageId_DataStoreSaveFailure,
            _ when messageId == InstrumentManagementMessageIds.DataStoreDeleteFailure => MessageIdsStringResources.InstrumentManagement_MessageId_DataStoreDeleteFailure,
            _ when messageId == InstrumentManagementMessageIds.InstrumentCodeNotUnique => MessageIdsStringResources.InstrumentManagement_MessageId_InstrumentCodeNotUnique,
            _ when messageId == InstrumentManagementMessageIds.InstrumentReferencedInAudiologyTest => MessageIdsStringResources.InstrumentManagement_MessageId_InstrumentReferencedInAudiologyTest,
            _ when messageId == InstrumentManagementMessageIds.AlgoCommonConfigurationLoadFailure => MessageIdsStringResources.InstrumentManagement_MessageId_AlgoCommonConfigurationLoadFailure,
            _ when messageId == InstrumentManagementMessageIds.AlgoCommonConfigurationSaveFailure => MessageIdsStringResources.InstrumentManagement_MessageId_AlgoCommonConfigurationSaveFailure,
            _ => defaultMessage ?? MessageIdsStringResources.MessageIdInformationService_MessageId_Undefined + MessageIdsStringResources.InstrumentManagement_MessageId_Undefined
        };

    #endregion
}
