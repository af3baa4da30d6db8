/*
 * Supplies EntityInformation per entity type, building it on the first request for a type and
 * caching it in a concurrent dictionary shared by all callers of this instance.
 */
using System;
using System.Collections.Concurrent;
using QuareVel.DataExchange.Contracts.Services.EntityInfo;
using QuareVel.DataExchange.Model.Entity;

namespace QuareVel.DataExchange.Services
{
    public class EntityInformationProviderService : IProvideEntityInformationService
    {
        readonly ConcurrentDictionary<Type, EntityInformation> _entityFieldTypeInformationDictionary;

        public EntityInformationProviderService()
        {
            _entityFieldTypeInformationDictionary = new ConcurrentDictionary<Type, EntityInformation>();
        }

        public bool TryGet(Type entityType, out EntityInformation entityInformation)
        {
            // GetOrAdd keeps one stored instance per type, and TryGet returns true whenever it
            // returns.
            entityInformation = _entityFieldTypeInformationDictionary.GetOrAdd(entityType, type => new EntityInformation(type));
            return true;
        }
    }
}
