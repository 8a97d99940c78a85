namespace ZALRELIN.Device
{
    using System;
    using System.Collections;
    using System.Globalization;
    using System.Reflection;

    /// <summary>
    /// Turns objects into DataObjects and back. A bool, number, enum, char, string, DateTime or
    /// byte[] is a single value (numbers and enums as long or double); an array or list becomes a
    /// list of values; any other object becomes a DataObject of its public fields and its public
    /// properties that can be read and written, by name. Members missing from the data keep the
    /// value they have.
    /// </summary>
    internal class DataObjectHandler
    {
        public DataObjectHandler()
        {
        }

        /// <summary>A new object of the type, from the data (a value type when the data holds one value).</summary>
        public object ParseObject(DataObject data, Type objType)
        {
            if (!IsRecord(objType))
            {
                return FromData(data.Value, objType);
            }
            object obj = Activator.CreateInstance(objType, true);
            this.ParseObject(data, obj, objType);
            return obj;
        }

        /// <summary>Sets the members of obj, as members of the type given, from the data.</summary>
        public void ParseObject(DataObject data, object obj, Type objType)
        {
            foreach (MemberInfo member in Members(objType))
            {
                if (!data.Contains(member.Name))
                {
                    continue;
                }
                FieldInfo field = member as FieldInfo;
                if (field != null)
                {
                    field.SetValue(obj, FromData(data[member.Name], field.FieldType));
                }
                else
                {
                    PropertyInfo property = (PropertyInfo)member;
                    property.SetValue(obj, FromData(data[member.Name], property.PropertyType), null);
                }
            }
        }

        /// <summary>Puts obj, as an object of the type given, into the data.</summary>
        public void BuildData(DataObject data, Type objType, object obj)
        {
            if (!IsRecord(objType))
            {
                data.Value = ToData(obj, objType);
                return;
            }
            foreach (MemberInfo member in Members(objType))
            {
                FieldInfo field = member as FieldInfo;
                if (field != null)
                {
                    data[member.Name] = ToData(field.GetValue(obj), field.FieldType);
                }
                else
                {
                    PropertyInfo property = (PropertyInfo)member;
                    data[member.Name] = ToData(property.GetValue(obj, null), property.PropertyType);
                }
            }
        }

        private static bool IsRecord(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return !(type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(byte[]) || typeof(IList).IsAssignableFrom(type));
        }

        private static MemberInfo[] Members(Type type)
        {
            ArrayList members = new ArrayList();
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!field.IsInitOnly)
                {
                    members.Add(field);
                }
            }
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0
                    && property.GetGetMethod() != null && property.GetSetMethod() != null)
                {
                    members.Add(property);
                }
            }
            return (MemberInfo[])members.ToArray(typeof(MemberInfo));
        }

        private object ToData(object value, Type type)
        {
            if (value == null)
            {
                return null;
            }
            if (value is bool || value is string || value is DateTime || value is byte[])
            {
                return value;
            }
            if (value is float || value is double || value is decimal)
            {
                return Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
            if (value is Enum)
            {
                value = Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()), CultureInfo.InvariantCulture);
            }
            if (value is ulong)
            {
                return unchecked((long)(ulong)value);
            }
            if (value is char)
            {
                return (long)(char)value;
            }
            if (value.GetType().IsPrimitive)
            {
                return Convert.ToInt64(value, CultureInfo.InvariantCulture);
            }
            IList list = value as IList;
            if (list != null)
            {
                Type itemType = ItemType(type);
                object[] items = new object[list.Count];
                for (int i = 0; i < items.Length; i++)
                {
                    items[i] = this.ToData(list[i], itemType);
                }
                return items;
            }
            DataObject data = new DataObject();
            this.BuildData(data, value.GetType(), value);
            return data;
        }

        private object FromData(object data, Type type)
        {
            Type valueType = Nullable.GetUnderlyingType(type) ?? type;
            if (data == null)
            {
                return valueType.IsValueType && valueType == type ? Activator.CreateInstance(type) : null;
            }
            if (valueType.IsEnum)
            {
                return Enum.ToObject(valueType, (long)data);
            }
            if (valueType == typeof(char))
            {
                return (char)(long)data;
            }
            if (valueType == typeof(ulong))
            {
                return unchecked((ulong)(long)data);
            }
            if (valueType.IsPrimitive || valueType == typeof(decimal))
            {
                return Convert.ChangeType(data, valueType, CultureInfo.InvariantCulture);
            }
            if (data is DataObject)
            {
                return this.ParseObject((DataObject)data, type);
            }
            object[] items = data as object[];
            if (items != null)
            {
                Type itemType = ItemType(type);
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(itemType, items.Length);
                    for (int i = 0; i < items.Length; i++)
                    {
                        array.SetValue(this.FromData(items[i], itemType), i);
                    }
                    return array;
                }
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in items)
                {
                    list.Add(this.FromData(item, itemType));
                }
                return list;
            }
            return data;
        }

        /// <summary>The type of an array's or list's items; object when the list does not say.</summary>
        private static Type ItemType(Type listType)
        {
            if (listType.IsArray)
            {
                return listType.GetElementType();
            }
            if (listType.IsGenericType)
            {
                return listType.GetGenericArguments()[0];
            }
            return typeof(object);
        }
    }
}
