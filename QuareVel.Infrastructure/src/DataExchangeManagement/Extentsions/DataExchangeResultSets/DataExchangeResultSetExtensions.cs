using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.DataExchangeManagement.Model.DataExchangeResultSets;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.DataExchangeManagement.Extentsions.DataExchangeResultSets
{
    public static class DataExchangeResultSetExtensions
    {
        #region Methods

        /// <summary>
        /// The update delegate keeps the existing group, so a race between registering threads
        /// never replaces a group that already holds records.
        /// </summary>
        private static void Register<T>(this DataExchangeResultSet dataExchangeResultSet) where T : class
        {
            if (!dataExchangeResultSet.ResultSets.ContainsKey(typeof(T)))
            {
                dataExchangeResultSet.ResultSets.AddOrUpdate(typeof(T), new DataExchangeResultSetEntity(typeof(T)), (type, oldValue) => oldValue);
            }
        }

        private static void Register(this DataExchangeResultSet dataExchangeResultSet, Type type)
        {
            if (!dataExchangeResultSet.ResultSets.ContainsKey(type))
            {
                dataExchangeResultSet.ResultSets.AddOrUpdate(type, new DataExchangeResultSetEntity(type), (t, oldValue) => oldValue);
            }
        }

        /// <summary>
        ///     Tries to add the specified result to the result set.
        /// </summary>
        /// <param name="dataExchangeResultSet">Class to extend.</param>
        /// <param name="entity">Result to add.</param>
        /// <exception cref="ArgumentNullException">Is thrown when the entity parameter is <see langword="null" />.</exception>
        /// <returns>
        ///     <see langword="true" /> if the entity has been added or was of an exptected type, <see langword="false" />
        ///     otherwise.
        /// </returns>
        public static bool TryAddResult<T>([NotNull] this DataExchangeResultSet dataExchangeResultSet, [NotNull] T entity) where T : class
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            // The group is keyed on the static type T. When the runtime type is a subclass, the
            // exact-type check rejects it and throws.
            Register<T>(dataExchangeResultSet);

            // Register has just added the key and nothing here removes it, so in the shown code
            // this check always passes.
            if (!dataExchangeResultSet.ResultSets.ContainsKey(typeof(T)))
            {
                return false;
            }

            dataExchangeResultSet.ResultSets[typeof(T)].Add(entity);
            return true;
        }

        /// <summary>
        ///     Tries to add the specified results to the result set.
        /// </summary>
        /// <param name="dataExchangeResultSet">Class to extend.</param>
        /// <param name="entities">Results to add.</param>
        /// <exception cref="ArgumentNullException">Is thrown when the entities parameter is <see langword="null" />.</exception>
        /// <returns>
        ///     <see langword="true" /> if the entities have been added or were of an exptected type,
        ///     <see langword="false" />
        ///     otherwise.
        /// </returns>
        public static bool TryAddResults<T>([NotNull] this DataExchangeResultSet dataExchangeResultSet, [NotNull] IEnumerable<T> entities) where T : class
        {
            if (entities == null)
            {
                throw new ArgumentNullException(nameof(entities));
            }

            Register<T>(dataExchangeResultSet);

            if (!dataExchangeResultSet.ResultSets.ContainsKey(typeof(T)))
            {
                return false;
            }

            // An element of a type other than T throws inside the parallel add.
            dataExchangeResultSet.ResultSets[typeof(T)].AddRange(entities);
            return true;
        }

        /// <summary>
        ///     Tries to add the specified results to the result set.
        /// </summary>
        /// <param name="dataExchangeResultSet">Class to extend.</param>
        /// <param name="type">Type of the results to add.</param>
        /// <param name="entities">Results to add.</param>
        /// <exception cref="ArgumentNullException">Is thrown when the entities parameter is <see langword="null" />.</exception>
        /// <returns>
        ///     <see langword="true" /> if the entities have been added or were of an exptected type,
        ///     <see langword="false" />
        ///     otherwise.
        /// </returns>
        public static bool TryAddResults([NotNull] this DataExchangeResultSet dataExchangeResultSet, [NotNull] Type type, [NotNull] IEnumerable<object> entities)
        {
            if (type == null)
            {
                throw new ArgumentNullException(nameof(type));
            }

            if (entities == null)
            {
                throw new ArgumentNullException(nameof(entities));
            }

            // The type is registered even when the list turns out to be empty, so Get on it
            // returns an empty list afterwards.
            Register(dataExchangeResultSet, type);

            var entitiesArray = entities as object[] ?? entities.ToArray();
            if (entitiesArray == null || !entitiesArray.Any())
            {
                return true;
            }

            if (dataExchangeResultSet.ResultSets[type] == null)
            {
                return false;
            }

            // Only the first element is checked here. A later element of another type throws
            // during the parallel add instead of returning false.
            if (entitiesArray.First().GetType() != type)
            {
                return false;
            }

            dataExchangeResultSet.ResultSets[type].AddRange(entitiesArray);
            return true;
        }

        /// <summary>
        ///     Returns all boxed entities of the specified type.
        /// </summary>
        /// <param name="dataExchangeResultSet">Class to extend.</param>
        /// <exception cref="InvalidOperationException">Is thrown when the requested type isn't registered.</exception>
        /// <returns>
        ///     An enumerable containing all available entities of the specified type.
        /// </returns>
        public static IEnumerable<T> Get<T>([NotNull] this DataExchangeResultSet dataExchangeResultSet)
        {
            if (!dataExchangeResultSet.ResultSets.ContainsKey(typeof(T)))
            {
                throw new InvalidOperationException($"Type {typeof(T)} hasn't been registered. Please register the type first.");
            }

            // Copies into a list so callers get a stable snapshot while other threads keep adding.
            return dataExchangeResultSet.ResultSets[typeof(T)]
                                        .Entities
                                        .Cast<T>()
                                        .ToList();
        }

        /// <summary>
        ///     Returns all boxed entities of the specified type.
        /// </summary>
        /// <param name="dataExchangeResultSet">Class to extend.</param>
        /// <exception cref="InvalidOperationException">Is thrown when the requested type isn't registered.</exception>
        /// <returns>
        ///     An enumerable containing all available entities of the specified type.
        /// </returns>
        public static IEnumerable<object> Get([NotNull] this DataExchangeResultSet dataExchangeResultSet, Type type)
        {
            // An unregistered type throws rather than returning an empty list.
            if (!dataExchangeResultSet.ResultSets.ContainsKey(type))
            {
                throw new InvalidOperationException($"Type {type} hasn't been registered. Please register the type first.");
            }

            return dataExchangeResultSet.ResultSets[type]
                                        .Entities
                                        .ToList();
        }

        #endregion
    }
}
