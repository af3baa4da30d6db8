/*
 * Builds, by reflection, the data exchange description of one entity type. It takes the record
 * identifiers and the system from the type's record attributes, and makes one field entry for each
 * column attribute on the type's public instance properties. The constructor does all the work
 * eagerly, so once it finishes, both lists exist and are never null.
 * EntityInformationProviderService caches one instance per type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.DataExchange.Description;
using QuareVel.Infrastructure.ExceptionManagement.Services;

namespace QuareVel.DataExchangeManagement.Model
{
    public class EntityInformation
    {
        public Type Type { get; private set; }

        public DataExchangeSystem DataExchangeSystem { get; set; }

        /// <summary>
        /// Numeric record identifiers, one for each record attribute, each converted to ushort.
        /// </summary>
        public List<ushort> RecordIdentifiers { get; private set; }

        public List<EntityFieldTypeInformation> EntityFieldTypeInformation { get; private set; }

        public EntityInformation(Type type)
        {
            // Rejects null before any reflection runs.
            Type = type ?? throw new ArgumentNullException(nameof(type));
            BuildFieldInformation(type);
        }

        private void BuildFieldInformation(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException(nameof(type));
            }

            // Only attributes declared directly on the type count, because inherit is false. If
            // the cast gives null or the list is empty, no record identifiers are collected and
            // DataExchangeSystem keeps its default.
            var attributes = type.GetCustomAttributes(typeof(DataExchangeRecordAttribute), false) as IEnumerable<DataExchangeRecordAttribute>;
            RecordIdentifiers = new List<ushort>();
            if (attributes != null && attributes.Any())
            {
                foreach (var t in attributes)
                {
                    try
                    {
                        if (t.Identifier == null)
                        {
                            // A record attribute without an identifier is an error for the whole
                            // type, thrown through the exception factory.
                            throw ExceptionFactory.Instance.CreateException<InvalidOperationException>($"The type {type} hasn't defined a record identifier.");
                        }

                        // Convert.ToUInt16 fails for values outside 0..65535. With several record
                        // attributes, DataExchangeSystem ends up as the system of the last one
                        // enumerated.
                        RecordIdentifiers.Add(Convert.ToUInt16(t.Identifier));
                        DataExchangeSystem = t.DataExchangeSystem;
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }

            EntityFieldTypeInformation = new List<EntityFieldTypeInformation>();
            // Only public instance properties are examined.
            var properties = type.GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.SetProperty);
            if (properties != null && properties.Any())
            {
                foreach (var prop in properties)
                {
                    var attr = prop.GetCustomAttributes(typeof(DataExchangeColumnAttribute), true).ToList();
                    foreach (var at in attr)
                    {
                        if (at is DataExchangeColumnAttribute xregAttr)
                        {
                            // Copies the column settings. The attribute's system, order number and
                            // quoting options are not carried over.
                            var test = new EntityFieldTypeInformation()
                            {
                                PropertyName = prop.Name,
                                PropertyInfo = prop,
                                DataExchangeDataType = xregAttr.DataExchangeDataType,
                                IsRepeatable = xregAttr.IsRepeatable,
                                MinLength = xregAttr.MinLength,
                                MaxLength = xregAttr.MaxLength,
                                IsMandatory = xregAttr.IsMandatory,
                                InputFormat = xregAttr.ImportFormat,
                                OutputFormat = xregAttr.ExportFormat
                            };

                            if (test.IsRepeatable)
                            {
                                var isEnumerable = prop.PropertyType != typeof(IEnumerable<>);
                                if (!isEnumerable)
                                {
                                    throw ExceptionFactory.Instance.CreateException<InvalidOperationException>($"Class {type} defined property {prop.Name} as repeatable but isn't an IEnumerable.");
                                }
                            }

                            try
                            {
                                // Columns with a null identifier are left out. A numeric
                                // identifier becomes the field number, so 12 gives 12. An
                                // identifier of 70000 overflows ushort, and that column is
                                // silently dropped, as is one whose identifier cannot be cast.
                                if (xregAttr.Identifier != null)
                                {
                                    test.UniqueFieldNumber = Convert.ToUInt16(xregAttr.Identifier);
                                    EntityFieldTypeInformation.Add(test);
                                }
                            }
                            catch (InvalidCastException)
                            {
                            }
                            catch (OverflowException)
                            {
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A factory equivalent to the constructor, with the same null check.
        /// </summary>
        public static EntityInformation Create(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException(nameof(type));
            }

            return new EntityInformation(type);
        }
    }
}
