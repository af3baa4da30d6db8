/*
 * Stores the entities of a single type in an unordered concurrent bag. EntityType is the exact
 * type that every added entity is checked against.
 */
using System;
using System.Collections.Concurrent;

namespace QuareVel.DataExchangeManagement.Model.DataExchangeResultSets
{
    internal class DataExchangeResultSetEntity
    {
        internal ConcurrentBag<object> Entities;

        public Type EntityType { get; private set; }

        public DataExchangeResultSetEntity(Type entityType)
        {
            EntityType = entityType;
            Entities = new ConcurrentBag<object>();
        }
    }
}
