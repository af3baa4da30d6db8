/*
 * Creates exceptions of a requested type through Activator, optionally switching the culture
 * around the constructor call; all three CreateException overloads funnel into Create with their
 * arguments.
 */
namespace QuareVel.Infrastructure.ExceptionManagement.Services {
    using System;
    using System.Globalization;
    using QuareVel.Infrastructure.Culture.Contracts.Services;
    using QuareVel.Infrastructure.ExceptionManagement.Contracts.Services;


    /// <summary>
    /// Creates exceptions through their public constructors. When a culture manager is set, the
    /// exception is created under CultureOfSystemException, so framework messages come in that
    /// culture, and the UI culture is restored afterwards.
    /// </summary>
    public class ExceptionFactory : IExceptionFactory {
        /// <summary>
        /// Lazy's default thread-safe mode builds the shared instance once, on first access.
        /// </summary>
        private static readonly Lazy<ExceptionFactory> LazyInstance = new Lazy<ExceptionFactory>(() => new ExceptionFactory());

        public static ExceptionFactory Instance => LazyInstance.Value;

        public CultureInfo CultureOfSystemException { get; set; } = CultureInfo.InvariantCulture;

        public ICultureManager CultureManager { get; set; }

        public T CreateException<T>() where T : Exception {
            return Create<T>();
        }

        public T CreateException<T>(string message) where T : Exception {
            return Create<T>(message);
        }

        public T CreateException<T>(string message, Exception innerException) where T : Exception {
            return Create<T>(message, innerException);
        }

        private T Create<T>(params object[] arguments) where T : Exception {
            // Read once so the same manager switches and restores the culture even if the property
            // changes meanwhile.
            var cultureManager = CultureManager;
            var previousCulture = cultureManager?.GetCurrentUICulture();
            try {
                if (cultureManager != null && CultureOfSystemException != null) {
                    cultureManager.SetCulture(CultureOfSystemException);
                }

                // Activator picks the public constructor matching the arguments; if T has none,
                // MissingMethodException is thrown and the culture is still restored.
                return (T)Activator.CreateInstance(typeof(T), arguments);
            }
            finally {
                // Restores only when a manager returned a previous culture; with no manager
                // nothing was switched.
                if (previousCulture != null) {
                    cultureManager.SetCulture(previousCulture);
                }
            }
        }
    }
}
