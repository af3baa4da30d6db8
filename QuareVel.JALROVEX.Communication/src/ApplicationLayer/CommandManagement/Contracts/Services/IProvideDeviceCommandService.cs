/*
 * Contract for looking up a device command from non-null command text; the result may be null.
 */
using QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement.Model;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement.Contracts.Services
{
    public interface IProvideDeviceCommandService
    {
        [CanBeNull] DeviceCommand Get([NotNull] string commandText);
    }

}
