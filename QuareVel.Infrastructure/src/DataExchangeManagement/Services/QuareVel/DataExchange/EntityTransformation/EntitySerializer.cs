/*
 * Converts entities to bytes and back, choosing the serializer by SerializerType. Each of the four
 * methods hands the Standard case to BinarySerializer, passing the optional SerializationBinder
 * through, and throws for every other serializer type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuareVel.Infrastructure.ExceptionManagement.Services;
using QuareVel.Infrastructure.Serialization.Model;
using QuareVel.Infrastructure.Serialization.Services;

namespace QuareVel.DataExchangeManagement.Services.QuareVel.DataExchange.EntityTransformation
{
    public static class EntitySerializer
    {
        #region Methods

        /// <summary>
        /// Serializes one entity. The binder defaults to null and is handed to BinarySerializer
        /// unchanged.
        /// </summary>
        public static byte[] ConvertToBinary<T>(T entity, SerializerType serializerType = SerializerType.Standard, SerializationBinder binder = null)
            where T : class
        {
            switch (serializerType)
            {
                case SerializerType.Standard:
                {
                    return BinarySerializer.ConvertToBinary(entity, binder);
                }
                case SerializerType.DataExchange_PiecewiseMemory:
                case SerializerType.DataExchange_Unsafe:
                // The two DataExchange_ members and any undefined enum value share this branch and
                // raise a NotImplementedException built by the exception factory, so callers must
                // pass Standard.
                default:
                {
                    throw ExceptionFactory.Instance.CreateException<System.NotImplementedException>();
                }
            }
        }

        /// <summary>
        /// Serializes the whole sequence into a single byte array rather than one array per entity.
        /// </summary>
        public static byte[] ConvertToBinaries<T>(IEnumerable<T> entities, SerializerType serializerType = SerializerType.Standard, SerializationBinder binder = null)
            where T : class
        {
            switch (serializerType)
            {
                case SerializerType.Standard:
                {
                    return BinarySerializer.ConvertToBinaries(entities, binder);
                }
                case SerializerType.DataExchange_PiecewiseMemory:
                case SerializerType.DataExchange_Unsafe:
                default:
                {
                    throw ExceptionFactory.Instance.CreateException<System.NotImplementedException>();
                }
            }
        }

        /// <summary>
        /// The inverse of ConvertToBinary: rebuilds one TEntity from bytes, with the same
        /// restriction on serializer type.
        /// </summary>
        public static TEntity ConvertToEntity<TEntity>(byte[] serializedEntity, SerializerType serializerType = SerializerType.Standard, SerializationBinder binder = null)
            where TEntity : class
        {
            switch (serializerType)
            {
                case SerializerType.Standard:
                {
                    return BinarySerializer.ConvertToEntity<TEntity>(serializedEntity, binder);
                }
                case SerializerType.DataExchange_PiecewiseMemory:
                case SerializerType.DataExchange_Unsafe:
                default:
                {
                    throw ExceptionFactory.Instance.CreateException<System.NotImplementedException>();
                }
            }
        }

        /// <summary>
        /// The inverse of ConvertToBinaries: returns the entities read from one byte array as a
        /// sequence, again only for Standard.
        /// </summary>
        public static IEnumerable<TEntity> ConvertToEntities<TEntity>(byte[] serializedEntities, SerializerType serializerType = SerializerType.Standard, SerializationBinder binder = null)
            where TEntity : class
        {
            switch (serializerType)
            {
                case SerializerType.Standard:
                {
                    return BinarySerializer.ConvertToEntities<TEntity>(serializedEntities, binder);
                }
                case SerializerType.DataExchange_PiecewiseMemory:
                case SerializerType.DataExchange_Unsafe:
                default:
                {
                    throw ExceptionFactory.Instance.CreateException<System.NotImplementedException>();
                }
            }
        }

        #endregion
    }
}
