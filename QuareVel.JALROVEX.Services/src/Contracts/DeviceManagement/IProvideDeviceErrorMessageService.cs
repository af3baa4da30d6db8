/*
 * Maps a DeviceErrorCode to a message string; the result is annotated CanBeNull, so callers must
 * handle a code that has no message.
 */
using System.Diagnostics.CodeAnalysis;
using QuareVel.InstrumentManagement.Model.Platform.Sentiero;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.JALROVEX.Services.Contracts.DeviceManagement
{
    public interface IProvideDeviceErrorMessageService
    {
        [CanBeNull]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "get", Justification = "Reviewed.")]
        string Get(DeviceErrorCode deviceErrorCode);
    }
}
