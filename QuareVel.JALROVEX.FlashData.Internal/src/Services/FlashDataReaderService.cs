/*
 * Builds typed objects from flash data records by reflection. Get checks its argument and passes
 * the requested type to FetchAll. FetchAll looks up that type's entity information, which is
 * cached in a static dictionary shared by every instance, and works out which record identifiers
 * to read. It then creates one object per matching record. Each object's settable properties are
 * filled from the record's fields, whose raw bytes are split into a header and a payload and
 * turned into values by the flash-to-PC converter. A type with no entity information, no record
 * identifiers or no field descriptions yields an empty list.
 */
namespace QuareVel.JALROVEX.FlashData.Internal.Services
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Reflection;
    using JALROVEX.FlashData.Internal.Contracts.Model;
    using JALROVEX.FlashData.Internal.Contracts.Services;
    using DataExchangeManagement.Contracts.Services.EntityInfo;
    using DataExchangeManagement.Model;
    using Extensions;
    using FlashDataManagement.Contracts.Services.ValueConverter;
    using FlashDataManagement.Model;
    using Infrastructure.Annotations;
    using NotNullAttribute = Infrastructure.Annotations.NotNullAttribute;
    using Infrastructure.Logging.Contracts.Services;
    using Infrastructure.Logging.Model;
    using Infrastructure.Logging.Services;

    internal class FlashDataReaderService : IFlashDataReaderService
    {
        // Reflects the type cache (.NET does not offer a cache for reflected property information.)
        private static readonly ConcurrentDictionary<Type, EntityInformation> CacheTypedQueryEntities = new ConcurrentDictionary<Type, EntityInformation>();
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);
        private readonly IProvideEntityInformationService _entityInformationProviderService;
        private readonly IConvertFlashToPcDataValueService _flashToPcDataValueConverterService;
        /// <summary>
        /// Guards the creation of a missing collection instance for repeatable properties.
        /// </summary>
        private readonly object _instanceCreationLocker = new object();

        public FlashDataReaderService([NotNull]IProvideEntityInformationService entityInformationProviderService, [NotNull]IConvertFlashToPcDataValueService flashToPcDataValueConverterService)
        {
            if (entityInformationProviderService == null)
            {
                throw new ArgumentNullException(nameof(entityInformationProviderService));
            }
            if (flashToPcDataValueConverterService == null)
            {
                throw new ArgumentNullException(nameof(flashToPcDataValueConverterService));
            }

            _entityInformationProviderService = entityInformationProviderService;
            _flashToPcDataValueConverterService = flashToPcDataValueConverterService;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Parameter is checked by other launch point")]
        public IEnumerable<T> Get<T>(IFlashData flashData, params FlashDataRecordIdentifiers[] flashRecordIdentifiers) where T : class, new()
        {
            if (flashData == null)
            {
                throw new ArgumentNullException(nameof(flashData));
            }

            // FetchAll returns a fully built list rather than a lazy sequence, so all reading and
            // any exception happen here; Cast only changes the element type seen by the caller.
            var allFetchedObjects = this.FetchAll(typeof(T), flashData, flashRecordIdentifiers);

            return allFetchedObjects.Cast<T>();
        }

        private IEnumerable<object> FetchAll([NotNull]Type type, [NotNull]IFlashData flashData, IEnumerable<FlashDataRecordIdentifiers> flashDataRecordIdentifiers = null)
        {
            if (flashData == null)
            {
                throw new ArgumentNullException(nameof(flashData));
            }

            var result = new List<object>();

            try
            {
                EntityInformation entityInformation;
                // A cache hit skips the provider entirely; on a miss the provider result is cached
                // only when TryGet succeeds.
                if (!CacheTypedQueryEntities.TryGetValue(type, out entityInformation))
                {
                    if (this._entityInformationProviderService.TryGet(type, out entityInformation))
                    {
                        // If another thread added the same key first, the update delegate keeps
                        // that existing value instead of overwriting it.
                        CacheTypedQueryEntities.AddOrUpdate(entityInformation.Type, entityInformation, (t, ov) => ov);
                    }
                }

                // With no identifiers or no field descriptions there is nothing to match or fill,
                // so an empty list is returned instead of throwing.
                if ((entityInformation == null) || (entityInformation.RecordIdentifiers == null) || (!entityInformation.RecordIdentifiers.Any()))
                {
                    return result;
                }

                if (entityInformation.EntityFieldTypeInformation.Count == 0)
                {
                    return result;
                }

                var effectiveReadRecordsIdentifier = new List<ushort>();
                // Normalises the optional argument: an array is used as is, any other sequence is
                // copied once, and null becomes an empty array, so the checks below need no null
                // handling.
                var possibleRecordIdentifiers = flashDataRecordIdentifiers as FlashDataRecordIdentifiers[] ?? flashDataRecordIdentifiers?.ToArray() ?? new FlashDataRecordIdentifiers[] { };

                // If no specific flash record identifiers were there, check only those which are defined in this entity
                if (!possibleRecordIdentifiers.Any())
                {
                    effectiveReadRecordsIdentifier = entityInformation.RecordIdentifiers;
                }
                else
                {
                    // Only go through those record identifiers, which were asked
                    foreach (FlashDataRecordIdentifiers possibleRecordIdentifier in possibleRecordIdentifiers)
                    {
                        // Identifiers the entity does not declare are dropped, and one given twice
                        // is added twice, so its records are read twice. For example, asking for A
                        // and C on an entity declaring A and B reads only A.
                        if (entityInformation.RecordIdentifiers.Contains((ushort)possibleRecordIdentifier))
                        {
                            effectiveReadRecordsIdentifier.Add((ushort)possibleRecordIdentifier);
                        }
                    }
                }

                // Request flash record information of all given chunks
                var targetFlashRecords = new List<IFlashDataRecord>();
                foreach (var recordIdentifier in effectiveReadRecordsIdentifier)
                {
                    // A null or empty answer for an identifier counts as having no records, and
                    // the identifier is skipped.
                    var flashRecords = flashData.Get(recordIdentifier)?.ToList();
                    if ((flashRecords != null) && flashRecords.Any())
                    {
                        targetFlashRecords.AddRange(flashRecords);
                    }
                }

                // Iterate over the found flash records
                foreach (var flashRecord in targetFlashRecords)
                {
                    // Needs a public parameterless constructor, which the new() constraint on Get
                    // guarantees on that path. One object is created per record, and it is added
                    // to the result even if none of its fields were found.
                    var mainObject = Activator.CreateInstance(type);

                    foreach (var entityTypeInformation in entityInformation.EntityFieldTypeInformation)
                    {
                        // Skips null entries and properties without a public setter, since
                        // GetSetMethod() with no arguments returns only a public set accessor.
                        if (entityTypeInformation?.PropertyInfo.GetSetMethod() == null)
                        {
                            continue;
                        }

                        try
                        {
                            // A field number can occur several times in one record. Sorting by
                            // SequenceNumber makes repeatable properties receive values in that
                            // order and makes the last field win for single-value properties.
                            var fields = flashRecord.Get(entityTypeInformation.UniqueFieldNumber).OrderBy(f => f.SequenceNumber).ToList();
                            if (!fields.Any())
                            {
                                continue;
                            }

                            foreach (var field in fields)
                            {
                                if (field == null)
                                {
                                    continue;
                                }

                                var entityPropertyType = entityTypeInformation.PropertyInfo.PropertyType;

                                // Four bytes for the UFN and length value
                                const int minimalRawDataSize = 4;

                                // The field layout is the UFN in bytes 0-1, the declared payload
                                // length in bytes 2-3 and the payload from byte 4, the same layout
                                // InstrumentRawDataFieldCreationService writes.
                                var expectedLength = this._flashToPcDataValueConverterService.ToUInt16(field.RawData.ToByteArray(2, 2), 0);
                                var payloadLength = field.RawData.Length - minimalRawDataSize;
                                // Example: with 10 raw bytes the available payload is 6. A
                                // declared length of 6 keeps 6 and the field is read. A declared
                                // length of 8 gives min(8, 6) = 6, which differs from 8, so the
                                // truncated field is skipped. Bytes beyond the declared length are
                                // ignored.
                                payloadLength = Math.Min((int)expectedLength, payloadLength);
                                if (expectedLength != payloadLength)
                                {
                                    continue;
                                }

                                var raw = field.RawData.ToByteArray(minimalRawDataSize, payloadLength);

                                // The converter receives both the CLR property type and the
                                // exchange data type to decide how the raw bytes become a value.
                                var value = this._flashToPcDataValueConverterService.GetValue(entityPropertyType, entityTypeInformation.DataExchangeDataType, raw);

                                // This block only logs; oversized payloads are still converted and
                                // assigned. Byte arrays are flagged above 2048 bytes and every
                                // other type above 256.
                                if (Logger.IsDebugEnabled)
                                {
                                    if ((entityTypeInformation.DataExchangeDataType == DataExchangeDataType.UInt8Array) && (payloadLength > 2 * 1024))
                                    {
                                        Logger.Debug("Detected suspicious field: Record Type 0x{0:X4} UFN 0x{1:X4} Length {2} Allowed {3}", flashRecord.RecordIdentifier, field.UniqueFieldNumber, payloadLength, 2 * 1024);
                                    }
                                    else if (payloadLength > 256)
                                    {
                                        Logger.Debug("Detected suspicious field: Record Type 0x{0:X4} UFN 0x{1:X4} Length {2} Allowed {3}", flashRecord.RecordIdentifier, field.UniqueFieldNumber, payloadLength, 256);
                                    }
                                }

                                // For a single-value property each field overwrites the previous
                                // one, so the field with the highest sequence number wins.
                                if (!entityTypeInformation.IsRepeatable)
                                {
                                    if (entityTypeInformation.PropertyInfo.PropertyType.IsNullableEnum())
                                    {
                                        // A null converted value leaves a nullable enum property
                                        // at its default; otherwise the value's text is parsed
                                        // case-insensitively into the underlying enum type.
                                        if (value != null)
                                        {
                                            var enumType = Nullable.GetUnderlyingType(entityTypeInformation.PropertyInfo.PropertyType);
                                            entityTypeInformation.PropertyInfo.SetValue(mainObject, Enum.Parse(enumType, value.ToString(), true));
                                        }
                                    }
                                    else if (entityTypeInformation.PropertyInfo.PropertyType.IsEnum)
                                    {
                                        // Parsing the value's string form lets either a member
                                        // name or a numeric value map to the enum member.
                                        entityTypeInformation.PropertyInfo.SetValue(mainObject, Enum.Parse(entityTypeInformation.PropertyInfo.PropertyType, value.ToString(), true));
                                    }
                                    else
                                    {
                                        entityTypeInformation.PropertyInfo.SetValue(mainObject, value);
                                    }
                                }
                                else
                                {
                                    // Repeatable properties collect every field value in one
                                    // collection. A missing collection is created from the
                                    // property's own type, so that type must be instantiable
                                    // without arguments.
                                    var currentList = entityTypeInformation.PropertyInfo.GetValue(mainObject);
                                    if (currentList == null)
                                    {
                                        lock (this._instanceCreationLocker)
                                        {
                                            if (currentList == null)
                                            {
                                                var instance = Activator.CreateInstance(entityPropertyType);
                                                entityTypeInformation.PropertyInfo.SetValue(mainObject, instance);
                                            }
                                        }

                                        currentList = entityTypeInformation.PropertyInfo.GetValue(mainObject);
                                    }

                                    // Values are appended only when the collection implements the
                                    // non-generic IList; any other collection type receives
                                    // nothing.
                                    if (currentList is System.Collections.IList iL)
                                    {
                                        iL.Add(value);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Logs which field failed and rethrows. The outer handler then logs
                            // the same exception again with the entity type, and the whole call
                            // fails without returning partial results.
                            Logger.Error(ex, "Failure while fetching data of entity \"{0}\" for UFN \"{1}\"", type, entityTypeInformation.UniqueFieldNumber);
                            throw;
                        }
                    }

                    result.Add(mainObject);
                }

                return result;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failure while fetching entities of type {0}", type);
                throw;
            }
        }
    }
}
