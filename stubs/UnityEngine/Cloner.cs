// Stand-in of the Unity 4 engine (UnityEngine): what Object.Instantiate does. Not Unity's code.
// A GameObject is cloned with its children and components; the scripts' serialized fields are copied as Unity's
// serializer copies them, and references to objects inside the original point at their clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const int MaxDepth = 7;

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject sourceObject = original as GameObject;
            if ((object)sourceObject == null && original is Component)
            {
                sourceObject = ((Component)original).gameObject;
            }
            if ((object)sourceObject == null)
            {
                return original.CloneAsset();
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            Engine.BeginBatch();
            GameObject clone;
            try
            {
                clone = CloneHierarchy(sourceObject, map);
                clone.name = sourceObject.name + "(Clone)";
                clone.transform.localPosition = position ?? sourceObject.transform.position;
                clone.transform.localRotation = rotation ?? sourceObject.transform.rotation;
                clone.transform.localScale = sourceObject.transform.localScale;
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component && !(pair.Key is Transform))
                    {
                        CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
                    }
                }
            }
            finally
            {
                Engine.EndBatch();
            }
            return (object)sourceObject == (object)original ? clone : map[original];
        }

        private static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            bool wasCreatingAssets = Engine.creatingAssets;
            Engine.creatingAssets = false;
            GameObject clone = new GameObject(source.name);
            Engine.creatingAssets = wasCreatingAssets;
            clone.tag = source.tag;
            clone.layer = source.layer;
            clone.activeSelfFlag = source.activeSelfFlag;
            map[source] = clone;
            map[source.transform] = clone.transform;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            clone.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.isDestroyed)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = clone;
                if (c is Behaviour)
                {
                    ((Behaviour)copy).enabledFlag = ((Behaviour)c).enabledFlag;
                }
                clone.components.Add(copy);
                map[c] = copy;
                Engine.ComponentAdded(copy);
            }
            foreach (Transform child in source.transform.children)
            {
                if (!child.isDestroyed)
                {
                    CloneHierarchy(child.gameObject, map).transform.AttachLocal(clone.transform);
                }
            }
            return clone;
        }

        private static bool IsEngineType(Type type)
        {
            return type.Assembly == typeof(Object).Assembly;
        }

        // Unity serializes public and [SerializeField] fields; the engine's own components keep all their state.
        private static bool IsSerialized(FieldInfo f, bool engineType)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
            {
                return false;
            }
            if (engineType)
            {
                return true;
            }
            return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializableType(f.FieldType);
        }

        private static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializableType(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializableType(t.GetGenericArguments()[0]);
            }
            if (IsEngineType(t) && t.IsValueType)
            {
                return true;
            }
            return !t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType
                && t.IsDefined(typeof(SerializableAttribute), false);
        }

        private static void CopyFields(object source, object target, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engineType = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(f, engineType))
                    {
                        f.SetValue(target, CopyValue(f.GetValue(source), f.FieldType, map, engineType, 0));
                    }
                }
            }
        }

        private static object CopyValue(object value, Type declared, Dictionary<Object, Object> map, bool engineType, int depth)
        {
            Object unityObject = value as Object;
            if ((object)unityObject != null)
            {
                Object mapped;
                return map.TryGetValue(unityObject, out mapped) ? mapped : value;
            }
            // A null field of a [Serializable] class stays null in the clone here, whereas Unity's
            // serializer fills such a field with a new instance.
            if (value == null || value is string || declared.IsPrimitive || declared.IsEnum || depth > MaxDepth)
            {
                return value;
            }
            Type type = value.GetType();
            if (type.IsArray)
            {
                Array array = (Array)value;
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), type.GetElementType(), map, engineType, depth + 1), i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)value;
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, type.GetGenericArguments()[0], map, engineType, depth + 1));
                }
                return copy;
            }
            if (engineType || IsEngineType(type) || !type.IsDefined(typeof(SerializableAttribute), false))
            {
                return value;
            }
            // Copied as its runtime type, so a subclass held in a base-class field stays a
            // subclass here; Unity's serializer rebuilds it as the field's declared type.
            object copied = RuntimeHelpers.GetUninitializedObject(type);
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (ctor != null)
            {
                ctor.Invoke(copied, null);
            }
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(f, false))
                    {
                        f.SetValue(copied, CopyValue(f.GetValue(value), f.FieldType, map, false, depth + 1));
                    }
                }
            }
            return copied;
        }
    }
}
