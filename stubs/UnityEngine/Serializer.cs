// Stand-in for the Unity engine's serializer: Instantiate's deep copy, the rule that serialized
// fields are never null, JsonUtility, and Resources (the Resources folder beside the program,
// ScriptableObject assets as JSON naming their class in "m_Script", and registered objects).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    static class Serializer
    {
        /// <summary>
        /// Unity's serialization depth limit is ten; here FillNulls stops after depth seven, so
        /// only depths zero to seven get empty values.
        /// </summary>
        const int MaxDepth = 7;

        /// <summary>
        /// Public or [SerializeField] instance fields, base classes included.
        /// </summary>
        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Public fields marked [NonSerialized] still count here, while Unity leaves
                    // them out.
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && Serializable(f.FieldType))
                    {
                        yield return f;
                    }
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray)
            {
                // Arrays and lists nest to any depth here; Unity does not serialize an array or
                // list whose element is itself an array or list.
                return Serializable(t.GetElementType());
            }
            if (IsList(t))
            {
                return Serializable(t.GetGenericArguments()[0]);
            }
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsPlainSerializable(t);
        }

        static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        static bool IsPlainSerializable(Type t)
        {
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsPrimitive && !t.IsEnum && !t.IsArray && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && !t.IsGenericType;
        }

        static object NewInstance(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(t, true)
                : RuntimeHelpers.GetUninitializedObject(t);
        }

        //-----Null fields-----
        /// <summary>
        /// Strings, lists, arrays and [Serializable] classes that are null get an empty value.
        /// </summary>
        internal static void FillNulls(object target, int depth)
        {
            if (depth > MaxDepth)
            {
                return;
            }
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                Type t = f.FieldType;
                object value = f.GetValue(target);
                if (value == null && !typeof(Object).IsAssignableFrom(t))
                {
                    value = t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : t.IsValueType ? null : NewInstance(t);
                    f.SetValue(target, value);
                }
                if (value is IEnumerable items && !(value is string))
                {
                    foreach (object item in items)
                    {
                        if (item != null && IsPlainSerializable(item.GetType()) && !item.GetType().IsValueType)
                        {
                            FillNulls(item, depth + 1);
                        }
                    }
                }
                else if (value != null && IsPlainSerializable(t) && !t.IsValueType)
                {
                    FillNulls(value, depth + 1);
                }
            }
        }

        //-----Instantiate-----
        internal static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<GameObject> clones = new List<GameObject>();
            GameObject root = CloneTree(source, null, map, clones);
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component).ToArray())
            {
                CopyFields(pair.Key, pair.Value, map);
                FillNulls(pair.Value, 0);
            }
            root.name = source.name + "(Clone)";
            root.transform.position = position;
            root.transform.rotation = rotation;
            foreach (GameObject clone in clones)
            {
                clone.activeSelfValue = ((GameObject)map.First(p => p.Value == clone).Key).activeSelfValue;
            }
            Engine.Refresh(root);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<GameObject> clones)
        {
            GameObject clone = new GameObject(source.name, false, source.transform is RectTransform);
            clone.layer = source.layer;
            clone.tag = source.tag;
            clones.Add(clone);
            map[source] = clone;
            map[source.transform] = clone.transform;
            clone.transform.Link(parent);
            foreach (Component c in source.components.Skip(1))
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.owner = clone;
                clone.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform)
            {
                CloneTree(child.gameObject, clone.transform, map, clones);
            }
            return clone;
        }

        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(source.GetType()))
            {
                f.SetValue(target, Copy(f.GetValue(source), map));
            }
        }

        /// <summary>
        /// Deep-copies serialized data; a reference to an object inside the cloned hierarchy points
        /// at its clone.
        /// </summary>
        static object Copy(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(Copy(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Copy(item, map));
                }
                return copy;
            }
            object result = NewInstance(value.GetType());
            CopyFields(value, result, map);
            return result;
        }

        //-----Json-----
        internal static JsonNode ToNode(object value)
        {
            switch (value)
            {
                case null:
                case Object _:
                    return null;
                case string s:
                    return JsonValue.Create(s);
                case bool b:
                    return JsonValue.Create(b);
                case Enum e:
                    return JsonValue.Create(Convert.ToInt32(e));
                case IEnumerable items:
                    return new JsonArray(items.Cast<object>().Select(ToNode).ToArray());
            }
            if (value.GetType().IsPrimitive)
            {
                return JsonValue.Create(Convert.ToDouble(value));
            }
            JsonObject json = new JsonObject();
            // Unity's JsonUtility writes engine object fields as an object holding their instance
            // ID; here they are skipped, and inside arrays they become null.
            foreach (FieldInfo f in Fields(value.GetType()).Where(f => !typeof(Object).IsAssignableFrom(f.FieldType)))
            {
                json[f.Name] = ToNode(f.GetValue(value));
            }
            return json;
        }

        internal static void Overwrite(JsonObject json, object target)
        {
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                if (json.TryGetPropertyValue(f.Name, out JsonNode node) && !typeof(Object).IsAssignableFrom(f.FieldType))
                {
                    f.SetValue(target, FromNode(node, f.FieldType, f.GetValue(target)));
                }
            }
        }

        static object FromNode(JsonNode node, Type type, object existing)
        {
            if (node == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type.IsEnum)
            {
                return node.GetValueKind() == JsonValueKind.String ? Enum.Parse(type, node.GetValue<string>()) : Enum.ToObject(type, node.GetValue<int>());
            }
            if (type.IsArray || IsList(type))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                object[] items = node.AsArray().Select(n => FromNode(n, element, null)).ToArray();
                IList result = type.IsArray ? Array.CreateInstance(element, items.Length) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Length; i++)
                {
                    if (type.IsArray)
                    {
                        result[i] = items[i];
                    }
                    else
                    {
                        result.Add(items[i]);
                    }
                }
                return result;
            }
            if (node is JsonObject json)
            {
                object target = existing ?? NewInstance(type);
                Overwrite(json, target);
                return target;
            }
            return node.Deserialize(type);
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Serialized fields only; references to engine objects are left out.
        /// </summary>
        public static string ToJson(object obj, bool prettyPrint = false)
        {
            return Serializer.ToNode(obj).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            Serializer.Overwrite(JsonNode.Parse(json).AsObject(), objectToOverwrite);
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Registered objects first, then the Resources folder beside the program; null when the
        /// path holds nothing.
        /// </summary>
        public static Object Load(string path)
        {
            if (Engine.resources.TryGetValue(path, out Object found) && found != null)
            {
                return found;
            }
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder)
                ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault()
                : null;
            if (file == null)
            {
                return null;
            }
            Object asset;
            string text = File.ReadAllText(file);
            // Any file other than .asset loads as a TextAsset of its text here, so Load<Sprite> or
            // Load<AudioClip> gives null; Unity imports images and sounds as their own asset
            // types.
            if (Path.GetExtension(file) == ".asset")
            {
                JsonObject json = JsonNode.Parse(text).AsObject();
                string script = json["m_Script"].GetValue<string>();
                Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(script)).First(t => t != null);
                asset = ScriptableObject.CreateInstance(type);
                Serializer.Overwrite(json, asset);
            }
            else
            {
                asset = new TextAsset(text);
            }
            asset.name = Path.GetFileName(path);
            Engine.assets.Add(asset);
            Engine.resources[path] = asset;
            return asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }
    }
}
