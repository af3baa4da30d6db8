using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using QuareVel.DataExchangeManagement.Model.DataExchangeResultSets;

namespace QuareVel.DataExchangeManagement.Extentsions.DataExchangeResultSets
{
    public static class DataExchangeResultSetEntityExtensions
    {
        #region Methods

        /// <summary>
        ///     Adds the specified entity to the result set.
        /// </summary>
        /// <exception cref="InvalidOperationException">Is thrown when the type of the entity doesn't match with the expected type.</exception>
        /// <param name="dataExchangeResultSetEntity">Class to extend.</param>
        /// <param name="entity">Entity to add.</param>
        internal static void Add(this DataExchangeResultSetEntity dataExchangeResultSetEntity, object entity)
        {
            // The check is on the exact type. Subclasses and null are both rejected.
            if (entity?.GetType() != dataExchangeResultSetEntity.EntityType)
            {
                throw new InvalidOperationException($"Type mismatch: {nameof(DataExchangeResultSetEntity)} contains element of type {dataExchangeResultSetEntity.EntityType} but the object to add is of type {entity?.GetType().ToString() ?? "n/a"}");
            }

            dataExchangeResultSetEntity.Entities.Add(entity);
        }

        /// <summary>
        ///     Adds the specified entities to the result set.
        /// </summary>
        /// <exception cref="ArgumentNullException">Is thrown when the collection of entities is <see langword="null" />.</exception>
        /// <exception cref="InvalidOperationException">Is thrown when the type of the entity doesn't match with the expected type.</exception>
        /// <param name="dataExchangeResultSetEntity">Class to extend.</param>
        /// <param name="entities">Entity to add.</param>
        internal static void AddRange(this DataExchangeResultSetEntity dataExchangeResultSetEntity, IEnumerable<object> entities)
        {
            if (entities == null)
            {
                throw new ArgumentNullException(nameof(entities));
            }

            // Records are added in parallel. A mismatched record throws an AggregateException, and
            // some records may already have been added by then.
            Parallel.ForEach(entities, dataExchangeResultSetEntity.Add);
        }

        /// <summary>
        ///     Returns all entities located in the result set.
        /// </summary>
        /// <value>All available entities.</value>
        internal static IEnumerable<TEntity> OfType<TEntity>(this DataExchangeResultSetEntity dataExchangeResultSetEntity)
        {
            // The requested type must match exactly. A base type is rejected even though a cast
            // would succeed.
            if (typeof(TEntity) != dataExchangeResultSetEntity.EntityType)
            {
                throw new InvalidOperationException(
                    $"Type mismatch: Entities of type {typeof(TEntity)} have been requested by the result set contains entity of type {dataExchangeResultSetEntity.EntityType}. ");
            }

            return dataExchangeResultSetEntity.Entities.OfType<TEntity>();
        }

        /// <summary>
        ///     Returns all entities located in the result set.
        /// </summary>
        /// <value>All available entities.</value>
        internal static IEnumerable<object> OfType(this DataExchangeResultSetEntity dataExchangeResultSetEntity, Type type)
        {
            if (type != dataExchangeResultSetEntity.EntityType)
            {
                throw new InvalidOperationException($"Type mismatch: Entities of type {type} have been requested by the result set contains entity of type {dataExchangeResultSetEntity.EntityType}. ");
            }

            // This returns the live bag, not a copy.
            return dataExchangeResultSetEntity.Entities;
        }

        /// <summary>
        ///     Returns the amount of boxed entities.
        /// </summary>
        internal static int Count(this DataExchangeResultSetEntity dataExchangeResultSetEntity)
        {
            return dataExchangeResultSetEntity.Entities.Count;
        }

        #endregion
    }
}
