namespace QuareVel.JALROVEX.DeviceServices.Model
{
    /// <summary>
    /// Represents the configuration settings for executing device commands. This class includes
    /// properties to configure heartbeat intervals and buffer times for device command execution.
    /// </summary>
    public class DeviceCommandExecutionConfiguration
    {
        #region Properties

        /// <summary>
        /// Gets or sets the heartbeat interval in milliseconds for execution of common device commands.
        /// This defines how frequently the system sends heartbeat signals during the execution
        /// of standard device commands. The default value is 4000 milliseconds.
        /// </summary>
        public int DeviceProcessingHeartbeatMs { get; set; }

        /// <summary>
        /// Gets or sets the time buffer in milliseconds to account for communication delays for common commands execution.
        /// This property provides an additional buffer time to accommodate 
        /// latency in message delivery, ensuring smoother communication. The default value is 500 milliseconds.
        /// </summary>
        public int DeviceProcessingHeartbeatBufferMs { get; set; }

        #endregion Properties



        #region ConfigurationParameters

        /// <summary>
        /// The defaults are a 4000 ms heartbeat plus 500 ms buffer, so a command may wait about
        /// 4500 ms between heartbeats before it counts as late.
        /// </summary>
        public DeviceCommandExecutionConfiguration()
        {
            DeviceProcessingHeartbeatMs = 4000;
            DeviceProcessingHeartbeatBufferMs = 500;
        }

        #endregion ConfigurationParameters
    }
}
