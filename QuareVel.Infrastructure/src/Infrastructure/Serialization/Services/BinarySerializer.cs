/*
 * Serializes objects to byte arrays and back with BinaryFormatter, building a new formatter on
 * every call and handing it the optional binder. The sequence methods pass their work to the
 * single-object methods using an array type.
 */
namespace QuareVel.Infrastructure.Serialization.Services {
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;


    /// <summary>
    /// Standard serializer of EntitySerializer: the framework's binary formatter. A sequence is
    /// written as one array, so ConvertToEntities reads back what ConvertToBinaries wrote.
    /// </summary>
    public static class BinarySerializer {
        /// <summary>
        /// The bytes are copied out with ToArray inside the using block, so the returned array
        /// stays valid after the stream is disposed.
        /// </summary>
        public static byte[] ConvertToBinary<T>(T entity, SerializationBinder binder = null) where T : class {
            using (var stream = new MemoryStream()) {
                CreateFormatter(binder).Serialize(stream, entity);
                return stream.ToArray();
            }
        }

        public static byte[] ConvertToBinaries<T>(IEnumerable<T> entities, SerializationBinder binder = null) where T : class {
            // A null sequence stays null through the ?. and is passed to the formatter as it is.
            return ConvertToBinary(entities?.ToArray(), binder);
        }

        public static TEntity ConvertToEntity<TEntity>(byte[] serializedEntity, SerializationBinder binder = null) where TEntity : class {
            using (var stream = new MemoryStream(serializedEntity)) {
                // The as cast yields null instead of throwing when the stored object is not a
                // TEntity.
                return CreateFormatter(binder).Deserialize(stream) as TEntity;
            }
        }

        public static IEnumerable<TEntity> ConvertToEntities<TEntity>(byte[] serializedEntities, SerializationBinder binder = null) where TEntity : class {
            // Data that does not hold an array assignable to TEntity[] comes back as null through
            // the as cast in ConvertToEntity.
            return ConvertToEntity<TEntity[]>(serializedEntities, binder);
        }

        /// <summary>
        /// With a null binder the formatter resolves types in its default way.
        /// </summary>
        private static BinaryFormatter CreateFormatter(SerializationBinder binder) {
            return new BinaryFormatter { Binder = binder };
        }
    }
}
