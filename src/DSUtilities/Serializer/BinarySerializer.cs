using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace DSUtilities.Serializer
{
    public interface IBinarySerializer<T>
    {
        T Deserialize(byte[] serialized, SerializationBinder binder);
    }

    public sealed class SerializerFactory<T>
    {
        public static readonly SerializerFactory<T> Instance = new SerializerFactory<T>();

        SerializerFactory()
        {
        }

        public IBinarySerializer<T> CreateBinarySerializer()
        {
            return new BinarySerializer();
        }

        /// <summary>
        /// Reads a BinaryFormatter stream, binding its types through the binder it is handed.
        /// </summary>
        sealed class BinarySerializer : IBinarySerializer<T>
        {
            public T Deserialize(byte[] serialized, SerializationBinder binder)
            {
                using (var stream = new MemoryStream(serialized))
                {
                    return (T)new BinaryFormatter { Binder = binder }.Deserialize(stream);
                }
            }
        }
    }
}
