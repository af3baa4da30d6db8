using QuareVel.Extensions.Contracts.Services;
using System;

namespace QuareVel.Extensions.Services
{
    /// <summary>
    /// Provides helping methods for retrieving specific type information.
    /// </summary>
    internal class TypeInformationService : ITypeInformationService
    {
        /// <summary>
        /// Determines whether the specified type is a nullable enum.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>
        ///   <c>true</c> if the specified type is nullable enum; otherwise, <c>false</c>.
        /// </returns>
        public bool IsNullableEnum(Type type)
        {
            if (type is null)
            {
                return false;
            }

            var underlyingType = Nullable.GetUnderlyingType(type);
            // Only Nullable<T> types have an underlying type, so a plain enum type returns false.
            return (underlyingType is not null) && underlyingType.IsEnum;
        }

        /// <summary>
        /// Determines whether the specified type is a nullable value type.
        /// </summary>
        /// <param name="nullableType">Type of the nullable.</param>
        /// <returns>
        ///   <c>true</c> if the specified type is nullable primitive; otherwise, <c>false</c>.
        /// </returns>
        public bool IsNullablePrimitive(Type nullableType)
        {
            // A null type throws here, unlike IsNullableEnum, which returns false.
            var underlyingType = Nullable.GetUnderlyingType(nullableType);
            return (underlyingType is not null) && underlyingType.IsPrimitive;
        }
    }
}
