using UnityEngine;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Reflection;
using Newtonsoft.Json.Serialization;

namespace BridaFen.Supernova.Client {
    /// <summary>
    /// The patches are applied while this property is being deserialized, as a side effect of the
    /// converter.
    /// </summary>
    public class JsonPatchUpdatable {
        /// <summary>
        /// This json property contains the patches applied to the server model.
        /// </summary>
        [JsonConverter(typeof(JsonPatchUpdateHandler))]
        [JsonProperty("modelUpdatedPatch")]
        protected JsonPatchUpdateHandler Updated { get; set; }
    }
    /// <summary>
    /// This class aims to map the json path updates returned by the SuperNova Server to the client model.
    /// </summary>
    public class JsonPatchUpdateHandler : JsonConverter {

        public override bool CanConvert(Type type) {
            return type == typeof(JsonPatchUpdateHandler);
        }
        
        /// <summary>
        /// Expected shape: {"modelName": {"modelId": [patch, ...]}}. Each model runs in its own
        /// try, so a failing model is logged and the rest still apply.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            JObject updatedJson = JObject.Load(reader);
            IEnumerable<JProperty> updates = updatedJson.Properties();
            foreach (JProperty update in updates) {
                try {
                    this.Update(update.Name, update.Value as JObject);
                }
                catch (Exception ex) {
                    Debug.LogException(ex);
                }
            }
            return this;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            // Serializing an object that carries this property throws.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Update model from the server side.
        /// </summary>
        /// <param name="modelName">Model to update.</param>
        /// <param name="updates">Update for specific Models.</param>
        private void Update(string modelName, JObject updates) {
            if (updates == null) {
                return;
            }
            Type type;

            // Models are found by name, and unknown names are ignored.
            object model = Common.SuperNovaModelManager.Instance.Get(modelName, out type);
            if (model == null) {
                return;
            }

            // Only the first id equal to the cached model's Id is applied, then the model is
            // stored back. Other ids are ignored.
            foreach (var update in updates.Properties()) {
                if (this.IsMatchingId(update.Name, model)) {
                    this.UpdateModel(model, update.Value as JArray);
                    BridaFen.Common.SuperNovaModelManager.Instance.Set(model, type);
                    break;
                }
            }
        }

        
        /// <summary>
        /// Check the id in the json path update to see if it is from the expected model.
        /// </summary>
        /// <param name="remoteId">The Id taken from the path update.</param>
        /// <param name="model">The model to check.</param>
        /// <returns>true if the Ids match, false otherwise.</returns>
        private bool IsMatchingId(string remoteId, object model) {
            // The model needs a public instance property named "Id". Ids are compared as strings,
            // so an int Id 7 matches the key "7".
            var prop = model.GetType().GetProperty("Id", BindingFlags.Public | BindingFlags.Instance);
            if (prop == null) {
                return false;
            }
            string modelId = prop.GetGetMethod().Invoke(model, null).ToString();
            return modelId == remoteId;
        }

        /// <summary>
        /// Updates a complex object using a jsonpatch
        /// </summary>
        /// <param name="model">Model to update</param>
        /// <param name="updates">Array with all changes on the model.</param>
        private void UpdateModel(object model, JArray updates) {
            if (updates == null) {
                return;
            }
            // Patches apply in array order, each on the result of the previous one. Non-object
            // entries are skipped.
            foreach (JToken update in updates) {
                this.UpdateModel(model, update as JObject);
            }
        }

        /// <summary>
        /// Finds the property affected by the jsonPatch and patches it.
        /// </summary>
        /// <param name="model">Model to update.</param>
        /// <param name="jsonPatch">JSon document with the format {op}, {path}, {value} to update the model.</param>
        private void UpdateModel(object model, JObject jsonPatch) {
            if (jsonPatch == null) {
                return;
            }

            //Extract the three fields from the jsonpatch
            JToken operation;
            // op and path are required, and value is optional, as for remove.
            if (!jsonPatch.TryGetValue("op", out operation)) {
                return;
            }
            JToken path;
            if (!jsonPatch.TryGetValue("path", out path)) {
                return;
            }
            JToken propertyValue;
            if (!jsonPatch.TryGetValue("value", out propertyValue)) {
                propertyValue = null;
            }

            //navigate and find the property to patch.
            var jsonPath = ((string) path).Split(new[] {'/'}, StringSplitOptions.RemoveEmptyEntries);
            Action<object> reassign = null;
            // After the walk, reassign writes into the slot of the last segment walked. Resized
            // arrays and dictionaries are stored back through it.
            var target = this.GetPropertyValue(model, jsonPath, 0, jsonPath.Length - 1, ref reassign);
            if (target == null) {
                return;
            }
            this.Patch((string) operation, target, jsonPath[jsonPath.Length - 1], propertyValue, reassign);
        }
        
        /// <summary>
        /// Patch a property on the provided model.
        /// </summary>
        /// <param name="op">Desired operation (add, replace, remove)</param>
        /// <param name="model">Model containing the property to patch.</param>
        /// <param name="property">Property (or dictionary key) to patch.</param>
        /// <param name="value">Value to set to the property.</param>
        /// <param name="reassign">Action to reasign a value in case the property is a field or property type (value types require reassignment).</param>
        private void Patch(string op, object model, string property, JToken value, Action<object> reassign) {
            Type type = model.GetType();
            if (typeof(System.Collections.IDictionary).IsAssignableFrom(type)) {
                this.PatchDictionary(op, model as System.Collections.IDictionary, property, value);
                reassign(model);
            }
            else if (typeof(Array).IsAssignableFrom(type)) {
                int i;
                if (!int.TryParse(property, out i)) {
                    return;
                }

                Array a = (Array) model;
                // Array types have a constructor taking the length, which is used to allocate the
                // copy.
                ConstructorInfo constructor = type.GetConstructor(new[] {typeof(int)});

                switch (op) {
                    case "add":
                        // add only appends. For example, a length-3 array accepts index "3" only
                        // and becomes length 4.
                        if (i != a.Length) { //we cannot add into empty spaces on an array, it has to be queue style
                            return;
                        }
                        else {
                            var add = (Array) constructor.Invoke(new object[] {a.Length + 1});
                            for (int j = 0; j < a.Length; j++) {
                                add.SetValue(a.GetValue(j), j);
                            }
                            add.SetValue(BuildValue(type.GetElementType(), value), i);
                            reassign(add);
                        }
                        break;
                    case "replace":
                        // replace takes primitives only. An object or array value is ignored.
                        JValue replace = value as JValue;
                        if (replace == null) {
                            break;
                        }
                        a.SetValue(Convert.ChangeType(replace.Value, type.GetElementType()), i);
                        break;
                    case "remove":
                            // Later elements shift down by one. Removing index 1 from [a,b,c]
                            // gives [a,c].
                            var remove = (Array) constructor.Invoke(new object[] {a.Length - 1});
                            int index = int.Parse(property);
                            for (int j = 0; j < a.Length; j++) {
                                if (j != index) {
                                    int k = j <= index ? j : j - 1;
                                    remove.SetValue(a.GetValue(j), k);
                                }
                            }
                            reassign(remove);
                        break;
                }
            }
            else {
                // The member is matched by its JsonProperty name, not by the C# name.
                PropertyInfo prop = this.GetProperty(model, property);
                if (prop == null) {
                    return;
                }

                switch (op) {
                    case "add":
                    case "replace":
                        // The JSON kind of value picks the conversion. If no value was sent,
                        // converted stays null and the property is set to null.
                        JObject complexProperty = value as JObject;
                        JArray arrayProperty = value as JArray;
                        JValue primitiveProperty = value as JValue;

                        object converted = null;
                        if (complexProperty != null) {
                            
                            if (prop.PropertyType is System.Collections.IDictionary) {
                                converted = ConvertDictionary(complexProperty, prop.PropertyType);
                            }
                            else {
                                var serializer = new JsonSerializer();
                                converted = serializer.Deserialize(new JTokenReader(complexProperty), prop.PropertyType);
                            }
                            
                        }
                        else if (arrayProperty != null) {
                            converted = ConvertArray(arrayProperty, prop.PropertyType);
                        }
                        else if (primitiveProperty != null) {
                            if (prop.PropertyType.IsEnum) {
								// Enum.ToObject takes the underlying number, so the server must
								// send numbers, not enum names.
								converted = Enum.ToObject(prop.PropertyType, primitiveProperty.Value);
							} else {
								converted = Convert.ChangeType(primitiveProperty.Value, prop.PropertyType);
							}
                        }
                        prop.SetValue(model, converted, null);
                        break;
                    case "remove":
                        // remove resets the property to its type default: 0, false or null.
                        prop.SetValue(model, GetDefault(prop.PropertyType), null);
                        break;
                }
                if (type.IsValueType && reassign != null) {
                    reassign(model);
                }
            }
        }

        /// <summary>
        /// Only primitive elements are converted. An object or array element leaves its slot at the
        /// default, and the length always equals the JSON array's length.
        /// </summary>
        private object ConvertArray(JArray value, Type arrayType) {
            Array newArray = Array.CreateInstance(arrayType.GetElementType(), value.Count);
            for (int i = 0; i < value.Count; i++) {
                var val = value[i] as JValue;
                if (val == null) {
                    continue;
                }
                newArray.SetValue(Convert.ChangeType(val.Value, arrayType.GetElementType()), i);
            }
            return newArray;
        }

        private object ConvertDictionary(JObject value, Type dictionaryType) {
            if (value == null) {
                return null;
            }
            // The dictionary type needs a public parameterless constructor. Entries are converted
            // by AddDictionary.
            System.Collections.IDictionary dictionary = Activator.CreateInstance(dictionaryType) as System.Collections.IDictionary;
            foreach (KeyValuePair<string, JToken> prop in value) {
                AddDictionary(dictionary, prop.Key, prop.Value);
            }
            return dictionary;
        }

        public static object GetDefault( Type type ){
            // Value types get their zero-initialized instance.
            if( type.IsValueType ){
                return Activator.CreateInstance(type);
            }
            return null;
        }

        /// <summary>
        /// Process a /[a-z]*/[^/]*/ operation in a dictionary
        /// </summary>
        /// <param name="op">Desired operation; [add, replace, remove] (same as in the json schema).</param>
        /// <param name="dictionary">IDictionary being patched.</param>
        /// <param name="name">Name of the dictionary key.</param>
        /// <param name="value">New value to be set on from the given path.</param>
        private void PatchDictionary(string op, System.Collections.IDictionary dictionary, string name, JToken value) {
            // Unknown ops are ignored. remove converts the key string to the key type, for example
            // "5" becomes 5 for int keys. Removing a missing key does nothing.
            switch (op) {
                case "add":
                    this.AddDictionary(dictionary, name, value);
                    break;
                case "replace":
                    this.ReplaceDictionary(dictionary, name, value);
                    break;
                case "remove":
                    object key = Convert.ChangeType(name, dictionary.GetType().GetGenericArguments()[0]);
                    dictionary.Remove(key);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Obtains a property value using a get method.
        /// </summary>
        /// <param name="model">Model to begin the recursion with.</param>
        /// <param name="path">Path to the property, array index style (e.g: 'objectProp/dictionary/key1/arrayProp/0', being 'key1' the dictionary key)</param>
        /// <param name="index">Current index for the recursion.</param>
        /// <param name="lastIndex">Penultimate index of the recursion.</param>
        /// <returns>The value at the specified path, or null if the path is invalid.</returns>
        private object GetPropertyValue(object model, string[] path, int index, int lastIndex, ref Action<object> reassign) {
            // Recursion stops one segment short. For the path [a,b,c] with lastIndex 2, it walks a
            // and b and returns the value of b.
            if (index >= lastIndex) {
                return model;
            }

            var currentPath = path[index];
            object currentValue = this.GetPropertyValue(model, currentPath, ref reassign);
            // A missing or null member along the path abandons the whole patch.
            if (currentValue == null) {
                return null;
            }

            return this.GetPropertyValue(currentValue, path, index + 1, lastIndex, ref reassign);
        }

        /// <summary>
        /// Gets a property value from the model, just one level deep.
        /// </summary>
        /// <param name="model">Model to get the property.</param>
        /// <param name="propertyName">Name of the property to look for.</param>
        /// <param name="reassign">Action to modify the value of the object to be returned.</param>
        /// <returns>Value of the specified property.</returns>
        private object GetPropertyValue(object model, string propertyName, ref Action<object> reassign) {
            // The key is converted from the path string. If the key is absent, lookup falls
            // through to the array and property checks on the dictionary object itself.
            if (typeof(System.Collections.IDictionary).IsAssignableFrom(model.GetType())) {
                System.Collections.IDictionary dictionary = model as System.Collections.IDictionary;
                Type keyType = this.GetDictionaryKeyType(dictionary);
                object key = Convert.ChangeType(propertyName, keyType);
                if (dictionary.Contains(key)) {
                    reassign = (value) => {
                                   if (value == null) {
                                       //in case propertyvalue was at the end of a path e.g: $/complexProp/dictionaryProp/key, the dictionary value remains the same.
                                       value = dictionary[key];
                                   }
                                   dictionary[key] = value;
                               };
                    return dictionary[key];
                }
                else {
                    string[] debugInfo = new string[dictionary.Keys.Count];
                    int i = 0;
                    foreach (object info in dictionary.Keys) {
                        debugInfo[i++] = info.ToString();
                    }
                }
                //move on to the next property.
            }
            if (model.GetType().IsArray) {
                int index;
                int.TryParse(propertyName, out index);
                // Captures the array and the index so the element can be stored back later.
                reassign = (value) => {
                               if (value == null) {
                                   value = ((Array) model).GetValue(index);
                               }
                               ((Array) model).SetValue(value, index);
                           };
                return ((Array) model).GetValue(index);
            }
            PropertyInfo pi = this.GetProperty(model, propertyName);
            if (pi == null) {
                return null;
            }
            // Each level overwrites reassign, so the last segment walked wins.
            reassign = (value) => {
                           if (value == null) {
                               value = pi.GetValue(model, null);
                           }
                           pi.SetValue(model, value, null);
                       };
            return pi.GetValue(model, null);
        }

        /// <summary>
        /// replace a key on the dictionary (if does not exist, fails silently).
        /// </summary>
        /// <param name="dictionary">Dictionary to modify.</param>
        /// <param name="propertyName">Name of the property to be modified.</param>
        /// <param name="propertyValue">Value to be set on the given property.</param>
        private void ReplaceDictionary(System.Collections.IDictionary dictionary, string propertyName, JToken propertyValue) {
            Type keyType = this.GetDictionaryKeyType(dictionary);
            Type valueType = this.GetDictionaryValueType(dictionary);
            object name = Convert.ChangeType(propertyName, keyType);
            // replace on a missing key is ignored instead of adding the key.
            if (!dictionary.Contains(name)) {
                return;
            }
            object value = this.BuildValue(valueType, propertyValue);
            dictionary[name] = value;
        }

        /// <summary>
        /// Adds a key into the dictionary, json serializes the propertyValue is required.
        /// </summary>
        /// <param name="dictionary">Dictionary to modify</param>
        /// <param name="propertyName">Name of the property to be added to the dictionary</param>
        /// <param name="propertyValue">Value to be set on the name of the modified property.</param>
        private void AddDictionary(System.Collections.IDictionary dictionary, string propertyName, JToken propertyValue) {
            Type keyType = this.GetDictionaryKeyType(dictionary);
            Type valueType = this.GetDictionaryValueType(dictionary);
            object name = Convert.ChangeType(propertyName, keyType);
            // add never overwrites an existing key, so changing a value needs replace.
            if (dictionary.Contains(name)) {
                return;
            }
            object value = this.BuildValue(valueType, propertyValue);
            dictionary.Add(name, value);
            string[] debugInfo = new string[dictionary.Keys.Count];
            int i = 0;
            foreach (object info in dictionary.Keys) {
                debugInfo[i++] = info.ToString();
            }
        }

        /// <summary>
        /// Builds a value from a jpath json property
        /// </summary>
        /// <param name="type">type to serialize the JToken into.</param>
        /// <param name="propertyValue">value to caste into the type.</param>
        /// <returns>Instance typecasted from the jToken</returns>
        private object BuildValue(Type type, JToken propertyValue) {
            object value;
            // Primitives and strings need a JValue, and anything else yields null. Other
            // non-container types need a parameterless constructor and are filled from a JObject.
            if (type.IsPrimitive || type == typeof(string)) {
                JValue primitiveValue = propertyValue as JValue;
                if (primitiveValue == null) {
                    value = null;
                }
                else {
                    value = Convert.ChangeType(primitiveValue.Value, type);
                }
            }
            else if (typeof(System.Collections.IDictionary).IsAssignableFrom(type)) {
                JObject dictionaryValue = propertyValue as JObject;
                value = this.ConvertDictionary(dictionaryValue, type);
            }
            else if (type.IsArray) {
                JArray arrayValue = propertyValue as JArray;
                value = this.ConvertArray(arrayValue, type);
            }
            else {
                value = Activator.CreateInstance(type);
                
                UpdateHandler.UpdateModel(value, propertyValue as JObject);
            }
            return value;
        }

        /// <summary>
        /// Finds a property marked with JSonProperty attribute which matches the name provided.
        /// </summary>
        /// <param name="model">Object to look the property into.</param>
        /// <param name="jsonName">Json name of the property.</param>
        /// <returns>PropertyInfo associated to the property, or null if the property is not found.</returns>
        private PropertyInfo GetProperty(object model, string jsonName) {
            // Non-public properties are searched too, so a protected JsonProperty such as Updated
            // is patchable. Names match case-sensitively.
            var properties = model.GetType().GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (var propertyInfo in properties) {
                var attr = propertyInfo.GetCustomAttribute<JsonPropertyAttribute>();
                if (attr != null && attr.PropertyName == jsonName) {
                    return propertyInfo;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the type of the keys of a dictionary.
        /// </summary>
        /// <param name="dict">Dictionary to get the key type from.</param>
        /// <returns>The key type.</returns>
        private Type GetDictionaryKeyType(System.Collections.IDictionary dict) {
            // The dictionary's concrete type must be generic, with the key type first and the
            // value type second.
            return dict.GetType().GetGenericArguments()[0];
        }

        /// <summary>
        /// Gets the type of the values of a dictionary.
        /// </summary>
        /// <param name="dict">Dictionary to get the value type from.</param>
        /// <returns>The value type.</returns>
        private Type GetDictionaryValueType(System.Collections.IDictionary dict) {
            return dict.GetType().GetGenericArguments()[1];
        }
    }
}
