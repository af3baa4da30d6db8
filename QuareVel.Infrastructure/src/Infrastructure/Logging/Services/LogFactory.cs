using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Logger.Contracts.Model;
using QuareVel.ResourceFiles;

namespace QuareVel.Infrastructure.Logging.Services
{
    /// <summary>
    /// Factory of logging services.
    /// </summary>
    public class LogFactory
    {
        #region Fields

        /// <summary>
        /// Logger inventory.
        /// </summary>
        private readonly Dictionary<string, ILogger> _loggerInventory;
        /// <summary>
        /// Set before the first Create call to choose the logger implementation; NoOpLoggerService
        /// is used if it is still null then.
        /// </summary>
        private Type _logApplication;
        #endregion

        #region Properties

        /// <summary>
        /// Gets the LogFactory instance.
        /// </summary>
        public static LogFactory Instance { get; private set; }

        /// <summary>
        /// Gets or sets the type of the log application.
        /// </summary>
        /// <value>
        /// The log application.
        /// </value>
        public Type LogApplication
        {
            get { return _logApplication; }
            set { _logApplication = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes the <see cref="LogFactory"/> class.
        /// </summary>
        static LogFactory()
        {
            Instance = new LogFactory();
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="LogFactory"/> class from being created.
        /// </summary>
        private LogFactory()
        {
            _loggerInventory = new Dictionary<string, ILogger>();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Creates an instance of a logger specified by the given name.
        /// </summary>
        /// <remarks>
        /// If for this name the logger already was requested, the existing instance is returned.
        /// </remarks>
        /// <param name="loggerName">Name of the logger. </param>
        /// <returns>Instance of the logger.</returns>
        public ILogger Create([Localizable(false)] string loggerName)
        {
            // Loggers created through this overload get an empty revision id.
            return Create(loggerName, string.Empty);
        }

        /// <summary>
        /// Creates an instance of a logger specified by the given name and a revision-id.
        /// </summary>
        /// <remarks>
        /// If for this name the logger already was requested, the existing instance is returned.
        /// </remarks>
        /// <param name="loggerName">Name of the logger</param>
        /// <param name="revisionId">The revision id</param>
        /// <returns>Instance of the logger</returns>
        public ILogger Create(string loggerName,
                              [Localizable(false)] string revisionId)
        {
            // remove generic specification `1  
            // e. g. System.Collections.Generic.List`1  -->  System.Collections.Generic.List
            var backTickIndex = loggerName.IndexOf("`1", StringComparison.Ordinal);
            // Only "`1" is removed; "`2" and higher arities are kept. Index 0 is skipped because
            // only a match after the start counts.
            if (backTickIndex > 0)
            {
                loggerName = loggerName.Substring(0, backTickIndex);
            }

            ILogger returnLogger = null;

            // The fallback is fixed at the first Create; from then on this field is never null.
            if (_logApplication == null)
            {
                _logApplication = typeof(NoOpLoggerService);
            }

            // Cached loggers are returned regardless of revisionId, so a later revision id for the
            // same name is ignored. Access to the dictionary is locked; if concurrent first calls
            // both create a logger, the one cached first is returned to both.
            lock (_loggerInventory)
            {
                _loggerInventory.TryGetValue(loggerName, out returnLogger);
            }

            if (returnLogger == null)
            {
                try
                {
                    // instantiate current logging service.
                    Type[] monParams = { typeof(string) };
                    // A constructor taking the logger name is preferred; otherwise the
                    // parameterless constructor is used.
                    var constructorInfo = _logApplication.GetConstructor(monParams);

                    object der;
                    if (constructorInfo != null)
                    {
                        var parameters = new object[] { loggerName };
                        der = constructorInfo.Invoke(parameters);
                    }
                    else
                    {
                        der = Activator.CreateInstance(_logApplication);
                    }

                    if (der == null)
                    {
                        throw new LoggerCreateException(Resources.LogFactory_LoggerCreationFailure);
                    }

                    // A type that does not implement ILogger throws LoggerCreateException; only
                    // the listed exception types are wrapped, others pass through unchanged.
                    if (!(der is ILogger))
                    {
                        throw new LoggerCreateException(
                            string.Format(Resources.ImplementILoggerException,
                                          _logApplication));
                    }

                    returnLogger = der as ILogger;
                }
                catch (Exception ex)
                    when (ex is ArgumentException || ex is NotSupportedException ||
                          ex is TargetInvocationException || ex is MethodAccessException ||
                          ex is MissingMethodException || ex is MemberAccessException ||
                          ex is System.Runtime.InteropServices.InvalidComObjectException ||
                          ex is System.Runtime.InteropServices.COMException || ex is TypeLoadException)
                {
                    throw new LoggerCreateException(string.Empty, ex);
                }

                // Loggers with an empty name are never cached, so each call creates a new
                // instance.
                if (!string.IsNullOrEmpty(loggerName))
                {
                    if (returnLogger != null)
                    {
                        returnLogger.RevisionId = revisionId;
                        lock (_loggerInventory)
                        {
                            ILogger existingLogger;
                            if (_loggerInventory.TryGetValue(loggerName, out existingLogger))
                            {
                                returnLogger = existingLogger;
                            }
                            else
                            {
                                _loggerInventory.Add(loggerName, returnLogger);
                            }
                        }
                    }
                }
            }

            return returnLogger;
        }

        /// <summary>
        /// Creates an instance of a logger and uses the calling type as logger name.
        /// </summary>
        /// <remarks>
        /// If for the name of the calling type the logger already was requested, the existing instance is returned.
        /// </remarks>
        /// <param name="requestedClass">Type of the requested class.</param>
        /// <returns>
        /// Instance of the <see cref="ILogger" />.
        /// </returns>
        /// <exception cref="LoggerCreateException">
        /// Thrown when instance of current logging service could not be created
        /// </exception>
        public ILogger Create(Type requestedClass)
        {
            // FullName is null for generic parameter types, so Name is used instead.
            var loggerName = string.IsNullOrEmpty(requestedClass.FullName)
                                 ? requestedClass.Name
                                 : requestedClass.FullName;

            return Create(loggerName, string.Empty);
        }

        /// <summary>
        /// Creates an instance of a logger by using the calling type as logger name and a revision id.        
        /// </summary>
        /// <remarks>
        /// If for this name the logger already was requested, the existing instance is returned.
        /// </remarks>
        /// <param name="requestedClass">Type of the requested class.</param>
        /// <param name="revisionId">The revision id.</param>
        /// <returns>Instance of the logger</returns>
        public ILogger Create(Type requestedClass,
                              [Localizable(false)] string revisionId)
        {
            var loggerName = string.IsNullOrEmpty(requestedClass.FullName)
                                 ? requestedClass.Name
                                 : requestedClass.FullName;
            
            return Create(loggerName, revisionId);
        }
        #endregion
    }
}
