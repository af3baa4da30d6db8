using System.ComponentModel;

namespace QuareVel.JALROVEX.DockServices.Model.DsCommandManagement
{
    /// <summary>
    ///     Represents a command to create and send to the docking station.
    /// </summary>
    internal class DsSendingCommand :  DsCommandBase
    {
        #region Properites
        /// <summary>
        /// Gets the character to receive as acknowledge.
        /// </summary>
        public char CommandExecutionAcknowledge { get; }
        
        /// <summary>
        /// Gets or Sets the timeout in milliseconds to receive acknowledgement byte.
        /// </summary>
        public ushort AcknowledgeTimeoutMs { get; set; }
        
        /// <summary>
        /// Gets or Sets the count of retransmissions of the command with same parameter up to <see cref="AcknowledgeTimeoutMs"/> ms.
        /// </summary>
        public int PackageRetransmissions { get; set; }
        
        /// <summary>
        /// The size of the sendin package.
        /// </summary>
        public int PackageSizeBytes { get; }
        #endregion

        #region Construction
        /// <summary>
        /// Initializes a sending command for the docking station.
        /// </summary>
        /// <param name="command">The command text to provide to the docking station.</param>
        /// <param name="commandDescription">The description of the command to execute.</param>
        private DsSendingCommand(string command, string commandDescription) : base(command, commandDescription)
        {
            // Every sending command waits up to 5000 ms for its acknowledgement unless a caller
            // changes it.
            AcknowledgeTimeoutMs = 5000;
        }

        /// <summary>
        /// Initializes a sending command for the docking station.
        /// </summary>
        /// <param name="command">The command text to provide to the docking station.</param>
        /// <param name="commandExecutionAcknowledge">The character to wait for, being a result of command execution.</param>
        /// <param name="commandDescription">The description of the command to execute.</param>
        /// <param name="packageSizeByte">The send package size.</param>
        /// <param name="packageRetransmissions">The count of package retransmission.</param>
        public DsSendingCommand([Localizable(false)] string command,
                                char commandExecutionAcknowledge,
                                [Localizable(false)] string commandDescription,
                                int packageSizeByte = 512,
                                int packageRetransmissions = 15) : this(command, commandDescription)
        {
            // The acknowledge character is the reply that marks the command as executed, e.g. '.'
            // for the upload commands.
            CommandExecutionAcknowledge = commandExecutionAcknowledge;
            // The package size also sets the chunk size used for uploads, 512 bytes by default.
            PackageSizeBytes = packageSizeByte;
            // With the default of 15, a chunk may fail 15 times in a row; the 16th consecutive
            // failure aborts the upload.
            PackageRetransmissions = packageRetransmissions;
        }
        #endregion
    }
}
