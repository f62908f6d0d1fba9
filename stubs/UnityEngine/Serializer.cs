// Stand-in for Unity's serializer as the scripts meet it: serialized fields (public, or
// [SerializeField], not [NonSerialized]) hold strings, lists, arrays, UnityEvents and
// [Serializable] classes (also inside [Serializable] structs) that are never null; a reference the
// scene would have assigned becomes a placeholder object carrying what the field asks for (unless
// the builder says the scene leaves it empty);
// Instantiate copies serialized fields and points references inside the copy into the copy (a
// UnityEvent keeps the listeners that sit inside the copy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serializer
    {
        /// <summary>
        /// Placeholders are made at most two levels deep; past that a reference stays null, as an
        /// unassigned reference is in Unity.
        /// </summary>
        const int MaxDepth = 2;
        static readonly Assembly stubs = typeof(Object).Assembly;
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        /// <summary>The (component, field) references the scene being built leaves empty.</summary>
        internal static readonly HashSet<KeyValuePair<object, string>> leftEmpty = new HashSet<KeyValuePair<object, string>>();

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        /// <summary>The serialized fields of the game's own types (the stand-in's base classes left out).</summary>
        internal static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] fields;
            if (fieldCache.TryGetValue(type, out fields)) return fields;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t.Assembly != stubs && t != typeof(object); t = t.BaseType)
                list.AddRange(t.GetFields(Declared).Where(IsSerialized));
            return fieldCache[type] = list.ToArray();
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly
                && (t.IsSerializable || t.IsDefined(typeof(SerializableAttribute), false)) && t.GetConstructor(Type.EmptyTypes) != null;
        }
        /// <summary>A [Serializable] struct of the game's own, whose fields Unity serializes as a class's.</summary>
        static bool IsSerializableStruct(Type t)
        {
            return t.IsValueType && !t.IsPrimitive && !t.IsEnum && t.Assembly != stubs && t.Assembly != typeof(object).Assembly && t.IsSerializable;
        }
        static Type ListElement(Type t)
        {
            if (t.IsArray) return t.GetElementType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
            return null;
        }

        /// <summary>Strings, lists, arrays and [Serializable] classes of the serialized fields are never null.</summary>
        internal static void InitFields(object obj, int depth = 0)
        {
            // Nesting stops after six levels here, whereas Unity's own serialization depth limit
            // is 10.
            if (obj == null || depth > 6) return;
            foreach (FieldInfo f in Fields(obj.GetType()))
            {
                object v = f.GetValue(obj);
                Type t = f.FieldType;
                if (v == null)
                {
                    if (t == typeof(string)) v = "";
                    else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                    else if (ListElement(t) != null) v = Activator.CreateInstance(t);
                    else if (IsSerializableClass(t)) v = Activator.CreateInstance(t, true);
                    if (v != null) f.SetValue(obj, v);
                }
                if (v != null && IsSerializableClass(v.GetType()) && v.GetType().Assembly != stubs) InitFields(v, depth + 1);
                else if (v != null && IsSerializableStruct(t)) { InitFields(v, depth + 1); f.SetValue(obj, v); }
                else if (v is IList list && ListElement(t) != null && IsSerializableClass(ListElement(t)))
                    foreach (object item in list) InitFields(item, depth + 1);
                else if (v is IList structs && ListElement(t) != null && IsSerializableStruct(ListElement(t)))
                    for (int i = 0; i < structs.Count; i++) { object item = structs[i]; InitFields(item, depth + 1); structs[i] = item; }
            }
        }

        /// <summary>Fills each null reference of a component with a placeholder, as the scene would
        /// have assigned something there.</summary>
        internal static void FillReferences(Component c, int depth)
        {
            FillObject(c, c.gameObject, depth, 0);
        }
        static void FillObject(object obj, GameObject owner, int depth, int nest)
        {
            if (nest > 4) return;
            foreach (FieldInfo f in Fields(obj.GetType()))
            {
                Type t = f.FieldType;
                object v = f.GetValue(obj);
                if (typeof(Object).IsAssignableFrom(t))
                {
                    if ((Object)v == null && !leftEmpty.Contains(new KeyValuePair<object, string>(obj, f.Name)))
                    {
                        Object p = Placeholder(t, f.Name, owner, depth);
                        if (p != null) f.SetValue(obj, p);
                    }
                }
                else if (ListElement(t) != null && v is IList list)
                {
                    Type e = ListElement(t);
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (typeof(Object).IsAssignableFrom(e) && (Object)list[i] == null)
                        {
                            Object p = Placeholder(e, f.Name + i, owner, depth);
                            if (p != null) list[i] = p;
                        }
                        else if (list[i] != null && IsSerializableClass(e)) FillObject(list[i], owner, depth, nest + 1);
                    }
                }
                else if (v != null && IsSerializableClass(t) && t.Assembly != stubs) FillObject(v, owner, depth, nest + 1);
            }
        }

        static readonly Dictionary<Type, Type> concrete = new Dictionary<Type, Type>
        {
            { typeof(Component), typeof(Transform) }, { typeof(Behaviour), typeof(MonoBehaviour) },
            { typeof(Renderer), typeof(MeshRenderer) }, { typeof(Collider), typeof(BoxCollider) },
        };

        internal static Object Placeholder(Type t, string fieldName, GameObject owner, int depth)
        {
            if (concrete.ContainsKey(t)) t = concrete[t];
            if (t.IsAbstract || t.IsInterface)
            {
                Type found = stubs.GetTypes().FirstOrDefault(x => t.IsAssignableFrom(x) && !x.IsAbstract && x.IsPublic);
                if (found == null) return null;
                t = found;
            }
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                if (depth > MaxDepth) return null;
                GameObject go = null;
                Engine.Suspend(() =>
                {
                    go = new GameObject(fieldName) { isPlaceholder = true };
                    // A field whose name contains "prefab" gets a placeholder kept out of the
                    // scene as an asset, not one parented under the owner.
                    if (fieldName.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0) { go.isAsset = true; Engine.RemoveRoot(go); }
                    else go.transform.SetParent(owner.transform, false);
                });
                if (t == typeof(GameObject)) return go;
                if (typeof(Transform).IsAssignableFrom(t)) return go.transform;
                Component comp = null;
                Engine.Suspend(() => { go.isPlaceholder = false; comp = go.AddComponent(t); go.isPlaceholder = true; });
                if (depth + 1 <= MaxDepth) FillReferences(comp, depth + 1);
                return comp;
            }
            if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            Object asset = (Object)Activator.CreateInstance(t, true);
            asset.name = fieldName;
            InitFields(asset);
            return asset;
        }
    }

    internal static class Cloner
    {
        static readonly Assembly stubs = typeof(Object).Assembly;
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Transform parent, bool worldStays)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyAll(original, copy, new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = null;
            Engine.Suspend(() =>
            {
                clone = CloneTree(srcGo, map);
                clone.name = srcGo.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                    if (pair.Key is Component src && !(src is Transform)) CopyAll(src, (Component)pair.Value, map);
                if (parent != null) clone.transform.SetParent(parent, worldStays);
            });
            Engine.Refresh(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name) { active = src.active, tag = src.tag, layer = src.layer, isPlaceholder = src.isPlaceholder };
            map[src] = go;
            RectTransform s = src.rect, d = go.rect;
            d.localPosition = s.localPosition; d.localRotation = s.localRotation; d.localScale = s.localScale;
            d.anchorMin = s.anchorMin; d.anchorMax = s.anchorMax; d.pivot = s.pivot; d.sizeDelta = s.sizeDelta;
            map[s] = d;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = go;
                if (c is Behaviour b) ((Behaviour)copy).isEnabled = b.isEnabled;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.rect.children)
                if (!child.go.destroyed) CloneTree(child.go, map).transform.SetParent(go.transform, false);
            return go;
        }

        static void CopyAll(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Declared))
                    if (t.Assembly == stubs ? !f.IsInitOnly : Serializer.IsSerialized(f))
                        f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            // A [Serializable] struct of the game's own is copied field by field, so its references move into the copy too.
            if (v == null || v is string) return v;
            Type vt = v.GetType();
            if (vt.IsValueType && (vt.IsPrimitive || vt.IsEnum || vt.Assembly == stubs || vt.Assembly == typeof(object).Assembly)) return v;
            if (v is Object o) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            if (v is Delegate || depth > 8) return v;
            if (v is Events.UnityEventBase e)
            {
                Events.UnityEventBase copy = (Events.UnityEventBase)Activator.CreateInstance(v.GetType());
                foreach (Delegate d in e.persistent)
                    copy.persistent.Add(d.Target is Object target && map.TryGetValue(target, out Object m) ? Delegate.CreateDelegate(d.GetType(), m, d.Method) : d);
                return copy;
            }
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return copy;
            }
            Type t = v.GetType();
            if (v is IList list && t.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list) copy.Add(CopyValue(item, map, depth + 1));
                return copy;
            }
            // A non-[Serializable] class or a dictionary in a serialized field keeps the
            // original's instance, so the original and the copy share it; Unity does not serialize
            // these, so its copy would not receive the original's instance.
            if (!t.IsSerializable && t.Assembly != stubs) return v;
            if (v is IDictionary) return v;
            // Every declared field is copied here, including ones Unity's serializer skips
            // (private without [SerializeField], [NonSerialized], readonly), so those carry the
            // original's values into the copy, unlike Unity's Instantiate.
            object clone = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
                foreach (FieldInfo f in b.GetFields(Declared))
                    f.SetValue(clone, CopyValue(f.GetValue(v), map, depth + 1));
            return clone;
        }
    }
}
