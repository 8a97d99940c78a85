namespace ZALRELIN.Device
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    /// <summary>
    /// A device object as it is stored (MobileFileSystem.ReadObject, WriteObject): a Value, or
    /// named members, in the order they were set. A value is null, a bool, a long, a double, a
    /// string, a DateTime, a byte[], a DataObject or an object[] of values. DataObjectHandler
    /// turns objects into DataObjects and back.
    /// </summary>
    internal class DataObject
    {
        private const byte NullTag = 0;
        private const byte BooleanTag = 1;
        private const byte IntegerTag = 2;
        private const byte RealTag = 3;
        private const byte StringTag = 4;
        private const byte TimeTag = 5;
        private const byte BytesTag = 6;
        private const byte ObjectTag = 7;
        private const byte ListTag = 8;

        private readonly List<string> names = new List<string>();
        private readonly Dictionary<string, object> members = new Dictionary<string, object>();

        /// <summary>The object's value when it is a single value, not members.</summary>
        public object Value;

        /// <summary>The names of the members, in the order they were first set.</summary>
        public IList<string> Names
        {
            get { return this.names.AsReadOnly(); }
        }

        /// <summary>A member's value; null for a name not set.</summary>
        public object this[string name]
        {
            get
            {
                object value;
                this.members.TryGetValue(name, out value);
                return value;
            }

            set
            {
                if (!this.members.ContainsKey(name))
                {
                    this.names.Add(name);
                }
                this.members[name] = value;
            }
        }

        public bool Contains(string name)
        {
            return this.members.ContainsKey(name);
        }

        /// <summary>Reads an object saved by Save; a stream in another form throws InvalidDataException.</summary>
        public static DataObject Load(Stream stream, SerializeFormat format)
        {
            BinaryReader reader = new BinaryReader(stream, Encoding.UTF8);
            return ReadObject(reader);
        }

        /// <summary>Writes the object (its value, then each member's name and value) to the stream.</summary>
        public void Save(Stream stream, SerializeFormat format)
        {
            BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8);
            this.WriteObject(writer);
            writer.Flush();
        }

        private static DataObject ReadObject(BinaryReader reader)
        {
            DataObject data = new DataObject();
            data.Value = ReadValue(reader);
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                string name = reader.ReadString();
                data[name] = ReadValue(reader);
            }
            return data;
        }

        private void WriteObject(BinaryWriter writer)
        {
            WriteValue(writer, this.Value);
            writer.Write(this.names.Count);
            foreach (string name in this.names)
            {
                writer.Write(name);
                WriteValue(writer, this.members[name]);
            }
        }

        private static object ReadValue(BinaryReader reader)
        {
            byte tag = reader.ReadByte();
            switch (tag)
            {
                case NullTag:
                    return null;

                case BooleanTag:
                    return reader.ReadBoolean();

                case IntegerTag:
                    return reader.ReadInt64();

                case RealTag:
                    return reader.ReadDouble();

                case StringTag:
                    return reader.ReadString();

                case TimeTag:
                    return DateTime.FromBinary(reader.ReadInt64());

                case BytesTag:
                    return reader.ReadBytes(reader.ReadInt32());

                case ObjectTag:
                    return ReadObject(reader);

                case ListTag:
                    object[] list = new object[reader.ReadInt32()];
                    for (int i = 0; i < list.Length; i++)
                    {
                        list[i] = ReadValue(reader);
                    }
                    return list;
            }
            throw new InvalidDataException("DataObject: unknown value tag " + tag);
        }

        private static void WriteValue(BinaryWriter writer, object value)
        {
            if (value == null)
            {
                writer.Write(NullTag);
            }
            else if (value is bool)
            {
                writer.Write(BooleanTag);
                writer.Write((bool)value);
            }
            else if (value is long)
            {
                writer.Write(IntegerTag);
                writer.Write((long)value);
            }
            else if (value is double)
            {
                writer.Write(RealTag);
                writer.Write((double)value);
            }
            else if (value is string)
            {
                writer.Write(StringTag);
                writer.Write((string)value);
            }
            else if (value is DateTime)
            {
                writer.Write(TimeTag);
                writer.Write(((DateTime)value).ToBinary());
            }
            else if (value is byte[])
            {
                byte[] bytes = (byte[])value;
                writer.Write(BytesTag);
                writer.Write(bytes.Length);
                writer.Write(bytes);
            }
            else if (value is DataObject)
            {
                writer.Write(ObjectTag);
                ((DataObject)value).WriteObject(writer);
            }
            else if (value is object[])
            {
                object[] list = (object[])value;
                writer.Write(ListTag);
                writer.Write(list.Length);
                foreach (object item in list)
                {
                    WriteValue(writer, item);
                }
            }
            else
            {
                throw new ArgumentException("DataObject: a " + value.GetType() + " is not a data value");
            }
        }
    }
}
