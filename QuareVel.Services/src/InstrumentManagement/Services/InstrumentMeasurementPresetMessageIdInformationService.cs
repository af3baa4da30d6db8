namespace QuareVel.InstrumentManagement.Services;

using System;
using QuareVel.Infrastructure;
using QuareVel.InstrumentManagement.Model;

/// <summary>
/// Implements the <see cref="IProvideMessageIdInformationService" /> interface.
/// </summary>
/// <seealso cref="IProvideMessageIdInformationService" />
#pragma warning disable CA1812 // Avoid uninstantiated internal classes
internal class InstrumentMeasurementPresetMessageIdInformationService : IProvideMessageIdInformationService
#pragma warning restore CA1812 // Avoid uninstantiated internal classes
{
    #region IProvideMessageIdInformationService Members

    /// <summary>Gets the message category unique identifier.</summary>
    /// <value>The message category unique identifier.</value>
    public Guid MessageCategoryId => InstrumentMeasurementPresetMessageIds.CategoryId;

    /// <summary>Returns the message-text of the specified identifier message or the <paramref name="defaultMessage" /> if
    /// no message matches the identifier.</summary>
    /// <param name="messageId">Identifier of the message.</param>
    /// <param name="defaultMessage">The default return value, if no message matches the requested message identifier. If the value <c>null</c> the formatted message-id will be returned.</param>
    /// <returns>The message-text of the matching message or the global message-id as default.</returns>
    public string GetMessageTextOrDefault(Guid? messageId, string? defaultMessage = null) =>
        messageId switch
        {
            _ when messageId == InstrumentMeasurementPresetMessageIds.GeneralDatabaseFailure => MessageIdsStringResources.MessageIdInformationService_MessageId_GeneralDatabaseFailure_Line1 + Environment.NewLine + MessageIdsStringResources.MessageIdInformationService_MessageId_GeneralDatabaseFailure_Line2,
            _ when messageId == InstrumentMeasurementPresetMessageIds.ConcurrencyFailure => MessageIdsStringResources.MeasurementPresetMessageIds_ConcurrencyFailure,
            _ => defaultMessage ?? MessageIdsStringResources.MessageIdInformationService_MessageId_Undefined + MessageIdsStringResources.MeasurementPresetMessageIdInformationService_MessageId_Undefined
        };

    #endregion
}
