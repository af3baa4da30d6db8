/*
 * Reads extended instrument information over a communication channel. The task yields a pair of
 * that information, which can be null, and a DeviceErrorCode. In the implementation shown, a null
 * item with Success means an unsupported device or a reply with no device type.
 */
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer;
using QuareVel.InstrumentManagement.Model.Platform.Sentiero;
using QuareVel.Infrastructure.Annotations;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.JALROVEX.Services.Contracts.DeviceManagement
{
    public interface IProvideDeviceInformationService
    {
        #region methods

        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "get", Justification = "Reviewed.")]
        Task<Tuple<ExtendedInstrumentInformation, DeviceErrorCode>> TryGetAsync(
            ICommunicationChannelService communicationChannelService, 
            CancellationToken cancellationToken);

        #endregion
    }
}
