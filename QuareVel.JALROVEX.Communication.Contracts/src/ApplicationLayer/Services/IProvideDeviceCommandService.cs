/*
 * Maps a command string to a DeviceCommand through its single Get method.
 */
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using System.Diagnostics.CodeAnalysis;

namespace QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;

public interface IProvideDeviceCommandService
{
    DeviceCommand Get(string commandText);
}
