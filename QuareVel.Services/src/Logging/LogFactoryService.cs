/*
 * Creates loggers by name and caches them, so the same name returns the same instance. The logger
 * type is LogApplication; if that is unset on the first Create, it is copied from
 * FactoryDefaultLogApplication, which the constructor takes from the runtime type of a resolved
 * default logger. Instances are built by reflection outside the lock, and only the cache lookup
 * and insert are locked.
 */
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Model;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace QuareVel.Logging
{
	internal class LogFactoryService : ILogFactoryService
	{
		private readonly object _loggerCreationLocker = new object();
		private readonly Dictionary<string, ILogger> _loggerInventory;

		private Type _logApplication;

		public Type LogApplication
		{
			get { return _logApplication; }
			set { _logApplication = value; }
		}

		private Type _factoryDefaultLogApplication;
		public Type FactoryDefaultLogApplication
		{
			get { return _factoryDefaultLogApplication; }
			set { _factoryDefaultLogApplication = value; }
		}

		public LogFactoryService(ITypeResolverService typeResolverService)
		{
			_loggerInventory = new Dictionary<string, ILogger>();

			// The default logger is resolved only to read its runtime type. If it is not
			// resolvable, the default stays null, and Create throws InvalidOperationException
			// unless LogApplication was set beforehand.
			if (typeResolverService.IsResolvable<ILogger>(key: Signatures.FactoryDefaultSettings))
				_factoryDefaultLogApplication = typeResolverService.Resolve<ILogger>(key: Signatures.FactoryDefaultSettings).GetType();
		}

		public ILogger Create(string loggerName)
		{
			// Removes the generic arity suffix, so that "Repo`1[[...]]" becomes "Repo". The index
			// must be above zero, so a name that starts with "`1" keeps its full text.
			var subStringIndex = loggerName.IndexOf("`1", StringComparison.Ordinal);
			if (subStringIndex > 0)
				loggerName = loggerName.Substring(0, subStringIndex);

			if (null == LogApplication)
				LogApplication = FactoryDefaultLogApplication ?? throw new InvalidOperationException("LogFactory can't create a logger since there is no default logger type.");

			ILogger loggerInstance;
			lock (_loggerCreationLocker)
			{
				_loggerInventory.TryGetValue(loggerName, out loggerInstance);
			}

			if (loggerInstance == null)
			{
				try
				{
					// to create a logger an (un-) constructor with a parameter is needed.
					Type[] constructorParameterTypes = new Type[] { typeof(string) };
					// A constructor that takes a string is preferred and receives the logger name.
					// Without one, the parameterless constructor is used instead.
					ConstructorInfo constructorInfo = LogApplication?.GetConstructor(constructorParameterTypes);
					object instance = null;

					// check if there is an (un-) constructor with a parameter. So use this one for new intance creation
					if (constructorInfo != null)
					{
						object[] parameters = new object[] { loggerName };
						instance = constructorInfo.Invoke(parameters);
					}
					// otherwise create a instance with a parameterless constructor
					else if (LogApplication != null)
					{
						instance = Activator.CreateInstance(LogApplication);
					}

					if (instance == null)
					{
						throw new LoggerCreateException("Failure while creating the logger.");
					}

					if (!(instance is ILogger))
					{
						throw new LoggerCreateException($"The logger \"{LogApplication}\" contains a type which doesn't implement logger functionality.");
					}

					loggerInstance = instance as ILogger;
				}
				catch (Exception exc)
				{
					// Reflection and construction failures are wrapped in LoggerCreateException,
					// with the original exception kept as the inner exception; all other
					// exceptions are rethrown unchanged.
					if
					(
						exc is System.ArgumentException
						||
						exc is System.NotSupportedException
						||
						exc is System.Reflection.TargetInvocationException
						||
						exc is System.MethodAccessException
						||
						exc is System.MissingMethodException
						||
						exc is System.MemberAccessException
						||
						exc is System.Runtime.InteropServices.InvalidComObjectException
						||
						exc is System.Runtime.InteropServices.COMException
						||
						exc is System.TypeLoadException
					)
						throw new LoggerCreateException(String.Empty, exc);
					else
						throw;
				}

				// Empty names are never cached, so each such call creates a new instance.
				if (!string.IsNullOrEmpty(loggerName))
				{
					lock (_loggerCreationLocker)
					{
						// Another thread may have cached this name since the first lookup. The
						// cached logger wins and the one just built is discarded.
						if (_loggerInventory.TryGetValue(loggerName, out var cachedLog) && null != cachedLog)
						{
							loggerInstance = cachedLog;
						}
						else
						{
							_loggerInventory.Add(loggerName, loggerInstance);
						}
					}
				}
			}

			return loggerInstance;
		}

		public ILogger Create(Type requestedClass)
		{
			// FullName can be null, for example for a generic type parameter, so Name is used
			// instead. For List<int>, FullName contains "List`1[[...]]", which Create strips down
			// to "System.Collections.Generic.List".
			string loggerName = String.IsNullOrEmpty(requestedClass.FullName) ? requestedClass.Name : requestedClass.FullName;
			return Create(loggerName);
		}
	}
}
