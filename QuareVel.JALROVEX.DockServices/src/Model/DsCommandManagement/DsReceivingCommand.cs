using System.ComponentModel;

namespace QuareVel.JALROVEX.DockServices.Model.DsCommandManagement
{
    /// <summary>
    ///     Represents a command to create and send to the docking station.
    /// </summary>
    internal class DsReceivingCommand : DsCommandBase
    {
        #region Properties

        /// <summary>
        /// Gets the timeout of the receiving operation in milliseconds.
        /// </summary>
        /// <remarks>
        /// The default is set to 5000 milliseconds.
        /// </remarks>
        public int ReceiveTimeoutMs { get; }
        #endregion

        #region Construction
        /// <summary>
        /// Initializes a sending command for the docking station.
        /// </summary>
        /// <param name="command">The command text to provide to the docking station.</param>
        /// <param name="commandDescription">The description of the command to execute.</param>
        /// <param name="receiveTimeoutMs">The timeout of the receiving operation in milliseconds. </param>
        public DsReceivingCommand([Localizable(false)] string command, [Localizable(false)] string commandDescription, int receiveTimeoutMs = 5000) : base(command, commandDescription)
        {
            // The timeout is stored as given, so zero or negative values pass through unchecked.
            ReceiveTimeoutMs = receiveTimeoutMs;
        }
        #endregion

        
    }
}
