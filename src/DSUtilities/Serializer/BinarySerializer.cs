/*
 * Turns a byte array in the BinaryFormatter format back into an object graph of type T.
 * SerializerFactory<T>.Instance hands out a BinarySerializer, whose Deserialize decodes the bytes
 * into records with NrbfDecoder and walks them from the root with one RecordReader. That reader
 * asks the caller's binder for every class and array element type, and it creates objects only for
 * the types the binder returns. It caches each built object by record id, so shared and circular
 * references resolve to one instance. It also collects IDeserializationCallback objects, which are
 * fired only after the whole graph is built.
 */
using System;
using System.Collections.Generic;
using System.Formats.Nrbf;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;

namespace DSUtilities.Serializer
{
    public interface IBinarySerializer<T>
    {
        T Deserialize(byte[] serialized, SerializationBinder binder);
    }

    public sealed class SerializerFactory<T>
    {
        /// <summary>
        /// One shared instance per T; the private constructor keeps callers on it.
        /// </summary>
        public static readonly SerializerFactory<T> Instance = new SerializerFactory<T>();

        SerializerFactory()
        {
        }

        public IBinarySerializer<T> CreateBinarySerializer()
        {
            // Each call returns a new serializer, and it keeps no state, since every Deserialize
            // makes its own RecordReader.
            return new BinarySerializer();
        }

        /// <summary>
        /// Reads a BinaryFormatter stream without BinaryFormatter: System.Formats.Nrbf decodes its records, and
        /// only the types that the binder it is handed binds are created from them.
        /// </summary>
        sealed class BinarySerializer : IBinarySerializer<T>
        {
            public T Deserialize(byte[] serialized, SerializationBinder binder)
            {
                using (var stream = new MemoryStream(serialized))
                {
                    var reader = new RecordReader(binder);
                    // Decode returns the root record, and Read builds the whole graph from it
                    // before any callback runs.
                    object graph = reader.Read(NrbfDecoder.Decode(stream));
                    reader.RaiseDeserializationEvents();
                    // A root that is not a T fails here with InvalidCastException, after the
                    // callbacks have already run.
                    return (T)graph;
                }
            }
        }
    }

    /// <summary>
    /// Creates the objects of decoded records as BinaryFormatter did: enums from their value, ISerializable
    /// types through their serialization constructor, any other type field by field.
    /// </summary>
    sealed class RecordReader
    {
        static readonly StreamingContext Context = new StreamingContext(StreamingContextStates.All);

        readonly SerializationBinder _binder;
        /// <summary>
        /// Objects built so far, by record id. Arrays and classes that are not ISerializable are
        /// added before their members are read, so a member that points back reaches the same
        /// instance.
        /// </summary>
        readonly Dictionary<SerializationRecordId, object> _objects = new Dictionary<SerializationRecordId, object>();
        readonly List<IDeserializationCallback> _callbacks = new List<IDeserializationCallback>();
        /// <summary>
        /// Ids of ISerializable records whose members are being read; a second add for the same id
        /// means the record reaches itself.
        /// </summary>
        readonly HashSet<SerializationRecordId> _constructing = new HashSet<SerializationRecordId>();

        public RecordReader(SerializationBinder binder)
        {
            _binder = binder;
        }

        public object Read(object value)
        {
            var record = value as SerializationRecord;
            if (record == null)
            {
                // Raw member values that are not records, such as a primitive field's value or
                // null, pass through unchanged.
                return value;
            }

            if (_objects.TryGetValue(record.Id, out object read))
            {
                return read;
            }

            switch (record)
            {
                case PrimitiveTypeRecord primitive:
                    return primitive.Value;
                case ClassRecord classRecord:
                    return ReadClass(classRecord);
                case SZArrayRecord<SerializationRecord> array:
                    return ReadArray(array);
                default:
                    throw new SerializationException($"A record of type {record.RecordType} is not read.");
            }
        }

        public void RaiseDeserializationEvents()
        {
            // Callbacks run in the order their objects were finished, so members come before the
            // objects that hold them; the sender is null.
            foreach (IDeserializationCallback callback in _callbacks)
            {
                callback.OnDeserialization(null);
            }
        }

        Type Bind(System.Reflection.Metadata.TypeName typeName)
        {
            // The binder is the only way a name becomes a Type; a type name with no assembly
            // passes null as the assembly name.
            Type type = _binder.BindToType(typeName.AssemblyName?.FullName, typeName.FullName);
            if (type == null)
            {
                throw new SerializationException($"The type '{typeName.AssemblyQualifiedName}' is not bound.");
            }

            return type;
        }

        object ReadClass(ClassRecord record)
        {
            Type type = Bind(record.TypeName);
            if (type.IsEnum)
            {
                // An enum's record holds its value in the value__ member, and Enum.ToObject turns
                // it into the bound enum type; the result is not cached.
                return Enum.ToObject(type, record.GetRawValue("value__"));
            }

            object obj;
            if (typeof(ISerializable).IsAssignableFrom(type))
            {
                // Its constructor is handed its members' objects, so none of them can hold it.
                if (!_constructing.Add(record.Id))
                {
                    throw new SerializationException($"An object of type '{type}' holds itself.");
                }

                var info = new SerializationInfo(type, new FormatterConverter());
                foreach (string name in record.MemberNames)
                {
                    info.AddValue(name, Read(record.GetRawValue(name)));
                }

                ConstructorInfo constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null, new[] { typeof(SerializationInfo), typeof(StreamingContext) }, null);
                if (constructor == null)
                {
                    throw new SerializationException($"The type '{type}' has no serialization constructor.");
                }

                try
                {
                    obj = constructor.Invoke(new object[] { info, Context });
                }
                catch (TargetInvocationException e)
                {
                    // Rethrows the constructor's own exception with its stack trace; the throw
                    // after it is never reached and only ends the block for the compiler.
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    throw;
                }

                // Cached only after construction, because the object does not exist while its
                // members are read.
                _objects[record.Id] = obj;
            }
            else
            {
                obj = FormatterServices.GetUninitializedObject(type);
                _objects[record.Id] = obj;
                MemberInfo[] members = FormatterServices.GetSerializableMembers(type, Context);
                var values = new object[members.Length];
                for (int i = 0; i < members.Length; i++)
                {
                    values[i] = Read(record.GetRawValue(members[i].Name));
                }

                FormatterServices.PopulateObjectMembers(obj, members, values);
            }

            if (obj is IDeserializationCallback callback)
            {
                _callbacks.Add(callback);
            }

            return obj;
        }

        Array ReadArray(SZArrayRecord<SerializationRecord> record)
        {
            SerializationRecord[] items = record.GetArray();
            // The element type is bound from the array's type name, so an array is only built when
            // the binder returns its element type.
            Array array = Array.CreateInstance(Bind(record.TypeName.GetElementType()), items.Length);
            _objects[record.Id] = array;
            for (int i = 0; i < items.Length; i++)
            {
                array.SetValue(Read(items[i]), i);
            }

            return array;
        }
    }
}
