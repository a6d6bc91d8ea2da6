// Stand-in for the game server: the JSON patches ("modelUpdatedPatch") that carry a change of the
// player's models to the client.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace GameServer
{
    /// <summary>
    /// Compares two JSON snapshots of one model, guided by the model's class, and writes the
    /// patches that turn the first into the second as the client's JsonPatchUpdateHandler applies
    /// them: "replace" on a member (found by its JSON name), "add" of a new dictionary key (never
    /// over an old one), "replace" of an old key, "remove" of a key or of a member (back to its
    /// default). The client converts a primitive value with Convert.ChangeType, an array only when
    /// its items are primitives, and an object by reading it into the member's class; so where a
    /// member can't be patched by itself (a nullable number, an array of objects, a field), the
    /// object that holds it is replaced whole.
    /// </summary>
    public static class PatchBuilder
    {
        public static JArray Diff(JToken before, JToken after, Type modelType)
        {
            var ops = new List<JObject>();
            if (!Emit(before, after, modelType, "", ops))
            {
                // A change at the top that can't be patched member by member: patch each member
                // anyway, the client keeps what it can.
                var contract = WireContractResolver.Instance.ResolveContract(modelType) as JsonObjectContract;
                if (contract != null)
                {
                    ops.Clear();
                    foreach (var property in contract.Properties)
                    {
                        var a = Member(before, property.PropertyName);
                        var b = Member(after, property.PropertyName);
                        if (JToken.DeepEquals(a, b))
                            continue;
                        if (IsNull(b))
                            ops.Add(Op("remove", "/" + property.PropertyName, null));
                        else
                            ops.Add(Op("replace", "/" + property.PropertyName, b));
                    }
                }
            }
            return new JArray(ops);
        }

        static JToken Member(JToken token, string name)
        {
            var obj = token as JObject;
            return obj == null ? null : obj[name];
        }

        static bool IsNull(JToken token)
        {
            return token == null || token.Type == JTokenType.Null;
        }

        static JObject Op(string op, string path, JToken value)
        {
            var o = new JObject { { "op", op }, { "path", path } };
            if (value != null)
                o["value"] = value.DeepClone();
            return o;
        }

        static bool IsPrimitive(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal);
        }

        /// <summary>
        /// Patches the value at path (a member of a class) from a to b. False when it can't be
        /// patched there, so that the caller replaces the object holding it.
        /// </summary>
        static bool Emit(JToken a, JToken b, Type type, string path, List<JObject> ops)
        {
            if (JToken.DeepEquals(a, b))
                return true;
            if (Nullable.GetUnderlyingType(type) != null)
                return false;
            if (IsNull(b))
            {
                ops.Add(Op("remove", path, null));
                return true;
            }
            if (IsPrimitive(type))
            {
                ops.Add(Op("replace", path, b));
                return true;
            }
            var contract = WireContractResolver.Instance.ResolveContract(type);
            var arrayContract = contract as JsonArrayContract;
            if (arrayContract != null)
            {
                if (!type.IsArray || !IsPrimitive(type.GetElementType()))
                    return false;
                ops.Add(Op("replace", path, b));
                return true;
            }
            if (IsNull(a) || a.Type != JTokenType.Object || b.Type != JTokenType.Object)
            {
                ops.Add(Op("replace", path, b));
                return true;
            }
            var dictionaryContract = contract as JsonDictionaryContract;
            if (dictionaryContract != null)
            {
                EmitDictionary((JObject)a, (JObject)b, dictionaryContract.DictionaryValueType ?? typeof(object), path, ops);
                return true;
            }
            var objectContract = contract as JsonObjectContract;
            if (objectContract == null)
            {
                ops.Add(Op("replace", path, b));
                return true;
            }
            var inner = new List<JObject>();
            foreach (var property in objectContract.Properties)
            {
                var va = a[property.PropertyName];
                var vb = b[property.PropertyName];
                if (JToken.DeepEquals(va, vb))
                    continue;
                bool isProperty = property.DeclaringType.GetProperty(property.UnderlyingName,
                    System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance) != null;
                if (!isProperty || !Emit(va, vb, property.PropertyType, path + "/" + property.PropertyName, inner))
                {
                    if (path.Length == 0)
                        return false;
                    ops.Add(Op("replace", path, b));
                    return true;
                }
            }
            ops.AddRange(inner);
            return true;
        }

        static void EmitDictionary(JObject a, JObject b, Type valueType, string path, List<JObject> ops)
        {
            foreach (var old in a.Properties())
            {
                if (b[old.Name] == null)
                    ops.Add(Op("remove", path + "/" + old.Name, null));
            }
            foreach (var entry in b.Properties())
            {
                var entryPath = path + "/" + entry.Name;
                var before = a[entry.Name];
                if (before == null)
                {
                    ops.Add(Op("add", entryPath, entry.Value));
                    continue;
                }
                if (JToken.DeepEquals(before, entry.Value))
                    continue;
                var contract = WireContractResolver.Instance.ResolveContract(valueType);
                bool nested = (contract is JsonObjectContract || contract is JsonDictionaryContract)
                    && before.Type == JTokenType.Object && entry.Value.Type == JTokenType.Object;
                if (nested)
                {
                    var inner = new List<JObject>();
                    if (Emit(before, entry.Value, valueType, entryPath, inner))
                    {
                        ops.AddRange(inner);
                        continue;
                    }
                }
                if (IsPrimitive(valueType) && !IsNull(entry.Value))
                {
                    ops.Add(Op("replace", entryPath, entry.Value));
                    continue;
                }
                // Objects read whole into the value's class; anything else goes out and in again.
                if (contract is JsonObjectContract && entry.Value.Type == JTokenType.Object)
                {
                    ops.Add(Op("replace", entryPath, entry.Value));
                    continue;
                }
                ops.Add(Op("remove", entryPath, null));
                ops.Add(Op("add", entryPath, entry.Value));
            }
        }
    }
}
