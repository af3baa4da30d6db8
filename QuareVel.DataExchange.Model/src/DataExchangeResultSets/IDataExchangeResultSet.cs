/*
 * Declares operations over entities grouped by type: read by generic or runtime Type, list the
 * types present, test for any data, add one or many, and remove with the default or a supplied
 * equality comparer.
 */
using System;
using System.Collections.Generic;

namespace QuareVel.DataExchange.Model.DataExchangeResultSets
{
    public interface IDataExchangeResultSet
    {
        IEnumerable<T> GetEntities<T>();
        IEnumerable<object> GetEntities(Type type);
        IEnumerable<Type> GetEntityTypes();
        bool IsAnyDataAvailable();
        void AddEntity(Type type, object entity);
        void AddEntity<T>(T entity);
        void AddEntityRange(Type type, IEnumerable<object> entities);
        void AddEntityRange<T>(IEnumerable<T> entities);
        void RemoveEntity<T>(T entity);
        void RemoveEntity<T>(T entity, IEqualityComparer<T> comparer);
    }
}
