using QuareVel.JALROVEX.DockServices.Contracts.Model;

namespace QuareVel.JALROVEX.DockServices.Model
{
    /// <summary>
    ///     Represents information about the docking station system.
    /// </summary>
    public class QDockSystemInformation : IQDockSystemInformation
    {
        /// <summary>
        ///     Represents the connection state of the docking station.
        /// </summary>
        /// <value>true, if the docking station is connected, otherwise false.</value>
        public bool IsConnected { get; set; }

        /// <summary>
        ///     Represents the current version of the bridge software.
        /// </summary>
        public int? BridgeWareVersion { get; set; }

        /// <summary>
        ///     Represents the current version of the direct print software if any.
        /// </summary>
        public int? DirectPrintVersion { get; set; }

        /// <summary>
        ///     Represents the current version of the packages bundle.
        /// </summary>
        public int? PackagesBundleVersion { get; set; }
    }
}
