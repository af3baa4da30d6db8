using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JetBrains.Annotations;

namespace QuareVel.JALROVEX.DockServices.Model.DsCommandManagement
{
    /// <summary>
    ///     Represents a base for commands send to the docking station.
    /// </summary>
    internal abstract class DsCommandBase
    {
        #region Properties

        /// <summary>
        ///     Gets the command of the command request.
        /// </summary>
        /// <remarks>
        ///     The command always contains the PROMPT string.
        /// </remarks>
        public string ExecutionCommand { get; }

        /// <summary>
        ///     Gets the description of the command.
        /// </summary>
        public string CommandDescription { get; }

        /// <summary>
        ///     Gets the raw payload data to send with the command.
        /// </summary>
        /// <remarks>
        ///     The raw data is written as is with no additional bytes added.
        /// </remarks>
        public List<byte> RawDataPayLoad { get; }
        #endregion

        #region Construction

        /// <summary>
        ///     Initializes the command with command and command description.
        /// </summary>
        /// <param name="command">The command to execute.</param>
        /// <param name="commandDescription">The description of command to execute.</param>
        protected DsCommandBase(string command, string commandDescription)
        {
            // The command is checked before anything else so the prompt is never prefixed to null.
            if (command == null)
            {
                throw new ArgumentNullException(nameof(command));
            }

            CommandDescription = commandDescription ?? throw new ArgumentNullException(nameof(commandDescription));

            // The prompt is prepended here, so callers pass only the bare command letter, e.g. "u"
            // becomes "DSCMD>u".
            ExecutionCommand = Constants.DsCommandPrompt + command;
            RawDataPayLoad = new List<byte>();
            // The payload always starts with the ASCII prompt and command, and every parameter
            // added later is appended after it in call order.
            AddAsciiCommandParameterAsAsciiString(ExecutionCommand);
        }
        #endregion

        #region Methods
        public void AddAsciiCommandParameterAsAsciiString(string asciiValue)
        {
            // Empty or null strings add nothing rather than failing.
            if (string.IsNullOrEmpty(asciiValue))
            {
                return;
            }

            // Characters outside ASCII are encoded as '?' by Encoding.ASCII.
            RawDataPayLoad.AddRange(Encoding.ASCII.GetBytes(asciiValue));
        }

        public void AddCommandParametersAsByte(params byte[] additionalValues)
        {
            if (additionalValues is null || !additionalValues.Any())
            {
                return;
            }

            RawDataPayLoad.AddRange(additionalValues);
        }

        /// <summary>
        /// Every element of the segment is appended, including any zero padding added by the chunk
        /// service.
        /// </summary>
        public void AddCommandParameterAsByteArray(ArraySegment<byte> data)
        {
            foreach (var value in data)
            {
                RawDataPayLoad.Add(value);
            }
        }

        public void AddCommandParameterAsByteSpan(Span<byte> data)
        {
            foreach (var value in data)
            {
                RawDataPayLoad.Add(value);
            }
        }

        public void AddCommandParametersAsUInt16(params ushort[] additionalValues)
        {
            if (additionalValues is null || !additionalValues.Any())
            {
                return;
            }

            foreach (var additionalValue in additionalValues)
            {
                // BitConverter uses the machine's byte order, which is little-endian on the usual
                // .NET platforms, so 1 becomes 01 00.
                RawDataPayLoad.AddRange(BitConverter.GetBytes(additionalValue));
            }
        }

        public void AddCommandParametersAsInt32(params int[] additionalValues)
        {
            if (additionalValues is null || !additionalValues.Any())
            {
                return;
            }

            foreach (var additionalValue in additionalValues)
            {
                // Each value adds four bytes; e.g. (1000, 2, 512) appends twelve bytes.
                RawDataPayLoad.AddRange(BitConverter.GetBytes(additionalValue));
            }
        }
        #endregion
    }
}
