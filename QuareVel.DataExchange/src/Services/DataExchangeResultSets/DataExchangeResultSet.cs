/*
 * Groups entities into per-type linked lists keyed by Type, each created by CreateIfNoExist the
 * first time a type is added to or removed from. Generic overloads file items under the
 * compile-time T rather than the runtime type and read them back by casting, and lists keep
 * insertion order.
 */
using QuareVel.DataExchange.Model.DataExchangeResultSets;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace QuareVel.DataExchange.Services.DataExchangeResultSets
{
    internal class DataExchangeResultSet : IDataExchangeResultSet
    {
        readonly ConcurrentDictionary<Type, LinkedList<object>> _resultSetDictionary;

        public DataExchangeResultSet()
        {
            _resultSetDictionary = new ConcurrentDictionary<Type, LinkedList<object>>();
        }

        public IEnumerable<object> GetEntities(Type type)
        {
            if (!_resultSetDictionary.ContainsKey(type))
                return Array.Empty<object>();

            IEnumerable<object> entities = _resultSetDictionary[type];
            return entities ?? Array.Empty<object>();
        }

        public IEnumerable<T> GetEntities<T>()
        {
            var entities = GetEntities(typeof(T));
            // Cast is lazy: an item stored under typeof(T) that is not a T only throws
            // InvalidCastException when the sequence is enumerated.
            return entities.Cast<T>();
        }

        public IEnumerable<Type> GetEntityTypes()
        {
            // ToArray takes a snapshot of the current keys, so types added afterwards don't appear
            // in the returned sequence.
            return _resultSetDictionary.Keys.ToArray();
        }

        public void AddEntity(Type type, object entity)
        {
            var entities = CreateIfNoExist(type);
            entities.AddLast(entity);
        }

        public void AddEntity<T>(T entity)
        {
            AddEntity(typeof(T), entity);
        }

        public void AddEntityRange(Type type, IEnumerable<object> entities)
        {
            var linkedList = CreateIfNoExist(type);
            foreach (var entity in entities)
            {
                linkedList.AddLast(entity);
            }
        }

        public void AddEntityRange<T>(IEnumerable<T> entities)
        {
            AddEntityRange(typeof(T), entities.Cast<object>());
        }

        public void RemoveEntity<T>(T entity)
        {
            var entities = CreateIfNoExist(typeof(T));
            if (!entities.Any())
                return;

            foreach (var entityInList in entities)
            {
                if (entityInList.Equals(entity))
                {
                    entities.Remove(entity!);
                    // Stopping after the first match is required: removing from the LinkedList
                    // inside foreach would make the enumerator's next step throw
                    // InvalidOperationException.
                    break;
                }
            }
        }

        public void RemoveEntity<T>(T entity, IEqualityComparer<T> comparer)
        {
            var entities = CreateIfNoExist(typeof(T));
            if (!entities.Any())
                return;

            // The explicit T in this foreach casts every stored item, so a non-T item under
            // typeof(T) throws before the comparer is reached.
            foreach (T entityInList in entities)
            {
                if (comparer.Equals(entity, entityInList))
                {
                    entities.Remove(entityInList!);
                    break;
                }
            }
        }

        public bool IsAnyDataAvailable()
        {
            // Counts keys, not items: RemoveEntity and an empty AddEntityRange also create a key,
            // so this can return true while every list is empty.
            return _resultSetDictionary.Keys.Any();
        }

        LinkedList<object> CreateIfNoExist(Type type)
        {
            if (!_resultSetDictionary.ContainsKey(type))
            {
                if (!_resultSetDictionary.TryAdd(type, new LinkedList<object>()))
                    throw new InvalidOperationException($"Entity list of the data exchange result set couldn't be created since the list of elements for type \"{type}\" can't be created.");
            }

            if (_resultSetDictionary[type] == null)
                throw new InvalidOperationException($"Entity list is null after the list of type \"{type}\" has been created.");

            return _resultSetDictionary[type];
        }
    }
}
