/*
 * Model for one device command: the command record carries its code, direction, display texts,
 * timeouts, block size, outgoing and received payload bytes and last execution state. The two
 * event-argument classes wrap a required command for handlers. Every public constructor chains to
 * the private one, so each command starts from the same defaults before its code and type are
 * assigned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement.Model
{
    public enum DeviceCommandState
    {
        Unknown = 0,

        SendingOut,

        SentOut,

        Acknowledged,

        NotAcknowledged,

        Performing,

        Performed,

        Failed,

        InstrumentAbort,

        Canceled,

        TransmissionError,

        TimedOut
    }

    public class DeviceCommand
    {
        private int _blockSize;

        /// <summary>
        /// Shared defaults, applied before the public constructors set code and type: 5000 ms
        /// acknowledge timeouts, retransmission limit 1, 4096-byte blocks, no wait after execution,
        /// empty payload lists and state Unknown.
        /// </summary>
        private DeviceCommand()
        {
            ReceivedPayloadData = new List<byte>();
            WaitPeriodAfterExecution = 0;
            FirstAcknowledgeTimeout = 5000;
            AcknoledgeTimeout = 5000;
            // Copies the value at this point, so changing AcknoledgeTimeout later leaves
            // LastAcknowledgeTimeout unchanged.
            LastAcknowledgeTimeout = AcknoledgeTimeout;
            MaximumNumberOfPackageRetransmissions = 1;
            BlockSize = 4096;
            DeviceRawDataPayLoad = new List<byte>();
            ExecutionState = DeviceCommandState.Unknown;
        }

        public DeviceCommand([NotNull] [Localizable(false)] string command, DeviceCommandType commandType) : this()
        {
            // Null, empty and whitespace-only codes are all rejected with ArgumentNullException.
            if (string.IsNullOrWhiteSpace(command))
            {
                throw new ArgumentNullException(nameof(command));
            }

            ExecutionCommand = command;
            ExecutionCommandType = commandType;
        }

        /// <summary>
        /// Name and description are not validated, so empty strings are accepted; only the code is
        /// checked by the chained constructor.
        /// </summary>
        public DeviceCommand(string name, string actionDescription, [Localizable(false)] string command,
                             DeviceCommandType commandType) : this(command, commandType)
        {
            Name = name;
            ActionDescription = actionDescription;
        }

        public Guid Id { get; protected set; }

        public string Name { get; private set; }

        public string ActionDescription { get; private set; }

        public ushort WaitPeriodAfterExecution { get; set; }

        public ushort AcknoledgeTimeout { get; set; }

        public ushort FirstAcknowledgeTimeout { get; set; }

        public int LastAcknowledgeTimeout { get; set; }

        public string ExecutionCommand { get; protected set; }

        public DeviceCommandType ExecutionCommandType { get; protected set; }

        public List<byte> DeviceRawDataPayLoad { get; set; }

        public int BlockSize
        {
            get => _blockSize;

            set
            {
                // Zero and negative values are ignored without error, and the previous size (4096
                // by default) stays in effect.
                if (value > 0)
                {
                    _blockSize = value;
                }
            }
        }

        public DeviceCommandState ExecutionState { get; set; }

        public List<byte> ReceivedPayloadData { get; set; }

        public int MaximumNumberOfPackageRetransmissions { get; set; }

        /// <summary>
        /// One-line log summary, e.g. Command: "X" [BCST], Timeouts 5000 ms / 5000 ms / 5000 ms,
        /// Command parameter length "0" bytes, Last state: "Unknown"; DeviceRawDataPayLoad must not
        /// be null here.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("Command: \"" + Name + "\" [" + ExecutionCommand + "], ");

            sb.Append($"Timeouts {FirstAcknowledgeTimeout} ms / {LastAcknowledgeTimeout} ms / {AcknoledgeTimeout} ms, ");
            sb.Append($"Command parameter length \"{DeviceRawDataPayLoad.Count}\" bytes, ");
            sb.Append($"Last state: \"{ExecutionState}\"");

            return sb.ToString();
        }
    }

    /// <summary>
    /// The constructor rejects a null command, so handlers can rely on DeviceCommand being set.
    /// </summary>
    public class DeviceCommandEventArgs
    {
        public DeviceCommandEventArgs([NotNull] DeviceCommand deviceCommand)
        {
            if (deviceCommand == null)
            {
                throw new ArgumentNullException();
            }

            DeviceCommand = deviceCommand;
        }

        public DeviceCommand DeviceCommand { get; private set; }
    }

    /// <summary>
    /// Same null-checked wrapper as DeviceCommandEventArgs, as a separate type.
    /// </summary>
    public class DeviceCommandReceivedEventArgs
    {
        public DeviceCommandReceivedEventArgs([NotNull] DeviceCommand deviceCommand)
        {
            if (deviceCommand == null)
            {
                throw new ArgumentNullException();
            }

            DeviceCommand = deviceCommand;
        }

        public DeviceCommand DeviceCommand { get; private set; }
    }
}
