using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ArtOfTest.Common.Design
{
    /// <summary>
    /// Arguments of a failed type lookup: the converter asks its listeners for the type named in the JSON.
    /// </summary>
    public class TypeResolveFailureArgs
    {
        public TypeResolveFailureArgs(string requestedType, Type objectType)
        {
            RequestedType = requestedType;
            ObjectType = objectType;
        }

        /// <summary>
        /// The type name found in the JSON.
        /// </summary>
        public string RequestedType { get; private set; }

        /// <summary>
        /// The type the serializer asked for (the member's declared type).
        /// </summary>
        public Type ObjectType { get; private set; }

        public Type ResolvedType { get; set; }

        /// <summary>
        /// More types the listener knows of; the converter adds them to its list.
        /// </summary>
        public IEnumerable<Type> AdditionalTypes { get; set; }

        public bool Handled { get; set; }
    }

    /// <summary>
    /// Writes objects as {"__type": name, "__value": body} and reads them back, resolving the name against a
    /// list of known types; names it cannot resolve are offered to TypeResolveFailure.
    /// </summary>
    public class JsonKnownTypeConverter : JsonConverter
    {
        const BindingFlags _bindingFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        Dictionary<string, Type> _knownTypes = new Dictionary<string, Type>();
        readonly Dictionary<Type, bool> _canConvert = new Dictionary<Type, bool>();
        readonly object _sync = new object();

        /// <summary>
        /// Set just before the inner serialize in WriteJson so the next CanConvert call declines once, letting
        /// the value be written by the default serializer instead of recursing into this converter.
        /// </summary>
        [ThreadStatic]
        static bool _typewritten;

        public JsonKnownTypeConverter(IEnumerable<Type> knownTypes)
        {
            UpdateKnownTypes(knownTypes.ToList());
        }

        public event Action<TypeResolveFailureArgs> TypeResolveFailure;

        public void UpdateKnownTypes(List<Type> knownTypes)
        {
            lock (_sync)
            {
                var types = new Dictionary<string, Type>(_knownTypes);
                foreach (Type type in knownTypes)
                {
                    if (type != null && !types.ContainsKey(type.ToString()))
                        types[type.ToString()] = type;
                }
                _knownTypes = types;
                _canConvert.Clear();
            }
        }

        /// <summary>
        /// Known classes, and abstract classes, interfaces and object (a value kept as object, as error data is) that
        /// some known type derives from; never value types, strings or collections other than known ones (a known
        /// [DataContract] class that enumerates is written as an object; a known [CollectionDataContract] list, such
        /// as a test's step list, has its items as the __value array).
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            if (objectType.IsEnum || objectType.IsValueType || objectType == typeof(string))
                return false;
            if (_typewritten)
            {
                _typewritten = false;
                return false;
            }
            lock (_sync)
            {
                bool result;
                if (!_canConvert.TryGetValue(objectType, out result))
                {
                    if (typeof(System.Collections.IEnumerable).IsAssignableFrom(objectType))
                        result = (objectType.IsDefined(typeof(DataContractAttribute), false) || objectType.IsDefined(typeof(CollectionDataContractAttribute), false))
                            && _knownTypes.ContainsKey(objectType.ToString());
                    else if (objectType.IsInterface || objectType.IsAbstract || objectType == typeof(object))
                        result = _knownTypes.Values.Any(objectType.IsAssignableFrom);
                    else
                        result = _knownTypes.ContainsKey(objectType.ToString());
                    _canConvert[objectType] = result;
                }
                return result;
            }
        }

        Type Resolve(string typeName, Type objectType)
        {
            Type type;
            lock (_sync)
            {
                _knownTypes.TryGetValue(typeName, out type);
            }
            if (type == null && TypeResolveFailure != null)
            {
                var args = new TypeResolveFailureArgs(typeName, objectType);
                TypeResolveFailure(args);
                if (args.AdditionalTypes != null)
                    UpdateKnownTypes(args.AdditionalTypes.ToList());
                if (args.Handled)
                    type = args.ResolvedType;
            }
            if (type == null)
                throw new InvalidOperationException("No matching known type for JSON __type: " + typeName);
            if (type.IsInterface || type.IsAbstract)
                throw new InvalidOperationException("Cannot create instance of abstract or interface type:  " + typeName);
            return type;
        }

        static void InvokeCallbacks<TAttr>(object target)
        {
            var context = new StreamingContext(StreamingContextStates.Persistence);
            var chain = new List<Type>();
            for (Type t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
                chain.Insert(0, t);
            foreach (Type t in chain)
            {
                foreach (MethodInfo method in t.GetMethods(_bindingFlags | BindingFlags.DeclaredOnly))
                {
                    if (method.IsDefined(typeof(TAttr), false))
                        method.Invoke(target, new object[] { context });
                }
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            JToken token = JToken.Load(reader);
            Type type;
            JToken value;
            if (token.Type != JTokenType.Object || token["__type"] == null)
            {
                // A value kept as object that was written without this converter (a string, a number) is read
                // as it stands; reading it as object again would come back here.
                if (objectType == typeof(object))
                    return token is JValue ? ((JValue)token).Value : token;
                // Written without this converter: read as the declared type (an object or a known list is filled in
                // below, as reading it through the serializer again would come back to this converter).
                if ((token.Type != JTokenType.Object && token.Type != JTokenType.Array) || objectType.IsInterface || objectType.IsAbstract)
                    return token.ToObject(objectType, serializer);
                type = objectType;
                value = token;
            }
            else
            {
                type = Resolve(token["__type"].ToString(), objectType);
                value = token["__value"];
            }
            var converter = TypeDescriptor.GetConverter(type);
            if (value != null && value.Type == JTokenType.String && converter.CanConvertFrom(typeof(string)))
                return converter.ConvertFrom(value.ToString());

            object target = type.GetConstructor(_bindingFlags, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : FormatterServices.GetUninitializedObject(type);
            InvokeCallbacks<OnDeserializingAttribute>(target);
            if (value != null)
                serializer.Populate(value.CreateReader(), target);
            InvokeCallbacks<OnDeserializedAttribute>(target);
            return target;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }
            writer.WriteStartObject();
            writer.WritePropertyName("__type");
            writer.WriteValue(value.GetType().ToString());
            writer.WritePropertyName("__value");
            _typewritten = true;
            serializer.Serialize(writer, value);
            writer.WriteEndObject();
        }
    }
}
