/*
 * Builds a QDockSystemInformation by sending up to three receiving commands to the docking station
 * through IExecuteDsCommandService and parsing their ASCII replies. Each step runs only if the one
 * before it succeeded. Detection sets IsConnected, the "v" reply sets BridgeWareVersion, and only
 * a bridge version of at least 212 unlocks the "c" query for the print and package bundle
 * versions. A failed command, an empty reply, an unparsable value or an exception ends the
 * sequence early, and the partly filled object is returned instead of an error. The synchronous
 * and asynchronous methods run the same steps in the same order and differ only in how the
 * commands are awaited.
 */
namespace QuareVel.JALROVEX.DockServices.DockingStationManagement
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;
    using QuareVel.JALROVEX.DockServices.Contracts.Model;
    using QuareVel.JALROVEX.DockServices.Contracts.Services.DockingStationManagement;
    using QuareVel.JALROVEX.DockServices.Model;
    using QuareVel.JALROVEX.DockServices.Model.DsCommandManagement;
    using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;
    using QuareVel.Logger.Contracts.Services;

    internal class DockingStationInformationService : IProvideDockingStationInformationService
    {
        private readonly ILogger _logger;
        private readonly IExecuteDsCommandService _dsCommandExecutionService;

        /// <summary>
        /// The version of the docking station, for which the <see cref="GetQDockVersionInformationCommand"/> is supported.
        /// </summary>
        private const int GetQDockVersionInformationCommandVersionSupport = 212;

        /// <summary>
        /// Identifies if the information about the installed packages is available.
        /// </summary>
        private const string PackageVersionInformationString = "PACKAGES";

        /// <summary>
        /// Each of these properties builds a new command object on every access. The three commands
        /// differ only in their command text and log description, and all pass the same 5000
        /// argument.
        /// </summary>
        private DsReceivingCommand DetectQDockCommand => new("i", "Detecting docking station for QScreen ...", 5000);
        private DsReceivingCommand GetQDockBridgeWareVersionCommand => new("v", "Querying QDock bridge software version...", 5000);
        private DsReceivingCommand GetQDockVersionInformationCommand => new("c", "Querying QDock software version information...", 5000);

        /// <summary>
        /// Initializes a new instance of the <see cref="DockingStationInformationService"/> class.
        /// </summary>
        /// <param name="logFactoryService">Allows to create a logger instance.</param>
        /// <param name="dsCommandExecutionService">The service allowing to execute DS commands.</param>
        /// <exception cref="ArgumentNullException">This exception occurs if any <c>null</c> constructor parameter is specified.</exception>
        public DockingStationInformationService(ILogFactoryService logFactoryService, IExecuteDsCommandService dsCommandExecutionService)
        {
            // The factory is checked but not stored, because only the logger it creates is kept. A
            // null factory must therefore be rejected before Create is called on it.
            if (logFactoryService is null) throw new ArgumentNullException(nameof(logFactoryService));
            _dsCommandExecutionService = dsCommandExecutionService ?? throw new ArgumentNullException(nameof(dsCommandExecutionService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <inheritdoc />
        public IQDockSystemInformation GetDockingStationInformation(IAsagDeviceSynchronizationContext deviceSynchronizationContext)
        {
            // The object starts with every field at its default. Each early return below hands it
            // back as filled so far, so callers get partial information rather than an exception.
            var dockingStationInformation = new QDockSystemInformation();

            try
            {
                // In step one, a state other than Successfully, a null reply or an empty byte
                // array each return at once, with IsConnected left at its default.
                var (commandState, queryQDockResult) = this._dsCommandExecutionService.Execute(deviceSynchronizationContext, DetectQDockCommand);
                if (commandState != DsCommandState.Successfully || queryQDockResult is null || !queryQDockResult.Any()) return dockingStationInformation;
                // ASCII decoding turns any byte above 127 into '?'. A reply that lacks the
                // case-sensitive text "QDockBridge" is treated as no docking station.
                var qDockResultString = Encoding.ASCII.GetString(queryQDockResult);
                if (!qDockResultString.Contains("QDockBridge")) return dockingStationInformation;

                dockingStationInformation.IsConnected = true;
            }
            catch (Exception exception)
            {
                // The exception is logged, not rethrown, and the result then holds no values set
                // by this method.
                this._logger.Error(exception, "Failure while detecting QDock.");
                return dockingStationInformation;
            }

            try
            {
                // Step two runs only after the station has been detected in step one.
                var (commandState, responseQDockBridgeWareVersionResult) = this._dsCommandExecutionService.Execute(deviceSynchronizationContext, GetQDockBridgeWareVersionCommand);
                if (commandState != DsCommandState.Successfully || responseQDockBridgeWareVersionResult is null || !responseQDockBridgeWareVersionResult.Any()) return dockingStationInformation;
                var stringVersionResponse = Encoding.ASCII.GetString(responseQDockBridgeWareVersionResult);
                // The reply must contain "VERSION=" followed by digits. For a reply holding
                // "VERSION=212", group 1 is "212" and BridgeWareVersion becomes 212. A digit run
                // too long for an int fails TryParse, and the method returns with the version
                // unset.
                var stringVersionMatch = Regex.Match(stringVersionResponse, @"VERSION=(\d+)");
                if (!(stringVersionMatch.Success && int.TryParse(stringVersionMatch.Groups[1].ToString(), out var version))) return dockingStationInformation;

                dockingStationInformation.BridgeWareVersion = version;
            }
            catch (Exception exception)
            {
                this._logger.Error(exception, "Failure while getting QDock bridgeware version.");
                // IsConnected was already set to true in step one, so the returned object still
                // reports the detected station even though the version is missing.
                dockingStationInformation.IsConnected = true;
                return dockingStationInformation;
            }

            // The null case covers a version that was never parsed. With BridgeWareVersion 211 the
            // method stops here, and with 212 or higher it sends the "c" command.
            if (dockingStationInformation.BridgeWareVersion is null or < GetQDockVersionInformationCommandVersionSupport) return dockingStationInformation;

            // "c" command brings general information; especially the version number.
            try
            {
                var (commandState, responseGetQDockVersionInformationResult) = this._dsCommandExecutionService.Execute(deviceSynchronizationContext, GetQDockVersionInformationCommand);
                // If the "c" command fails, IsConnected and BridgeWareVersion keep the values
                // already set, and only DirectPrintVersion and PackagesBundleVersion stay empty.
                if (commandState != DsCommandState.Successfully || responseGetQDockVersionInformationResult is null || !responseGetQDockVersionInformationResult.Any()) return dockingStationInformation;

                var responseGetQDockVersionInformationString = Encoding.ASCII.GetString(responseGetQDockVersionInformationResult);
                // Regex.Match returns the first "VERSION=" followed by digits in the text. Suppose
                // the "v" reply gave 212 and this reply gives 213: the mismatch is logged, and
                // neither the print nor the package version is read. If no VERSION value is found
                // at all, this check is skipped and parsing goes on.
                var versionMatch = Regex.Match(responseGetQDockVersionInformationString, @"VERSION=(\d+)");
                if (versionMatch.Success && int.TryParse(versionMatch.Groups[1].ToString(), out var version))
                {
                    if (dockingStationInformation.BridgeWareVersion != version)
                    {
                        _logger.Error($"Connected QDock delivers bridgeware version \"{dockingStationInformation.BridgeWareVersion}\" but verifcation reported \"{version}\".");
                        return dockingStationInformation;
                    }
                }

                // PRINTVERSION and PACKAGES are optional. Each one is set only when it is present
                // and parses as an int, and a missing one leaves its property unset without ending
                // the method.
                var printVersionMatch = Regex.Match(responseGetQDockVersionInformationString, @"PRINTVERSION=(\d+)");
                if (printVersionMatch.Success && int.TryParse(printVersionMatch.Groups[1].ToString(), out var printVersion))
                {
                    dockingStationInformation.DirectPrintVersion = printVersion;
                }

                var packageVersionMatch = Regex.Match(responseGetQDockVersionInformationString, @"PACKAGES=(\d+)");
                if (packageVersionMatch.Success && int.TryParse(packageVersionMatch.Groups[1].ToString(), out var packageVersion))
                {
                    dockingStationInformation.PackagesBundleVersion = packageVersion;
                }
            }
            catch (Exception exception)
            {
                // The connection flag and bridge version found earlier are kept in the returned
                // object.
                this._logger.Error(exception, "Failure while getting QDock version information.");
                return dockingStationInformation;
            }

            // This return is reached after all three steps ran, and the print and package versions
            // may still be unset.
            return dockingStationInformation;
        }

        /// <inheritdoc />
        [SuppressMessage("Design", "MA0040:Flow the cancellation token", Justification = "The method is only called within another cancellable method.")]
        public async Task<IQDockSystemInformation> GetDockingStationInformationAsync(IAsagDeviceSynchronizationContext deviceSynchronizationContext, CancellationToken cancellationToken)
        {
            var dockingStationInformation = new QDockSystemInformation();

            try
            {
                // This is the same detection as in the synchronous method. The caller's token goes
                // to each ExecuteAsync call, and ConfigureAwait(false) lets continuations run
                // without the captured context.
                var (commandState, queryQDockResult) = await this._dsCommandExecutionService.ExecuteAsync(deviceSynchronizationContext, DetectQDockCommand, cancellationToken).ConfigureAwait(false);
                if (commandState != DsCommandState.Successfully || queryQDockResult is null || !queryQDockResult.Any()) return dockingStationInformation;
                var qDockResultString = Encoding.ASCII.GetString(queryQDockResult);
                if (!qDockResultString.Contains("QDockBridge")) return dockingStationInformation;

                dockingStationInformation.IsConnected = true;
            }
            catch (Exception exception)
            {
                // Because catch (Exception) also catches OperationCanceledException, a cancelled
                // command is logged here and the partial result is returned, so the cancellation
                // does not propagate.
                this._logger.Error(exception, "Failure while detecting QDock.");
                return dockingStationInformation;
            }

            try
            {
                var (commandState, responseQDockBridgeWareVersionResult) = await this._dsCommandExecutionService.ExecuteAsync(deviceSynchronizationContext, GetQDockBridgeWareVersionCommand, cancellationToken).ConfigureAwait(false);
                if (commandState != DsCommandState.Successfully || responseQDockBridgeWareVersionResult is null || !responseQDockBridgeWareVersionResult.Any()) return dockingStationInformation;
                var stringVersionResponse = Encoding.ASCII.GetString(responseQDockBridgeWareVersionResult);
                var stringVersionMatch = Regex.Match(stringVersionResponse, @"VERSION=(\d+)");
                if (!(stringVersionMatch.Success && int.TryParse(stringVersionMatch.Groups[1].ToString(), out var version))) return dockingStationInformation;

                dockingStationInformation.BridgeWareVersion = version;
            }
            catch (Exception exception)
            {
                this._logger.Error(exception, "Failure while getting QDock version information (async).");
                // Step one has already set IsConnected to true, so the result reports a connected
                // station without a bridge version.
                dockingStationInformation.IsConnected = true;
                return dockingStationInformation;
            }

            // This uses the same threshold as the synchronous method, so bridge versions below 212
            // or a missing version skip the "c" query.
            if (dockingStationInformation.BridgeWareVersion is null or < GetQDockVersionInformationCommandVersionSupport) return dockingStationInformation;

            // "c" command brings general information; especially the version number.
            try
            {
                // A failure at this point, including cancellation, keeps the connection flag and
                // bridge version that were already found.
                var (commandState, responseGetQDockVersionInformationResult) = await this._dsCommandExecutionService.ExecuteAsync(deviceSynchronizationContext, GetQDockVersionInformationCommand, cancellationToken).ConfigureAwait(false);
                if (commandState != DsCommandState.Successfully || responseGetQDockVersionInformationResult is null || !responseGetQDockVersionInformationResult.Any()) return dockingStationInformation;

                var responseGetQDockVersionInformationString = Encoding.ASCII.GetString(responseGetQDockVersionInformationResult);
                // This consistency check works like the synchronous one. A differing VERSION value
                // ends the method before the print and package versions are parsed.
                var versionMatch = Regex.Match(responseGetQDockVersionInformationString, @"VERSION=(\d+)");
                if (versionMatch.Success && int.TryParse(versionMatch.Groups[1].ToString(), out var version))
                {
                    if (dockingStationInformation.BridgeWareVersion != version)
                    {
                        _logger.Error($"Connected QDock delivers bridgeware version \"{dockingStationInformation.BridgeWareVersion}\" but verifcation reported \"{version}\" (async).");
                        return dockingStationInformation;
                    }
                }

                var printVersionMatch = Regex.Match(responseGetQDockVersionInformationString, @"PRINTVERSION=(\d+)");
                if (printVersionMatch.Success && int.TryParse(printVersionMatch.Groups[1].ToString(), out var printVersion))
                {
                    dockingStationInformation.DirectPrintVersion = printVersion;
                }

                // The PACKAGES value is optional, and a reply without it leaves
                // PackagesBundleVersion unset.
                var packageVersionMatch = Regex.Match(responseGetQDockVersionInformationString, @"PACKAGES=(\d+)");
                if (packageVersionMatch.Success && int.TryParse(packageVersionMatch.Groups[1].ToString(), out var packageVersion))
                {
                    dockingStationInformation.PackagesBundleVersion = packageVersion;
                }
            }
            catch (Exception exception)
            {
                this._logger.Error(exception, "Failure while getting QDock bridgeware version.");
                return dockingStationInformation;
            }

            return dockingStationInformation;
        }
    }
}
