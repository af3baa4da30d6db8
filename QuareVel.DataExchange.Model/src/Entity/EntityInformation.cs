/*
 * Reads an entity type's record and column attributes by reflection and flattens them into a
 * system, a list of record identifiers and one EntityFieldTypeInformation per column attribute.
 * The constructor calls BuildFieldInformation, which sets DataExchangeSystem and RecordIdentifiers
 * as side effects before building the field list, so the system is known when it picks between
 * numeric field numbers and string identifiers. Create is a static factory with the same checks as
 * the constructor.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using QuareVel.DataExchange.Model.Attribute;

namespace QuareVel.DataExchange.Model.Entity
{
    public class EntityInformation
    {
        public Type Type { get; private set; }
        public DataExchangeSystem DataExchangeSystem { get; set; }
        /// <summary>
        /// Set inside BuildFieldInformation; only filled for PathFlashDataRecord types.
        /// </summary>
        public List<ushort> RecordIdentifiers { get; private set; }
        public List<EntityFieldTypeInformation> EntityFieldTypeInformation { get; private set; }

        public EntityInformation(Type type)
        {
            if (type == null) throw new ArgumentNullException(nameof(type));

            Type                     = type;
            EntityFieldTypeInformation = BuildFieldInformation(type);
        }

        private List<EntityFieldTypeInformation> BuildFieldInformation(Type type)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));

            RecordIdentifiers = new List<ushort>();
            if (type.GetCustomAttributes(typeof(DataExchangeRecordAttribute), false) is IEnumerable<DataExchangeRecordAttribute> recordAttributes)
            {
                foreach (DataExchangeRecordAttribute recordAttribute in recordAttributes)
                {
                    if (recordAttribute == null) continue;

                    // Each record attribute overwrites the system, so with several the last one
                    // enumerated decides; with none it stays Empty, the default.
                    DataExchangeSystem = recordAttribute.DataExchangeSystem;
                    // Record identifiers are kept only for PathFlashDataRecord; Convert.ToUInt16
                    // here is not guarded, so an identifier above 65535 throws OverflowException
                    // from the constructor.
                    if ((DataExchangeSystem == DataExchangeSystem.PathFlashDataRecord) && recordAttribute.Identifier != null)
                        RecordIdentifiers.Add(Convert.ToUInt16(recordAttribute.Identifier));
                }
            }

            List<EntityFieldTypeInformation> entityFieldTypeInformation = new();

            // Must follow the record attribute loop, since it reads the system set there.
            bool isOla           = DataExchangeSystem == DataExchangeSystem.PathFlashDataRecord;

            // Extract all DataExchangeColumnAttribute from the given type
            PropertyInfo[] propertyInfos = type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.SetProperty | BindingFlags.GetProperty);
            Type dataRecordFieldType = typeof(DataExchangeColumnAttribute);

            foreach (PropertyInfo propertyInfo in propertyInfos)
            {
                // Inherited attributes count too; because AllowMultiple is true, one property can
                // yield several field entries, one per attribute.
                object[] exstructDataFieldAttributes = propertyInfo.GetCustomAttributes(dataRecordFieldType, true);

                foreach (object attribute in exstructDataFieldAttributes)
                {
                    // Check whether we found a valid attribute
                    if (attribute is not DataExchangeColumnAttribute dataRecordFieldAttribute)
                        continue;

                    // Now copy relevant aspects of the attribute into the Entity Information attribute
                    EntityFieldTypeInformation exstructDataRecordEntityFieldTypeInformation = new()
                    {
                        PropertyName           = propertyInfo.Name,
                        PropertyInfo           = propertyInfo,
                        DataExchangeDataType   = dataRecordFieldAttribute.DataExchangeDataType,
                        IsRepeatable           = dataRecordFieldAttribute.IsRepeatable,
                        MinLength              = dataRecordFieldAttribute.MinLength,
                        MaxLength              = dataRecordFieldAttribute.MaxLength,
                        IsMandatory            = dataRecordFieldAttribute.IsMandatory,
                        InputFormat            = dataRecordFieldAttribute.ImportFormat,
                        OutputFormat           = dataRecordFieldAttribute.ExportFormat,
                        OrderNumber            = dataRecordFieldAttribute.OrderNumber,
                        CsvHeaderOnly          = dataRecordFieldAttribute.CsvHeaderOnly,
                        PadToEvenLength        = dataRecordFieldAttribute.PadToEvenLength
                    };

                    if (exstructDataRecordEntityFieldTypeInformation.IsRepeatable)
                    {
                        bool isPropertyTypeEnumerable = propertyInfo.PropertyType != typeof(IEnumerable<>);
                        if (!isPropertyTypeEnumerable)
                            throw new InvalidOperationException($"Class {type} defined property {propertyInfo.Name} as repeatable but it isn't an IEnumerable.");
                    }

                    try
                    {
                        // For PathFlashDataRecord a column needs an identifier convertible to
                        // ushort: attributes without one are skipped, and a value outside that
                        // range, e.g. an enum value of 70000 stored as 70000u, throws
                        // OverflowException and is dropped by the catch below.
                        if (isOla)
                        {
                            if (dataRecordFieldAttribute.Identifier != null)
                            {
                                exstructDataRecordEntityFieldTypeInformation.UniqueFieldNumber = Convert.ToUInt16(dataRecordFieldAttribute.Identifier);
                                entityFieldTypeInformation.Add(exstructDataRecordEntityFieldTypeInformation);
                            }
                        }
                        else
                        {
                            // Only string identifiers are used by name; an enum identifier was
                            // stored as uint, becomes null here, and so, like a null or empty
                            // string, falls back to the property name, e.g. property BirthDate
                            // gets Identifier "BirthDate".
                            string fieldName = dataRecordFieldAttribute.Identifier as string;
                            exstructDataRecordEntityFieldTypeInformation.Identifier = string.IsNullOrEmpty(fieldName) ? exstructDataRecordEntityFieldTypeInformation.PropertyName : fieldName;
                            entityFieldTypeInformation.Add(exstructDataRecordEntityFieldTypeInformation);
                        }
                    }
                    catch (InvalidCastException) { }
                    catch (OverflowException) { }
                }
            }

            // Entries follow the order GetProperties and GetCustomAttributes return; OrderNumber
            // is copied but not used for sorting here.
            return entityFieldTypeInformation;
        }

        /// <summary>
        /// Same null check as the constructor, so either entry point rejects a null type.
        /// </summary>
        public static EntityInformation Create(Type type)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));

            return new EntityInformation(type);
        }
    }
}
