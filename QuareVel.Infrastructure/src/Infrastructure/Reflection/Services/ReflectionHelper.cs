using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Text;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Services;
using QuareVel.Infrastructure.Reflection.Model;
using QuareVel.ResourceFiles;

namespace QuareVel.Infrastructure.Reflection.Services
{
    /// <summary>Helper-class for reflection tasks</summary>
    public static class ReflectionHelper
    {
        #region fields

        /// <summary>
        /// Provider of logging services for this class.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create("RelfectionHelper");

        #endregion

        /// <summary>Creates an instance of a class with a specified constructor and by using <see cref="ConstructorInfo"/>.</summary>
        /// <typeparam name="T">Identifies the class, which is required</typeparam>
        /// <param name="args">Required arguments for constructor</param>
        /// <returns>
        /// The requested class on success, otherwise null.
        /// Returns null if requested class has constructor, which requirest paramater e. g. interface, abstract base class
        /// </returns>
        public static T GetClass<T>(object[] args) where T : class
        {
            // A null args array throws NullReferenceException in the loop, and a null element
            // throws on GetType, both before the try block, so neither is wrapped or logged.
            T instance = null;

            var types = new List<Type>();
            var param = new List<object>();

            // Get types of arguments and the arguments itself
            foreach (var obj in args)
            {
                // The constructor is looked up by the runtime types of the arguments, so a
                // constructor declared with a base class or interface parameter is not found and a
                // ReflectionHelperException follows.
                types.Add(obj.GetType());
                param.Add(obj);
            }

            // Every failure path ends in an exception; null is returned only if the constructed
            // object is not a T.
            try
            {
                // Invoke the constructor of the specified class
                var conInfo = typeof(T).GetConstructor(types.ToArray());

                // Check if contructor exists
                object requestedObj;
                if (conInfo != null)
                {
                    requestedObj = conInfo.Invoke(param.ToArray());
                }
                else
                {
                    // This exception is thrown inside the try but no handler catches
                    // ReflectionHelperException specifically, so it reaches the general handler,
                    // is logged and rethrown unchanged.
                    throw new ReflectionHelperException(string.Format(CultureInfo.InvariantCulture,
                                                                      "The requested class doesn't support the required constructor."));
                }

                // Cast to requested class
                if (requestedObj != null)
                    instance = requestedObj as T;
            }
            catch (ArgumentException e)
            {
                // Each specific reflection failure is logged and wrapped in a
                // ReflectionHelperException with the original as inner exception.
                string message = string.Format(CultureInfo.InvariantCulture, Resources.ReflectionHelper_InstanceCreationFailure, typeof (T));
                Logger.Error(e, message);
                throw new ReflectionHelperException(message, e);
            }
            catch (MemberAccessException e)
                {
                    string message = string.Format(CultureInfo.InvariantCulture, Resources.ReflectionHelper_InstanceCreationFailure, typeof (T));
                    Logger.Error(e, message);
                    throw new ReflectionHelperException(message, e); }
            catch (TargetInvocationException e)
            {
                string message = string.Format(CultureInfo.InvariantCulture, Resources.ReflectionHelper_InstanceCreationFailure, typeof (T));
                Logger.Error(e, message); 
                throw new ReflectionHelperException(message, e);
            }
            catch (TargetParameterCountException e)
            {
                string message = string.Format(CultureInfo.InvariantCulture, Resources.ReflectionHelper_InstanceCreationFailure, typeof (T));
                Logger.Error(e, message);
                throw new ReflectionHelperException(message, e);
            }
            catch (NotSupportedException e)
            {
                string message = string.Format(CultureInfo.InvariantCulture, Resources.ReflectionHelper_InstanceCreationFailure, typeof (T));
                Logger.Error(e, message);
                throw new ReflectionHelperException(message, e);
            }
            catch (SecurityException e)
            {
                string message = string.Format(CultureInfo.InvariantCulture, Resources.ReflectionHelper_InstanceCreationFailure, typeof (T));
                Logger.Error(e, message);
                throw new ReflectionHelperException(message, e);
            }
            catch (Exception e)
            {
                // Any other exception, including a ReflectionHelperException from above, is logged
                // and rethrown as is.
                string message = string.Format(CultureInfo.InvariantCulture, Resources.ReflectionHelper_InstanceCreationFailure, typeof (T));
                Logger.Error(e, message);
                throw;
            }

            return instance;
        }

        /// <summary>
        /// Creates an instance of the specified type with the given constructor parameters.
        /// </summary>
        /// <param name="instanceType">Type of the instance</param>
        /// <param name="constructorParameters">Required constructor parameters.</param>
        /// <returns>
        /// The requested instance of the specified type on success, otherwise null.
        /// Returns null if instance type has constructor, which requires paramater e. g. interface, abstract base class
        /// </returns>
        public static object CreateInstanceOrDefault(Type instanceType, object[] constructorParameters)
        {
            // Unlike GetClass, a missing matching constructor is not an error here: the
            // parameterless constructor is tried next, and null is returned if that is missing
            // too.
            if (instanceType == null)
            {
                throw new ArgumentNullException(nameof(instanceType));
            }

            object instance = null;

            var types = new List<Type>();
            var param = new List<object>();

            // Get types of constructor arguments and the arguments itself
            if (constructorParameters != null && constructorParameters.Any())
            {
                // A null element throws NullReferenceException here, outside any try block.
                foreach (var obj in constructorParameters)
                {
                    // As in GetClass, matching uses runtime argument types, so a constructor with
                    // base class or interface parameters is not found and the method silently
                    // falls back.
                    types.Add(obj.GetType());
                    param.Add(obj);
                }
            }

            ConstructorInfo conInfo = null;

            // With no parameters the typed lookup is skipped and only the parameterless
            // constructor is used.
            if (types.Any())
            {
                try
                {
                    // Get the constructor of the specified class
                    conInfo = instanceType.GetConstructor(types.ToArray());
                }
                catch (Exception e)
                {
                    Logger.Error(e, "Failure while seraching constructor in type {0}", instanceType);
                    throw;
                }
            }

            try
            {
                object requestedObj = null;
                // Fallback case: the supplied parameters are dropped and the parameterless
                // constructor is invoked instead.
                if (conInfo == null)
                {
                    conInfo = instanceType.GetConstructor(new Type[0]);

                    if (conInfo != null)
                    {
                        requestedObj = conInfo.Invoke(new object[0]);
                    }
                }
                else
                {
                    requestedObj = conInfo.Invoke(param.ToArray());
                }


                if (requestedObj != null)
                {
                    instance = requestedObj;
                }
            }
            catch (Exception e)
            {
                string message = string.Format(CultureInfo.InvariantCulture, Resources.ReflectionHelper_InstanceCreationFailure, instanceType);
                Logger.Error(e, message);
                throw;
            }

            return instance;
        }

        /// <summary>
        /// Gets the base type of the specified type which implements <see cref="IEnumerable"/>.
        /// Note: No check if type is really derived from <see cref="IEnumerable"/> is done. 
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <returns>
        /// The base type of an type which implements <see cref="IEnumerable"/> if found otherwise the <see cref="object" /> type.
        /// </returns>
        /// <exception cref="T:System.ArgumentNullException">Argument 'entity' was null</exception>
        public static Type GetBaseTypeFromIEnumerableInstance(object entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            var entityType = entity.GetType();

            var baseType = GetBaseTypeFromIEnumerableInstance(entityType);

            return baseType;
        }

        /// <summary>
        /// Gets the base type of the specified type which implements <see cref="IEnumerable"/>.
        /// </summary>
        /// <param name="entityType">Type of the entity.</param>
        /// <returns>
        /// The base type of an type which implements <see cref="IEnumerable"/> if found otherwise the <see cref="object" /> type.
        /// </returns>
        /// <exception cref="T:System.ArgumentNullException">Argument 'entityType' was null</exception>
        public static Type GetBaseTypeFromIEnumerableInstance(Type entityType)
        {
            if (entityType == null)
            {
                throw new ArgumentNullException(nameof(entityType));
            }

            // Stays object when the type implements no IEnumerable<T>, so non-generic collections
            // and ordinary classes give object.
            var baseType = typeof(object);

            var allInterfaces = entityType.GetInterfaces();
            // The first IEnumerable<T> in GetInterfaces order wins; for a type implementing it for
            // several T the result depends on that order.
            foreach (var itemType in allInterfaces)
            {
                if (itemType.IsGenericType && itemType.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                {
                    baseType = itemType.GetGenericArguments()[0];
                    break;
                }
            }

            return baseType;
        }

        /// <summary>
        /// Gets the base type name of a generic type.
        /// </summary>
        /// <param name="entityType">Type of the entity.</param>
        /// <returns>
        /// The base type name if any found otherwise an empty string.
        /// </returns>
        /// <exception cref="ArgumentNullException">entityType</exception>
        public static string GetBaseTypeFromIEnumerableInstance(string entityType)
        {
            if (entityType == null)
            {
                throw new ArgumentNullException(nameof(entityType));
            }

            // An empty string is returned for any name that does not start with one of the four
            // prefixes known to GetGenericTypeSearchPattern.
            var baseType = string.Empty;

            var searchPattern = GetGenericTypeSearchPattern(entityType);
            if (!string.IsNullOrEmpty(searchPattern))
            {
                // The element type name runs from the end of the prefix to the first comma, e.g.
                // "System.Collections.Generic.List`1[[System.String, mscorlib, ...]]" gives
                // "System.String".
                int typeIndex = searchPattern.Length;
                // If no comma follows, IndexOf returns -1 and the negative length makes Substring
                // throw ArgumentOutOfRangeException.
                int endIndex = entityType.IndexOf(',', typeIndex) - typeIndex;

                baseType = entityType.Substring(typeIndex, endIndex).Trim();
            }

            return baseType;

        }

        /// <summary>
        /// Gets the base type assembly of a generic type.
        /// </summary>
        /// <param name="entityType">Type of the entity.</param>
        /// <returns>
        /// The assembly name if any found.
        /// </returns>
        /// <exception cref="ArgumentNullException">entityType</exception>
        public static string GetBaseTypeAssembly(string entityType)
        {
            if (entityType == null)
            {
                throw new ArgumentNullException(nameof(entityType));
            }

            var baseType = string.Empty;

            var searchPattern = GetGenericTypeSearchPattern(entityType);
            if (!string.IsNullOrEmpty(searchPattern))
            {
                int typeIndex = searchPattern.Length;
                // The element section ends at the first "]]"; a nested generic element type ends
                // earlier than expected, and a missing "]]" makes Substring throw.
                int endIndex = entityType.IndexOf("]]", typeIndex, StringComparison.Ordinal);

                var assemblyInfo = entityType.Substring(typeIndex, endIndex - typeIndex);
                // Field 0 is the type name and field 1 the assembly simple name, e.g.
                // "System.String, mscorlib, Version=..." gives "mscorlib".
                var assemblyInfoItems = assemblyInfo.Split(',').Skip(1).Take(1).ToList();

                if (assemblyInfoItems != null && assemblyInfoItems.Any())
                {
                    baseType = assemblyInfoItems.ElementAt(0).Trim();
                }
            }

            return baseType;
        }

        /// <summary>
        /// Gets the full base type assembly of a generic type.
        /// </summary>
        /// <param name="entityType">Type of the entity.</param>
        /// <returns>
        /// The base type assembly if any found otherwise an empty string.
        /// </returns>
        /// <exception cref="ArgumentNullException">entityType</exception>
        public static string GetFullBaseTypeAssembly(string entityType)
        {
            if (entityType == null)
            {
                throw new ArgumentNullException(nameof(entityType));
            }

            var baseTypeBuilder = new StringBuilder();

            var searchPattern = GetGenericTypeSearchPattern(entityType);
            if (!string.IsNullOrEmpty(searchPattern))
            {
                int typeIndex = searchPattern.Length;
                int endIndex = entityType.IndexOf("]]", typeIndex, StringComparison.Ordinal);

                var assemblyInfo = entityType.Substring(typeIndex, endIndex - typeIndex);
                // All fields after the type name are kept and joined back with ", ", giving the
                // full assembly name including version, culture and key token.
                var assemblyInfoItems = assemblyInfo.Split(',').Skip(1).ToList();

                if (assemblyInfoItems != null && assemblyInfoItems.Any())
                {
                    var postfix = string.Empty;
                    foreach (var fullNamePart in assemblyInfoItems)
                    {
                        // Empty fields are skipped, so a doubled comma does not produce an empty
                        // entry in the result.
                        if (!string.IsNullOrEmpty(fullNamePart))
                        {
                            baseTypeBuilder.AppendFormat("{0}{1}", postfix, fullNamePart.Trim());

                            // The separator is set after the first appended part so that only
                            // later parts are prefixed with ", ".
                            if (string.IsNullOrEmpty(postfix))
                            {
                                postfix = ", ";
                            }
                        }
                    }
                }
            }

            return baseTypeBuilder.ToString();
        }

        /// <summary>
        /// Determines the search after an generic type with the specified entity type full name. 
        /// </summary>
        /// <param name="entityType">Type of the entity.</param>
        /// <returns></returns>
        private static string GetGenericTypeSearchPattern(string entityType)
        {
            // Only these four generic types are recognized, and only when their name is in
            // assembly-qualified "[[" form; the comparison follows the current culture.
            var baseTypeSearchPattern = string.Empty;

            if (entityType.StartsWith("System.Collections.Generic.List`1[["))
            {
                baseTypeSearchPattern = "System.Collections.Generic.List`1[[";
            }
            else if (entityType.StartsWith("System.Collections.Generic.HashSet`1[["))
            {
                baseTypeSearchPattern = "System.Collections.Generic.HashSet`1[[";
            }
            else if (entityType.StartsWith("System.Collections.Generic.ObjectEqualityComparer`1[["))
            {
                baseTypeSearchPattern = "System.Collections.Generic.ObjectEqualityComparer`1[[";
            }
            else if (entityType.StartsWith("System.Collections.ObjectModel.Collection`1[["))
            {
                baseTypeSearchPattern = "System.Collections.ObjectModel.Collection`1[[";
            }

            return baseTypeSearchPattern;
        }
    }
}
