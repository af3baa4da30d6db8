/*
 * Builds entity objects from loaded flash records by reflection. For a requested type it gets the
 * type's entity information, cached in a static dictionary, collects the records whose identifiers
 * belong to the type or to a caller-supplied list, and creates one instance per usable record with
 * Activator.CreateInstance. Each mapped property is filled from the record's fields with its field
 * number: the payload after the 4-byte field header is converted to the property type, enums are
 * parsed from the converted value's text, and repeatable properties collect values in a list. Both
 * public Get overloads run FetchAll.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.Contracts.FlashData;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;
using QuareVel.JALROVEX.Services.Model;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.DataExchange.Contracts.Services.EntityInfo;
using QuareVel.DataExchange.Model.Entity;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.Logger.Contracts;
using QuareVel.Logger.Contracts.Services;
#pragma warning disable CA1416

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal
{
    internal class FlashDataReaderService : IFlashDataReaderService
    {
        #region Fields

        private readonly ILogger _logger;
        private readonly IProvideEntityInformationService _entityInformationProviderService;
        private readonly IConvertFlashToPcDataValueService _flashToPcDataValueConverterService;
        private readonly IEnumerableExtensionsService _enumerableService;
        private readonly ITypeInformationService _typeInformationService;
        /// <summary>
        /// Guards lazy creation of list properties for repeatable fields; being per instance, it
        /// only serializes calls on the same service object.
        /// </summary>
        private readonly object _instanceCreationLocker = new object();

        /// <summary>
        /// Static, so entity information looked up by one service instance is reused by all others;
        /// entries are never removed.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, EntityInformation> CacheTypedQueryEntities = new ConcurrentDictionary<Type, EntityInformation>();

        #endregion

        #region Constructors

        /// <summary>
        /// All dependencies are required and checked for null before the logger is created.
        /// </summary>
        public FlashDataReaderService(
            ILogFactoryService logFactoryService,
            IProvideEntityInformationService entityInformationProviderService,
            IConvertFlashToPcDataValueService flashToPcDataValueConverterService,
            ITypeInformationService typeInformationService,
            IEnumerableExtensionsService enumerableService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _entityInformationProviderService = entityInformationProviderService ?? throw new ArgumentNullException(nameof(entityInformationProviderService));
            _flashToPcDataValueConverterService = flashToPcDataValueConverterService ?? throw new ArgumentNullException(nameof(flashToPcDataValueConverterService));
            _typeInformationService = typeInformationService ?? throw new ArgumentNullException(nameof(typeInformationService));
            _enumerableService = enumerableService ?? throw new ArgumentNullException(nameof(enumerableService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Instances are created as typeof(T), so the Cast to T holds; the new() constraint matches
        /// the Activator.CreateInstance call in FetchAll.
        /// </summary>
        public IEnumerable<T> Get<T>(
            IFlashData flashData,
            IEnumerable<FlashDataRecordIdentifier> flashRecordIdentifiers = null) where T : class, new()
        {
            if (flashData == null)
            {
                throw new ArgumentNullException(nameof(flashData));
            }

            IEnumerable<object> entityInstances = FetchAll(typeof(T), flashData, flashRecordIdentifiers);
            return entityInstances.Cast<T>();
        }

        /// <summary>
        /// The type is given at run time; it needs a public parameterless constructor, or creating
        /// the first entity throws.
        /// </summary>
        public IEnumerable<object> Get(
            Type type,
            IFlashData flashData,
            IEnumerable<FlashDataRecordIdentifier> flashRecordIdentifiers = null)
        {
            if (flashData == null)
            {
                throw new ArgumentNullException(nameof(flashData));
            }

            IEnumerable<object> entityInstances = FetchAll(type, flashData, flashRecordIdentifiers);
            return entityInstances;
        }

        /// <summary>
        /// Returns an empty list when no entity information is found, when neither the entity nor
        /// the caller names record identifiers, or when the entity maps no fields. Exceptions are
        /// logged with the type and rethrown.
        /// </summary>
        private IEnumerable<object> FetchAll(Type type, IFlashData flashData, IEnumerable<FlashDataRecordIdentifier> flashDataRecordIdentifiers = null)
        {
            if (flashData == null)
            {
                throw new ArgumentNullException(nameof(flashData));
            }

            List<FlashDataRecordIdentifier> flashRecordIds = flashDataRecordIdentifiers?.ToList() ?? new List<FlashDataRecordIdentifier>();

            List<object> foundTypedEntities = new List<object>();

            try
            {
                // The provider is only asked on a cache miss; the entry is stored under the Type
                // reported by the entity information, and a concurrent add keeps the value already
                // stored.
                if (!CacheTypedQueryEntities.TryGetValue(type, out EntityInformation entityInformation) && _entityInformationProviderService.TryGet(type, out entityInformation))
                {
                    if (entityInformation?.Type != null)
                    {
                        CacheTypedQueryEntities.AddOrUpdate(entityInformation.Type, entityInformation, (t, ov) => ov);
                    }
                }

                if (entityInformation?.RecordIdentifiers == null || (!entityInformation.RecordIdentifiers.Any() && !flashRecordIds.Any()))
                {
                    return foundTypedEntities;
                }

                if (entityInformation.EntityFieldTypeInformation.Count == 0)
                {
                    return foundTypedEntities;
                }

                List<ushort> recordTypeIdentifiers = new List<ushort>();
                // Caller-supplied identifiers replace the entity's own list rather than extending
                // it; each is cast to its ushort record type value.
                if (flashRecordIds.Any())
                {
                    foreach (FlashDataRecordIdentifier flashRecordId in flashRecordIds)
                    {
                        recordTypeIdentifiers.Add((ushort)flashRecordId);
                    }
                }
                else
                {
                    recordTypeIdentifiers = entityInformation.RecordIdentifiers;
                }

                List<IFlashDataRecord> flashRecords = new List<IFlashDataRecord>();

                // Records are gathered per identifier in list order, so a repeated identifier
                // yields the same records twice and hence duplicate entities.
                foreach (ushort recordTypeIdentifier in recordTypeIdentifiers)
                {
                    List<IFlashDataRecord> entityRecords = flashData.Get(recordTypeIdentifier).ToList();
                    if (entityRecords.Any())
                    {
                        flashRecords.AddRange(entityRecords);
                    }
                }

                foreach (IFlashDataRecord flashDataRecord in flashRecords)
                {
                    // Records with an obsoletion field (0x6003) are only mapped when IsValid is
                    // true; records without it are mapped regardless.
                    bool hasObsoletionState = flashDataRecord.Get(0x6003)?.Any() ?? false;

                    if (hasObsoletionState && !flashDataRecord.IsValid)
                    {
                        continue;
                    }

                    object foundTypedEntity = Activator.CreateInstance(type);

                    // Entities implementing IProvideTestRawData also receive the record's raw
                    // bytes, raw data type 100 and the flash-data serializer signature before any
                    // property is set.
                    if (foundTypedEntity is IProvideTestRawData entityWithTestData)
                    {
                        entityWithTestData.TestRawData = flashDataRecord.GetRawData();
                        entityWithTestData.TestRawDataType = 100;
                        entityWithTestData.TestRawDataSerializerId = Signatures.SerializerPathFlashDataWithTestDetails;
                    }

                    foreach (EntityFieldTypeInformation fieldInfo in entityInformation.EntityFieldTypeInformation)
                    {
                        // Null field entries and properties without a public setter are skipped.
                        if (fieldInfo?.PropertyInfo.GetSetMethod() == null)
                        {
                            continue;
                        }

                        try
                        {
                            // Fields sharing a field number are applied in ascending sequence
                            // number, null fields first and skipped below; for non-repeatable
                            // properties each later field overwrites, so the highest sequence
                            // number wins.
                            List<IFlashDataField> ufnFields = flashDataRecord
                                                .Get(fieldInfo.UniqueFieldNumber)
                                                .OrderBy(f => (ulong?)f?.SequenceNumber)
                                                .ToList();

                            if (!ufnFields.Any())
                            {
                                continue;
                            }

                            foreach (IFlashDataField ufnField in ufnFields)
                            {
                                if (ufnField == null)
                                {
                                    continue;
                                }

                                Type propertyTypeToConvert = fieldInfo.PropertyInfo.PropertyType;

                                // A field's raw data starts with a 4-byte header whose bytes 2 and
                                // 3 hold the declared payload size.
                                int headerSize = 4;

                                // The payload size as decalred in the encoded content itself. No need to infer, as it is directly stored in the flashDataField.
                                ushort declaredPayloadSize = _flashToPcDataValueConverterService.ToUInt16(_enumerableService.ToArray(ufnField.RawData, 2, 2), 0);

                                // The payload size as a matter of fact.
                                int actualPayloadSize = ufnField.RawData.Length - headerSize;

                                // Taking the smaller size keeps reads inside the buffer. Example:
                                // 10 raw bytes give an actual payload of 6; a declared size of 8
                                // yields 6, differs, and the field is skipped with an error, while
                                // a declared 4 converts bytes 4 to 7 and ignores the rest.
                                int payloadSizeToUse = Math.Min((int)declaredPayloadSize, actualPayloadSize);

                                if (declaredPayloadSize != payloadSizeToUse)
                                {
                                    _logger.Error($"Field \"0x{ufnField.UniqueFieldNumber:X4}\" declares a size of {declaredPayloadSize} bytes but payload has a length of {payloadSizeToUse} bytes.");
                                    continue;
                                }

                                object value = _flashToPcDataValueConverterService.GetValue(
                                    propertyTypeToConvert,
                                    fieldInfo.DataExchangeDataType,
                                    _enumerableService.ToArray(ufnField.RawData, headerSize, payloadSizeToUse));

                                // Only logs; payloads above 2048 bytes for byte arrays or above
                                // 256 otherwise are still assigned.
                                if (_logger.IsDebugEnabled)
                                {
                                    if (fieldInfo.DataExchangeDataType == QuareVel.DataExchange.Model.DataExchangeDataType.UInt8Array && payloadSizeToUse > 2048)
                                    {
                                        _logger.Debug("Detected suspicious field: Record Type 0x{0:X4} UFN 0x{1:X4} Length {2} Allowed {3}", flashDataRecord.RecordIdentifier, ufnField.UniqueFieldNumber, payloadSizeToUse, 2048);
                                    }
                                    else if (payloadSizeToUse > 256)
                                    {
                                        _logger.Debug("Detected suspicious field: Record Type 0x{0:X4} UFN 0x{1:X4} Length {2} Allowed {3}", flashDataRecord.RecordIdentifier, ufnField.UniqueFieldNumber, payloadSizeToUse, 256);
                                    }
                                }

                                if (!fieldInfo.IsRepeatable)
                                {
                                    // A nullable enum with a value is parsed into its underlying
                                    // enum, while a null value falls through to the plain SetValue
                                    // and leaves the property null. A plain enum is parsed
                                    // case-insensitively from value.ToString(), so a null value
                                    // there throws and aborts the fetch.
                                    if ((_typeInformationService?.IsNullableEnum(fieldInfo.PropertyInfo.PropertyType) ?? false) && value != null)
                                    {
                                        Type underlyingEnumType = Nullable.GetUnderlyingType(fieldInfo.PropertyInfo.PropertyType);

                                        fieldInfo.PropertyInfo.SetValue(foundTypedEntity, Enum.Parse(underlyingEnumType, value.ToString(), true));
                                    }
                                    else if (fieldInfo.PropertyInfo.PropertyType.IsEnum)
                                    {
                                        fieldInfo.PropertyInfo.SetValue(foundTypedEntity, Enum.Parse(fieldInfo.PropertyInfo.PropertyType, value.ToString(), true));
                                    }
                                    else
                                    {
                                        fieldInfo.PropertyInfo.SetValue(foundTypedEntity, value);
                                    }
                                }
                                else
                                {
                                    // A repeatable property is created on first use as an instance
                                    // of its own type; the value is only added when that object
                                    // implements IList, otherwise it is dropped.
                                    object propertyValue = fieldInfo.PropertyInfo.GetValue(foundTypedEntity);
                                    if (propertyValue == null)
                                    {
                                        lock (_instanceCreationLocker)
                                        {
                                            if (propertyValue == null)
                                            {
                                                object propertyInstance = Activator.CreateInstance(propertyTypeToConvert);
                                                fieldInfo.PropertyInfo.SetValue(foundTypedEntity, propertyInstance);
                                            }
                                        }

                                        propertyValue = fieldInfo.PropertyInfo.GetValue(foundTypedEntity);
                                    }

                                    if (propertyValue is System.Collections.IList list)
                                    {
                                        list.Add(value);
                                    }
                                }
                            }
                        }
                        catch (Exception exception)
                        {
                            // A conversion or assignment failure is logged with entity type and
                            // field number and rethrown, aborting the whole fetch, and the outer
                            // handler logs it again.
                            _logger.Error(exception, "Failure while fetching data of entity \"{0}\" for UFN \"{1}\"", type, fieldInfo.UniqueFieldNumber);
                            throw;
                        }
                    }

                    foundTypedEntities.Add(foundTypedEntity);
                }

                return foundTypedEntities;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while fetching entities of type {0}", type);
                throw;
            }
        }

        #endregion
    }
}
