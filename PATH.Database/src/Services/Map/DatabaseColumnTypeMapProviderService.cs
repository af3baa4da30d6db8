/*
 * Decides whether a CLR property type can be stored as a column and which DatabaseColumnType it
 * becomes. Each query first reduces the type with GetConcreteType, which strips Nullable wrappers
 * and replaces enums with their underlying integral type. It then looks the result up in a fixed
 * table, and anything absent from the table, including null, is unsupported. The nullable and enum
 * checks come from the injected type-information service.
 */
namespace PATH.Database.Services.Map
{
    using System;
    using System.Collections.Generic;
    using Database.Contracts.Model.Schema.Column;
    using Database.Contracts.Services.Map;
    using QuareVel.Extensions.Contracts.Services;

    internal class DatabaseColumnTypeMapProviderService : IProvideDatabaseColumnTypeMapService
    {
        private readonly ITypeInformationService _typeInformationService;
        /// <summary>
        /// Keys are matched exactly, so a type such as decimal or a list type that is not listed
        /// here is unsupported. float and double share Real, and every listed array type is stored
        /// as Binary.
        /// </summary>
        private readonly Dictionary<Type, DatabaseColumnType> _dbTypeMap = new Dictionary<Type, DatabaseColumnType>()
        {
            { typeof(Guid), DatabaseColumnType.Guid },
            { typeof(bool), DatabaseColumnType.Bit },
            { typeof(string), DatabaseColumnType.String },
            { typeof(DateTime), DatabaseColumnType.DateTime },
            { typeof(Nullable<DateTime>), DatabaseColumnType.DateTime },
            { typeof(sbyte), DatabaseColumnType.Int8 },
            { typeof(byte), DatabaseColumnType.UInt8 },
            { typeof(short), DatabaseColumnType.Int16 },
            { typeof(ushort), DatabaseColumnType.UInt16 },
            { typeof(int), DatabaseColumnType.Int32 },
            { typeof(uint), DatabaseColumnType.UInt32 },
            { typeof(long), DatabaseColumnType.Int64 },
            { typeof(ulong), DatabaseColumnType.UInt64 },
            { typeof(float), DatabaseColumnType.Real },
            { typeof(double), DatabaseColumnType.Real },
            // Arrays
            { typeof(Guid[]), DatabaseColumnType.Binary },
            { typeof(DateTime[]), DatabaseColumnType.Binary },
            { typeof(bool[]), DatabaseColumnType.Binary },
            { typeof(byte[]), DatabaseColumnType.Binary },
            { typeof(sbyte[]), DatabaseColumnType.Binary },
            { typeof(short[]), DatabaseColumnType.Binary },
            { typeof(ushort[]), DatabaseColumnType.Binary },
            { typeof(int[]), DatabaseColumnType.Binary },
            { typeof(uint[]), DatabaseColumnType.Binary },
            { typeof(long[]), DatabaseColumnType.Binary },
            { typeof(ulong[]), DatabaseColumnType.Binary },
            { typeof(float[]), DatabaseColumnType.Binary },
            { typeof(double[]), DatabaseColumnType.Binary }
        };

        public DatabaseColumnTypeMapProviderService(ITypeInformationService typeInformationService)
        {
            _typeInformationService = typeInformationService ?? throw new ArgumentNullException(nameof(typeInformationService));
        }

        public bool IsSupportedType(Type propertyType)
        {
            Type concreteType = GetConcreteType(propertyType);

            return concreteType != null && _dbTypeMap.ContainsKey(concreteType);
        }

        public bool TryGet(Type propertyType, out DatabaseColumnType? dbColumnType)
        {
            Type concreteType = GetConcreteType(propertyType);

            // Example: int? reduces to int and yields Int32, an enum based on int also yields
            // Int32, and decimal finds no entry and yields null with false.
            if (concreteType != null && _dbTypeMap.ContainsKey(concreteType))
            { dbColumnType = _dbTypeMap[concreteType]; }
            else { dbColumnType = null; }

            return dbColumnType != null;
        }

        public Type GetConcreteType(Type type)
        {
            Type concreteType = type;

            if (type == null) { return null; }
            // For a nullable primitive the underlying type is returned at once, skipping the enum
            // step.
            if (_typeInformationService.IsNullablePrimitive(type))
            {
                concreteType = Nullable.GetUnderlyingType(concreteType);

                return concreteType;
            }
            else if (_typeInformationService.IsNullableEnum(concreteType))
            { concreteType = Nullable.GetUnderlyingType(concreteType); }
            // This is reached with an unwrapped nullable enum or with the original type. Enums
            // become their underlying integral type, so an enum declared as byte becomes byte and
            // maps to UInt8.
            if (concreteType != null && concreteType.IsEnum) { concreteType = Enum.GetUnderlyingType(concreteType); }
            if (concreteType != null)
            {
                // This final unwrap covers any remaining Nullable<T> that the service checks did
                // not classify.
                var nullableBaseType = Nullable.GetUnderlyingType(concreteType);

                if (nullableBaseType != null) { concreteType = nullableBaseType; }
            }

            return concreteType;
        }
    }
}
