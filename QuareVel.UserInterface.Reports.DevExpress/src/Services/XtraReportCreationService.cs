/*
 * Creates report instances described by a ReportParameterSet. It reads the ReportInformation
 * stored under a fixed parameter key, opens a new container lifetime scope, resolves the report
 * type in it, hands the report the parameter set and casts it to the requested type. The scope of
 * each report created successfully is stored under the report's hash code, so the dependencies
 * resolved for that report live as long as this service. Dispose releases all those scopes
 * together. The async variant runs the same creation on a thread pool thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Model;

namespace QuareVel.UserInterface.Reports.DevExpress.Services
{
    public class XtraReportCreationService : IProvideReportCreationService, IDisposable
    {
        private readonly ILogger _logger;
        private readonly ITypeResolverService _typeResolverService;
        /// <summary>
        /// Maps a created report's hash code to the lifetime scope it was resolved from; additions
        /// are guarded by a lock.
        /// </summary>
        private readonly Dictionary<int, ITypeResolverService> _reportLifetimeScopes;

        private bool _isDisposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="XtraReportCreationService" /> class.
        /// </summary>
        /// <param name="logFactoryService">The log factory service.</param>
        /// <param name="typeResolverService">The type resolver service.</param>
        public XtraReportCreationService(ILogFactoryService logFactoryService, ITypeResolverService typeResolverService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
            _logger = logFactoryService.Create(Constants.LoggerName);
            _reportLifetimeScopes = new Dictionary<int, ITypeResolverService>();
        }

        /// <summary>
        /// Despite its name, this throws when the report information parameter is missing; other
        /// failures are logged and return null.
        /// </summary>
        public T TryCreate<T>(ReportParameterSet reportParameterSet)
            where T : class
        {
            return TryCreateInternal<T>(reportParameterSet);
        }

        public async Task<T> TryCreateAsync<T>(ReportParameterSet reportParameterSet, CancellationToken cancellationToken) 
            where T : class
        {
            // The token is passed to Task.Run, so it can only stop the work from starting; a
            // creation that is already running is not interrupted.
            var reportInstance = await Task.Run(() =>
            {
                return TryCreateInternal<T>(reportParameterSet);
            }, cancellationToken);

            return reportInstance;

        }

        private T TryCreateInternal<T>(ReportParameterSet reportParameterSet)
            where T : class
        {
            if (!reportParameterSet.TryGetComplexValue(
                    Signatures.ReportParameterReportInformation,
                    out ReportInformation reportInformation))
            {
                // A missing or unreadable report information parameter ends creation with an
                // ApplicationException instead of a null result.
                throw new ApplicationException("There was an error while creating an instance of the requested report.");
            }

            // Each call opens its own scope, so every report gets its own set of scoped
            // dependencies.
            var typeResolverService = _typeResolverService.CreateLifetimeScope("TryCreateInternal");

            if (!typeResolverService.IsResolvable(reportInformation.Type))
            {
                _logger.Error($"The requested report {reportInformation.ReportName} can't be created since type {reportInformation.Type} can't be resolved.");
                return default(T);
            }

            // Only reports that implement IAcceptReportParameterSet are accepted. The parameter
            // set is assigned before the cast to T is checked.
            if (typeResolverService.Resolve(reportInformation.Type) is IAcceptReportParameterSet report)
            {
                report.ReportParameterSet = reportParameterSet;
            }
            else
            {
                _logger.Error($"The requested report {reportInformation.ReportName} can't be created.");
                return default(T);
            }

            if (!(report is T reportInstance))
            {
                _logger.Error($"The requested report {reportInformation.ReportName} can't be converted to {typeof(T)}.");
                return default(T);
            }

            // A lock is used because TryCreateAsync can run several creations at once on pool
            // threads.
            lock (_reportLifetimeScopes)
            {
                // Dictionary.Add throws ArgumentException if an entry with the same hash code is
                // already stored.
                _reportLifetimeScopes.Add(report.GetHashCode(), typeResolverService);
            }

            return reportInstance;
        }

        #region IDisposable Support

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Repeated Dispose calls return here and do nothing more.
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                // Each stored scope is disposed, and with it the report dependencies resolved from
                // that scope.
                foreach (var typeResolver in _reportLifetimeScopes.Values)
                {
                    typeResolver?.Dispose();
                }
            }

            _isDisposed = true;
        }

        #endregion
    }
}
