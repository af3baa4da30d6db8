/*
 * Caches EntityInformation by entity type, so the reflection in its constructor runs once per type
 * rather than on every lookup.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using QuareVel.DataExchangeManagement.Contracts.Services.EntityInfo;
using QuareVel.DataExchangeManagement.Model;

namespace QuareVel.DataExchangeManagement.Services
{
    public class EntityInformationProviderService : IProvideEntityInformationService
    {
        private readonly ConcurrentDictionary<Type, EntityInformation> _entiyFieldTypeInformationDictionary;

        public EntityInformationProviderService()
        {
            _entiyFieldTypeInformationDictionary = new ConcurrentDictionary<Type, EntityInformation>();
        }

        public bool TryGet(Type entityType, out EntityInformation entityInformation)
        {
            // The lookup scans the entries. A miss yields a default pair whose Value is null,
            // which leads to the build branch, and a null type then fails in the EntityInformation
            // constructor.
            var result = _entiyFieldTypeInformationDictionary.FirstOrDefault(t => t.Key == entityType);
            if (result.Value != null)
            {
                entityInformation = result.Value;
            }
            else
            {
                var newEntityInformation = new EntityInformation(entityType);
                // If two callers miss the same type at once, each builds its own instance, and the
                // last write stays in the cache.
                _entiyFieldTypeInformationDictionary.AddOrUpdate(entityType, newEntityInformation, (type, information) => newEntityInformation);
                entityInformation = newEntityInformation;
            }

            return true;
        }
    }
}
