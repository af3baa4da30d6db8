using System.ComponentModel;

namespace QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model
{
    /// <summary>
    /// One instrument command with its code, direction, timeouts and payload buffers. A new instance
    /// is built on every DeviceCommands property access.
    /// </summary>
    public class DeviceCommand
    {
        private int _blockSize;

        private DeviceCommand()
        {
            ReceivedPayloadData = new List<byte>();
            WaitPeriodAfterExecution = 0;
            // Timeouts are in milliseconds.
            FirstAcknowledgeTimeout = 5000;
            AcknowledgeTimeout = 5000;
            LastAcknowledgeTimeout = AcknowledgeTimeout;
            MaximumNumberOfPackageRetransmissions = 1;
            BlockSize = 4096;
            DeviceRawDataPayLoad = new List<byte>();
            ExecutionState = DeviceCommandState.Unknown;
        }

        /// <summary>
        /// A null, empty or whitespace command throws ArgumentNullException.
        /// </summary>
        public DeviceCommand([Localizable(false)] string command, DeviceCommandType commandType) : this()
        {
            if (string.IsNullOrWhiteSpace(command))
            {
                throw new ArgumentNullException(nameof(command));
            }

            ExecutionCommand = command;
            ExecutionCommandType = commandType;
        }

        public DeviceCommand(string commandText, string calledMethod, [Localizable(false)] string command,
                             DeviceCommandType commandType) : this(command, commandType)
        {
            Name = commandText;
            ActionDescription = calledMethod;
        }

        public string Name { get; private set; }

        public string ActionDescription { get; private set; }

        public ushort WaitPeriodAfterExecution { get; set; }

        public ushort AcknowledgeTimeout { get; set; }

        public ushort FirstAcknowledgeTimeout { get; set; }

        public int LastAcknowledgeTimeout { get; set; }

        public string ExecutionCommand { get; protected set; }

        public DeviceCommandType ExecutionCommandType { get; protected set; }

        /// <summary>
        /// The payload is split into blocks and encrypted before sending.
        /// </summary>
        public bool IsPayLoadEncrypted { get; set; }

        public List<byte> DeviceRawDataPayLoad { get; set; }

        /// <summary>
        /// Zero or negative values are ignored and the previous size is kept.
        /// </summary>
        public int BlockSize
        {
            get => _blockSize;
            set
            {
                if (value > 0)
                {
                    _blockSize = value;
                }
            }
        }

        public DeviceCommandState ExecutionState { get; set; }

        public List<byte> ReceivedPayloadData { get; set; }

        public int MaximumNumberOfPackageRetransmissions { get; set; }
    }

    public class DeviceCommandEventArgs
    {
        public DeviceCommandEventArgs(DeviceCommand deviceCommand)
        {
            DeviceCommand = deviceCommand ?? throw new ArgumentNullException(nameof(deviceCommand));
        }

        public DeviceCommand DeviceCommand { get; private set; }
    }
}
