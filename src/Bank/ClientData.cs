/*
 * Holds one static dictionary from string keys to objects for the whole process. SetData stores a
 * copy made by Copy, and GetData hands back another copy of what is stored. The overloads without
 * a key use typeof(T).FullName as the key, so they reach only each other's entries and not those
 * stored under a chosen key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Bank
{
    /// <summary>
    /// Process-wide key/value store that hands data from one page to the next and keeps the API
    /// replies. Every Get and Set works on its own copy, so a caller may change what it read.
    /// </summary>
    public static class ClientData
    {
        private static Dictionary<string, object> dicData = new Dictionary<string, object>();

        public static bool IsData(string _key)
        {
            return dicData.ContainsKey(_key);
        }

        public static T GetData<T>(string _key, T _default = default(T), bool _isSave = false)
        {
            object data;
            // A missing key, a stored null or a value of another type all give _default rather
            // than an exception.
            if (dicData.TryGetValue(_key, out data) && data is T)
            {
                return (T)Copy(data);
            }
            return _default;
        }

        public static T GetData<T>(string _key, bool _isSave)
        {
            return GetData<T>(_key, default(T), _isSave);
        }

        public static T GetData<T>(T _default, bool _isSave = false) where T : new()
        {
            return GetData<T>(typeof(T).FullName, _default, _isSave);
        }

        public static T SetData<T>(string _key, T _data, bool _isSave = false)
        {
            dicData[_key] = Copy(_data);
            // Returns the caller's own object, not the stored copy.
            return _data;
        }

        public static T SetData<T>(T _data, bool _isSave = false) where T : new()
        {
            return SetData<T>(typeof(T).FullName, _data, _isSave);
        }

        public static void ClearData()
        {
            dicData.Clear();
        }

        public static void ClearData(string _key)
        {
            dicData.Remove(_key);
        }

        /// <summary>
        /// Deep copy of records, lists and arrays; engine objects, strings and delegates are shared.
        /// </summary>
        private static object Copy(object _data)
        {
            if (_data == null || _data is string || _data is UnityEngine.Object || _data is Delegate) return _data;
            Type type = _data.GetType();
            // Boxed primitives and enums hold no references, so the same box is returned.
            if (type.IsPrimitive || type.IsEnum) return _data;
            if (_data is Array)
            {
                // Clone keeps the element type; each slot is then replaced by a copy of its
                // element.
                Array array = (Array)((Array)_data).Clone();
                for (int i = 0; i < array.Length; i++) array.SetValue(Copy(array.GetValue(i)), i);
                return array;
            }
            if (_data is IList && type.IsGenericType)
            {
                // Needs a public parameterless constructor; items are copied in order.
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)_data) list.Add(Copy(item));
                return list;
            }
            if (_data is IDictionary && type.IsGenericType)
            {
                IDictionary dic = (IDictionary)Activator.CreateInstance(type);
                foreach (DictionaryEntry item in (IDictionary)_data) dic.Add(item.Key, Copy(item.Value));
                return dic;
            }
            // MemberwiseClone is protected, so it is invoked through reflection. The loop then
            // replaces each non-primitive field with its own copy. It walks the base types because
            // DeclaredOnly lists only each type's own fields, so inherited private fields are
            // reached on their own type.
            object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_data, null);
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.FieldType.IsPrimitive) field.SetValue(copy, Copy(field.GetValue(_data)));
                }
            }
            return copy;
        }
    }
}
