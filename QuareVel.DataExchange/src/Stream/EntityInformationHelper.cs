/*
 * Builds a column map for T: each field from the cached EntityInformation becomes an entry keyed
 * by its order number, in a SortedDictionary so callers iterate columns in ascending order. Fields
 * lacking the required accessor, of unsupported types, or with invalid or duplicate order numbers
 * are skipped, most of them with a warning.
 */
using QuareVel.DataExchange.Contracts.Services.EntityInfo;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Entity;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace QuareVel.DataExchange.Stream
{
    class EntityInformationHelper<T> where T : class
    {
        readonly ILogger _logger;

        public EntityInformationHelper(ILogFactoryService logFactoryService)
        {
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        public SortedDictionary<int, EntityFieldTypeInformation> CreateColumnMap(bool collectSetters, HashSet<Type> supportedTypes, IProvideEntityInformationService entityInformationService)
        {
            var map = new SortedDictionary<int, EntityFieldTypeInformation>();
            if (!entityInformationService.TryGet(typeof(T), out var entityInformation) || entityInformation is null)
                return map;

            var maxPosition = 0;
            foreach (var entityFieldTypeInformation in entityInformation.EntityFieldTypeInformation)
            {
                int key;

                // Header-only fields skip the accessor and type checks, so they get a column even
                // without a property.
                if (!entityFieldTypeInformation.CsvHeaderOnly)
                {
                    var property = entityFieldTypeInformation.PropertyInfo;
                    var method = !collectSetters
                        ? property?.GetGetMethod()
                        : property?.GetSetMethod();
                    if (method == null)
                        continue;

                    var propertyType = property!.PropertyType;
                    // A null supportedTypes turns the comparison into null == false, which is
                    // false, so no type filtering happens.
                    if (supportedTypes?.Contains(propertyType) == false)
                    {
                        _logger.Warning($"Unsupported target type {propertyType} of field {property.Name} will be ignored.");
                        continue;
                    }
                }

                var orderNumber = entityFieldTypeInformation.OrderNumber;
                if (orderNumber == long.MaxValue)
                {
                    // Unnumbered fields take the slot after the highest key so far, so order
                    // matters: if such a field comes first it takes key 1, and a later field
                    // numbered 1 is then dropped as a duplicate.
                    key = maxPosition + 1;
                }
                else if (orderNumber is <= 0 or > int.MaxValue)
                {
                    _logger.Warning($"Property of type {nameof(T)} with illegal order number {orderNumber} will be ignored.");
                    continue;
                }
                else
                {
                    key = System.Convert.ToInt32(orderNumber);
                    // The first field seen with a given number keeps the slot.
                    if (map.ContainsKey(key))
                    {
                        _logger.Warning($"Multiple properties of type {nameof(T)} have order number {key}. Some will be ignored.");
                        continue;
                    }
                }

                map[key] = entityFieldTypeInformation;
                if (maxPosition < key)
                    maxPosition = key;
            }
            return map;
        }
    }
}
