/*
 * Collects the element descriptors used by a set of test files, pairing each descriptor with the
 * path of the test it came from. For each path, Start first looks for a test already held in the
 * cached list and reads its element nodes; otherwise it parses the test file's JSON, deserializing
 * each step element and each independent descriptor through ElementsJsonKnownTypeConverter, which
 * rebuilds typed objects from "__type"/"__value" wrappers. A parsed descriptor is swapped for a
 * matching entry of the caller's dirty-descriptor map, so the caller gets its own instance back.
 * Results accumulate in ExtractedDescriptors, and progress is reported once per file.
 */
namespace ArtOfTest.WebAii.Design.ProjectModel.Providers
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.IO;
    using System.Reflection;
    using System.Runtime.Serialization;
    using Common;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Telerik.TestingFramework.Extensions;
    using Common.Design;
    using Common.Design.ProjectModel;
    using Common.Design.Extensibility;
    using Common.Design.Extensibility.Descriptors;
    using Common.Serialization;

    internal class ElementExtractor : BaseProvider<ElementDescriptor>
    {
        /// <summary>
        /// Output map from each extracted descriptor to the full path of the test file it came
        /// from; Start fills it and ExtractedDescriptors exposes it.
        /// </summary>
        readonly Dictionary<ElementDescriptor, string> _extractedDescriptors = new Dictionary<ElementDescriptor, string>();
        /// <summary>
        /// Caller-supplied descriptors keyed to their test file path; an entry replaces a parsed
        /// descriptor when its path matches case-insensitively, both find expressions match each
        /// other and the owner step id is equal.
        /// </summary>
        private readonly IDictionary<ElementDescriptor, string> _dirtyDescriptors;
        /// <summary>
        /// Tests already in memory; a path found here is read from the test object instead of from
        /// disk.
        /// </summary>
        private readonly List<TestBase> _cachedTests; 
        private readonly string[] _filePaths;
        private readonly IDataProgressReportingService _progressReporter;

        /// <summary>
        /// Settings for parsing descriptor JSON: the known-type converter rebuilds the wrapped
        /// objects, unknown members are skipped and deserialization errors are written to the
        /// trace.
        /// </summary>
        private readonly JsonSerializerSettings _settings = new JsonSerializerSettings()
        {
            Converters = new List<JsonConverter>() { new ElementsJsonKnownTypeConverter() },
            ContractResolver = new AbstractClassContractResolver(), // reads a find expression as the project writes it
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            Error = (s, a) => TraceInfo.Error.WriteLine(a.ErrorContext.Error.Message)
        };

        public ElementExtractor(IDictionary<ElementDescriptor, string> dirtyDescriptors, List<TestBase> cachedTests, IDataProgressReportingService progressReporter, params string[] filePaths)
        {
            _dirtyDescriptors = dirtyDescriptors;
            _cachedTests = cachedTests;
            _progressReporter = progressReporter;
            _filePaths = filePaths;
        }

        public Dictionary<ElementDescriptor, string> ExtractedDescriptors
        {
            get { return _extractedDescriptors; }
        }

        /// <summary>
        /// Processes the paths in order; the single try around the loop means an exception outside
        /// ExtractElements(string), which has its own catch, stops the remaining paths, while
        /// descriptors already added stay in the map.
        /// </summary>
        public void Start()
        {
            try
            {
                foreach (var file in _filePaths)
                {
                    // Path comparison ignores case by lowering both sides before comparing.
                    var test = _cachedTests.FirstOrDefault(tb => tb.GetFullPath().ToLower() == file.ToLower());
                    List<KeyValuePair<ElementDescriptor, string>> extractedDescriptors;
                    if (test == null)
                    {
                        extractedDescriptors = ExtractElements(file);
                    }
                    else
                    {
                        extractedDescriptors = ExtractElements(test);
                    }
                    _extractedDescriptors.AddRange(extractedDescriptors);
                    // Progress advances by the number of descriptors taken from this file, which
                    // can be zero.
                    _progressReporter.ReportProgress(extractedDescriptors.Count);
                }
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
            }
        }

        public override bool TryUpdateItem(ElementDescriptor item)
        {
            throw new NotImplementedException();
        }

        public override ElementDescriptor GetItem(Guid id)
        {
            throw new NotImplementedException();
        }

        public override void Clear()
        { }

        /// <summary>
        /// Reads one saved test file and returns descriptor/path pairs; on any exception it reports
        /// it and returns whatever pairs were gathered before the failure.
        /// </summary>
        public List<KeyValuePair<ElementDescriptor, string>> ExtractElements(string filePath)
        {
            var retList = new List<KeyValuePair<ElementDescriptor, string>>();
            try
            {
                using (StreamReader stream = File.OpenText(filePath))
                {
                    JToken jData = JToken.ReadFrom(new JsonTextReader(stream));
                    // The test type is stored as a number under __value.TestType and cast to the
                    // enum.
                    var type = (TestType)(int)jData["__value"]["TestType"];
                    if (type == TestType.Load || type == TestType.Manual)
                        return retList; //Load tests don't have elements and Manual ones don't have usable element details (no steps)
                    var steps = jData["__value"]["Steps"]["__value"].ToList();
                    steps = PopulateStepsRecursive(steps);
                    steps.ForEach(
                        (js) =>
                        {
                            JToken step = js["__value"]["Step"];
                            // The custom description wins; the plain Description is used only when
                            // the custom one is null or empty.
                            var description = js["__value"]["CustomDescription"].ToString();
                            if (string.IsNullOrEmpty(description))
                                description = js["__value"]["Description"].ToString();

                            step["__value"]["Elements"].ToList().ForEach(
                                (element) =>
                                {
                                    // The first child of each element entry holds the serialized
                                    // descriptor.
                                    var token = element.First();
                                    var desc = CreateDescFromToken(token);
                                    desc.OwnerStepRuntimeId = new Guid(js["__value"]["Runtime ID"].ToString());
                                    desc.OwnerStepDescription = description;
                                    int order = -1;
                                    // Owner fields come from the enclosing step, not the
                                    // descriptor JSON; OwnerStepOrder is left untouched when Order
                                    // does not parse as an integer.
                                    if (int.TryParse(js["__value"]["Order"].ToString(), out order))
                                    {
                                        desc.OwnerStepOrder = order;
                                    }
                                    // Looks for a caller-supplied descriptor for the same file and
                                    // step whose find expression matches in both directions;
                                    // FirstOrDefault gives a pair with a null Key when none does.
                                    var dirtyDesc =
                                        _dirtyDescriptors.FirstOrDefault(
                                            d =>
                                                string.Compare(filePath, d.Value, true) == 0 &&
                                                d.Key.FindExpressionInfo.Match(desc.FindExpressionInfo) &&
                                                desc.FindExpressionInfo.Match(d.Key.FindExpressionInfo) &&
                                                desc.OwnerStepRuntimeId == d.Key.OwnerStepRuntimeId);

                                    // When a match exists, the caller's instance is returned in
                                    // place of the one just parsed.
                                    if (dirtyDesc.Key == null)
                                        retList.Add(new KeyValuePair<ElementDescriptor, string>(desc, filePath));
                                    else
                                        retList.Add(new KeyValuePair<ElementDescriptor, string>(dirtyDesc.Key, filePath));
                                });
                        });

                    //Independent descriptors we also need to find
                    JToken independentDescriptors = jData["__value"]["IndependentDescriptors"];
                    // Independent descriptors belong to no step, so they get synthetic owner ids
                    // counted from 0 in file order, which lets the same dirty-descriptor match
                    // work for them.
                    if (independentDescriptors != null && independentDescriptors.Children().Count() > 0)
                    {
                        int orderInChain = 0;
                        independentDescriptors.ToList().ForEach(ds =>
                        {
                            var desc = CreateDescFromToken(ds);
                            desc.OwnerStepRuntimeId = AssignIndependentDescriptorsId(orderInChain++);
                            var dirtyDesc = _dirtyDescriptors.FirstOrDefault(d => string.Compare(filePath, d.Value, true) == 0 && d.Key.FindExpressionInfo.Match(desc.FindExpressionInfo) && desc.FindExpressionInfo.Match(d.Key.FindExpressionInfo) && desc.OwnerStepRuntimeId == d.Key.OwnerStepRuntimeId);
                            if (dirtyDesc.Key == null)
                                retList.Add(new KeyValuePair<ElementDescriptor, string>(desc, filePath));
                            else
                                retList.Add(new KeyValuePair<ElementDescriptor, string>(dirtyDesc.Key, filePath));
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
            }
            return retList;
        }

        /// <summary>
        /// For a cached test, reads descriptors from its element nodes; any TestBase that is not a
        /// Test yields an empty list, and no dirty-map lookup is done on this path.
        /// </summary>
        private List<KeyValuePair<ElementDescriptor, string>> ExtractElements(TestBase test)
        {
            if (!(test is Test))
                return new List<KeyValuePair<ElementDescriptor, string>>();
            var retList = new List<KeyValuePair<ElementDescriptor, string>>();
            var elements = (test as Test).GetElementNodes();
            var testPath = test.GetFullPath();
            foreach (var t in elements)
            {
                retList.Add(new KeyValuePair<ElementDescriptor, string>(t.AssociatedDescriptor, testPath));
            }
            return retList;
        }

        /// <summary>
        /// Builds a GUID string by overwriting the tail of a fixed template with the counter's
        /// decimal digits while keeping its length; for example counter 12 replaces the last two
        /// characters with 12, so each position always maps to the same id.
        /// </summary>
        private Guid AssignIndependentDescriptorsId(int orderInChain)
        {
            const string datum = "00000000-0000-0000-0000-000000000000";
            string s = orderInChain.ToString();

            return new Guid(datum.Remove(datum.Length - s.Length) + s);
        }

        /// <summary>
        /// Deserializes one descriptor with the shared settings, so the top-level __type/__value
        /// wrapper is handled by the known-type converter.
        /// </summary>
        ElementDescriptor CreateDescFromToken(JToken token)
        {
            return JsonConvert.DeserializeObject<ElementDescriptor>(token.ToString(), _settings);
        }
    }

    /// <summary>
    /// Reads and writes objects as a {__type, __value} pair, where __type is the runtime type's
    /// full name; on reading, only types listed in ElementTypes can be built.
    /// </summary>
    internal class ElementsJsonKnownTypeConverter : JsonConverter
    {
        /// <summary>
        /// Matches the exact attribute type only; subclasses of T are not counted.
        /// </summary>
        bool HasAttribute<T>(object[] attributes)
        {
            return attributes.FirstOrDefault(att => att.GetType() == typeof(T)) != null;
        }

        /// <summary>
        /// Yields the type and then each base type in turn, stopping before System.Object.
        /// </summary>
        IEnumerable<Type> GetTypeHierarchy(Type targetType)
        {
            while (targetType != typeof(object))
            {
                yield return targetType;
                if (targetType != null)
                    targetType = targetType.BaseType;
            }
        }

        /// <summary>
        /// Returns the attributed instance methods base-first, taking them only from types in the
        /// chain marked [Serializable]; a null type yields a single null, which the caller skips.
        /// </summary>
        IEnumerable<MethodInfo> GetMethods<TAttr>(Type targetType)
        {
            if (targetType == null)
            {
                yield return null;
                yield break;
            }

            IEnumerable<Type> types = GetTypeHierarchy(targetType).Reverse();
            foreach (var type in types)
            {
                if (HasAttribute<SerializableAttribute>(type.GetCustomAttributes(false)))
                {
                    IEnumerable<MethodInfo> members =
                        type.GetMethods(_bindingFlags).Where(m => HasAttribute<TAttr>(m.GetCustomAttributes(false)));
                    foreach (MethodInfo method in members)
                    {
                        yield return method;
                    }
                }
            }
        }

        /// <summary>
        /// Runs the OnDeserializing or OnDeserialized callbacks with a Persistence streaming
        /// context; the search begins at the base type of the target's runtime type.
        /// </summary>
        void InvokeDeserializationMethods<TAttr>(object target)
        {
            if (target == null)
                return;
            Type type = target.GetType().BaseType;

            var streamingContext = new StreamingContext(StreamingContextStates.Persistence);

            foreach (MethodInfo method in GetMethods<TAttr>(type))
            {
                if (method != null)
                    method.Invoke(target, new object[] { streamingContext });
            }
        }

        /// <summary>
        /// Known types for reading: Create looks here for an exact full-name match and otherwise
        /// takes the first entry assignable to the requested type, and CanConvert accepts any type
        /// assignable from an entry, so list order decides fallback picks.
        /// </summary>
        private static readonly Type[] ElementTypes = new Type[]{
			
			// prioritized by serialization frequency
			typeof(IExtensibleDataObject),
			typeof(INodeData),
			typeof(DataBoundObject),
			typeof(IXmlPersistable),
			typeof(FindClause),
			typeof(ArtOfTest.WebAii.Core.Find),
			typeof(ArtOfTest.WebAii.Core.FramesCollection),
			typeof(Frame),
			typeof(ArtOfTest.WebAii.Core.FrameInfo),
			typeof(Region),
			typeof(WpfAppNode),
			typeof(WpfWindowNode),
			typeof(ElementNode),
			typeof(ElementNodeCollection),
			typeof(IFindExpression),
			typeof(ElementDescriptor),
			typeof(PageUri),
			typeof(HtmlFindExpressionElement),
			typeof(ArtOfTest.WebAii.Silverlight.XamlFindExpression),
			typeof(ArtOfTest.WebAii.Silverlight.XamlSearchType),
			typeof(ArtOfTest.Common.Design.ProjectModel.Elements.FindExpressionElement),
			typeof(ArtOfTest.WebAii.Core.HtmlFindExpression), // includes FindExpressionElement
			typeof(ArtOfTest.WebAii.Core.HtmlSearchType), // allowed values
			typeof(ArtOfTest.WebAii.Core.HtmlFindClause),
			typeof(ImageSearchClause),
			typeof(ArtOfTest.WebAii.Silverlight.XamlFindClause),
			typeof(ArtOfTest.WebAii.Controls.HtmlControls.HtmlControl),
            typeof(ArtOfTest.WebAii.Core.DummyFindExpression),
            typeof(ArtOfTest.WebAii.Core.DummySearchType),
            typeof(ArtOfTest.WebAii.Core.DummyFindClause)
		};

        /// <summary>
        /// Public and non-public instance methods are searched for callbacks.
        /// </summary>
        const BindingFlags _bindingFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Set by WriteJson just before it serializes the inner value, so the next CanConvert call
        /// returns false and that value is written by the default serializer instead of re-entering
        /// this converter; that call also clears the flag.
        /// </summary>
        bool _typewritten;

        /// <summary>
        /// Builds an empty instance for a wrapped token; a type without a parameterless constructor
        /// is created uninitialized, with no constructor run.
        /// </summary>
        protected object Create(Type objectType, JToken jObject)
        {
            if (jObject["__type"] == null)
            {
                throw new InvalidOperationException("No type entry in the JSON");
            }
            else
            {
                string typeName = jObject["__type"].ToString();

                Type type = null;
                // exact match for type name
                for (int i = 0; i < ElementTypes.Length; i++)
                {
                    if (typeName == ElementTypes[i].ToString())
                    {
                        type = ElementTypes[i];
                        break;
                    }
                }

                // what is this, this is the main reason we override
                // the standard serializer
                if (type == null)
                {
                    // Fallback when the name is unknown: the first listed type assignable to
                    // objectType, so a request for an interface resolves to the earliest listed
                    // implementor.
                    for (int i = 0; i < ElementTypes.Length; i++)
                    {
                        if (objectType.IsAssignableFrom(ElementTypes[i]))
                        {
                            type = ElementTypes[i];
                            break;
                        }
                    }
                }

                // With no type found, an empty name gives null and any other name throws.
                if (null == type)
                {
                    if (string.IsNullOrEmpty(typeName))
                    {
                        return null;
                    }
                    throw new InvalidOperationException("No matching known type for JSON __type: " + typeName);
                }
                else
                {
                    if ((type.IsInterface || type.IsAbstract))
                    {
                        throw new InvalidOperationException("Cannot create instance of abstract or interface type:  " + typeName);
                    }
                    else
                    {
                        var ct = type.GetConstructor(Type.EmptyTypes);
                        if (ct == null)
                        {
                            return FormatterServices.GetUninitializedObject(type);
                        }
                        return Activator.CreateInstance(type);
                    }
                }
            }
        }

        /// <summary>
        /// Value types and enums are never handled by this converter.
        /// </summary>
        public override bool CanConvert(System.Type objectType)
        {
            if (objectType.IsEnum || objectType.IsValueType)
                return false;
            if (_typewritten)
            {
                _typewritten = false;
                return false;
            }
            return ElementTypes.Any(objectType.IsAssignableFrom);
        }

        /// <summary>
        /// Reads either a bare primitive or a wrapped object; the wrapped payload is always taken
        /// from __value.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            JToken jToken = JToken.Load(reader);

            // A token with no children: integers, floats, strings and booleans are returned
            // directly; anything else, including an empty object or array, throws.
            if (!jToken.HasValues)
            {
                // Only Array, Constructor, Object and Property have children
                // so handle all the other types here
                switch (jToken.Type)
                {
                    case JTokenType.Integer:
                        return jToken.Value<int>();
                    case JTokenType.Float:
                        return jToken.Value<Double>();
                    case JTokenType.String:
                        return jToken.Value<string>();
                    case JTokenType.Boolean:
                        return jToken.Value<Boolean>();
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            object target = null;
            // Types whose TypeConverter accepts strings are rebuilt from the __value text instead
            // of being populated member by member.
            var converter = TypeDescriptor.GetConverter(objectType);
            if (converter.CanConvertFrom(typeof(string)))
            {
                string text = jToken["__value"].ToString();
                target = converter.ConvertFrom(text);
            }
            else
            {
                // this is a hack to force the serializer to not self-reference
                // this object
                target = Create(objectType, jToken);
                // OnDeserializing runs before the properties are filled and OnDeserialized after;
                // a null from Create skips both population and the second callback.
                InvokeDeserializationMethods<OnDeserializingAttribute>(target);
                if (target != null)
                {
                    // populate the object properties
                    serializer.Populate(jToken["__value"].CreateReader(), target);
                    InvokeDeserializationMethods<OnDeserializedAttribute>(target);
                }
            }
            // return the object
            return target;
        }

        /// <summary>
        /// Writes the wrapper object around the value; a null value writes nothing.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                return;
            }

            writer.WriteStartObject();

            writer.WritePropertyName("__type");
            writer.WriteValue(value.GetType().ToString());

            writer.WritePropertyName("__value");
            // Must be set right before the inner Serialize call so the following CanConvert check
            // for this value declines.
            _typewritten = true;
            serializer.Serialize(writer, value);
            writer.WriteEndObject();
        }
    }
}
