/*
 * Maps a command text received from the device to a known device command: only an exact match with
 * the print-request command's execution text yields a command, and every other input, including
 * null or empty, yields null.
 */
using System;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;

namespace QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement.Services
{
    /// <summary>
    /// Default service to provide device commands.
    /// </summary>
    internal class DeviceCommandProviderService : IProvideDeviceCommandService
    {
        public DeviceCommand? Get(string commandText)
        {
            if (string.IsNullOrEmpty(commandText))
            {
                return null;
            }

            // Ordinal comparison, so any difference in case or whitespace means no match.
            if (string.Compare(commandText, DeviceCommands.HandlePrintRequest.ExecutionCommand, StringComparison.Ordinal) == 0)
            {
                return DeviceCommands.HandlePrintRequest;
            }

            return null;
        }
    }
}
