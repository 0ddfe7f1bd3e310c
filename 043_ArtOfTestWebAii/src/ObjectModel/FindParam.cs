/*
 * Holds one element search description and can store it as XML. A description is a search type
 * plus a tag name, tag index, XPath, node index path, content, and lists of exact, partial and
 * excluded attributes. Constructors pick the search type and fill the matching fields. The
 * property setters raise PropertyChanged only when a value changes, while the fluent Set methods
 * write fields directly and raise nothing. SetAttributes sorts name/value input into the three
 * attribute lists by a leading '~' or '!', and SearchAttributes and ToString render the lists back
 * with those markers. ToXml, Save, LoadFromXml and LoadFromFile move instances through
 * FindParamSerializer, and the XML leaves out the hierarchy constraints, the wrapped expression
 * and the excluded attributes.
 */
namespace ArtOfTest.WebAii.ObjectModel
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.BackCompat;
    using ArtOfTest.WebAii.Core;
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;
    
    /// <summary>
    /// Fields without [NonSerialized] are the ones carried by binary serialization, and the Xml
    /// attributes on the properties govern the XML form.
    /// </summary>
    [XmlRoot]
    [Obsolete("FindParam will be removed in next release. Please use HtmlFindExpression or XamlFindExpressions instead. FindParam.ToFindExpression() can help you convert your current FindParams to FindExpressions")]
    [Serializable]
    public class FindParam : System.ComponentModel.INotifyPropertyChanged, IFindParam
    {
        #region Private Members

        /// <summary>
        /// _expression, _excludedAttributes and _constraints are skipped by binary serialization,
        /// and the [XmlIgnore] on their properties keeps them out of the XML as well.
        /// </summary>
        [NonSerialized]
        private ArtOfTest.WebAii.Core.HtmlFindExpression _expression;
        [NonSerialized]
        private Collection<iAttribute> _excludedAttributes;
        [NonSerialized]
        private FindParamConstraint[] _constraints;
        private FindContentType _findContentType = FindContentType.TextContent;
        private string _contentValue = string.Empty;
        private string _tagName = string.Empty;
        /// <summary>
        /// -1 means no tag index has been set, and TagIndex is the default search type.
        /// </summary>
        private int _tagIndex = -1;
        private FindType _type = FindType.TagIndex;
        private string _nodeIndexPath = string.Empty;
        private string _xpath = string.Empty;
        private Collection<iAttribute> _attributes;
        private Collection<iAttribute> _partialAttributes;
        #endregion

        #region Constructors

        /// <summary>
        /// Every other constructor chains here, directly or through the attributes constructor, so
        /// the three lists start empty rather than null.
        /// </summary>
        public FindParam()
        {
            _attributes = new Collection<iAttribute>();
            _partialAttributes = new Collection<iAttribute>();
            _excludedAttributes = new Collection<iAttribute>();
        }

        /// <summary>
        /// Can be used to create a new instance of a FindParam.
        /// </summary>
        /// <param name="tagName">Name of tag.</param>
        /// <param name="occurrenceIndex">Occurrence index.</param>
        public FindParam(string tagName, int occurrenceIndex) : this()
        {
            // Goes through the properties, which raise PropertyChanged even though no handler can
            // be attached yet; Type keeps its default of TagIndex.
            TagName = tagName;
            TagIndex = occurrenceIndex;
        }
        
        public FindParam(HtmlFindExpression expression)
            : this()
        {
            // Only the expression is stored; tag, index and attributes stay at their defaults.
            _type = FindType.Expression;
            _expression = expression;
        }

        /// <summary>
        /// Can be used to create a new instance of a FindParam.
        /// </summary>
        /// <param name="tagName">Name of tag.</param>
        /// <param name="occurrenceIndex">Occurrence index.</param>
        /// <param name="attributesNameValuePairs">nameValuePairs.</param>
        public FindParam(string tagName, int occurrenceIndex, params string[] attributesNameValuePairs)            
            : this(FindType.TagIndex, tagName, string.Empty, string.Empty, occurrenceIndex, attributesNameValuePairs)
        {            
        }

        public FindParam(params int[] nodesIndexPath)            
            : this()
        {
            // Each index is followed by a slash, so (0, 2, 1) gives "0/2/1/" and no arguments give
            // an empty path.
            _type = FindType.NodeIndexPath;
            foreach (int nodeIndex in nodesIndexPath)
            {
                _nodeIndexPath += nodeIndex.ToString() + "/";
            }
        }

        /// <summary>
        /// Can be used to create a new instance of a FindParam.
        /// </summary>
        /// <param name="attributesNameValuePairs">nameValuePair.</param>
        public FindParam(params string[] attributesNameValuePairs)            
            : this()
        {
            // The tag name stays empty, so only the attributes identify the element.
            _type = FindType.AttributesOnly;
            SetAttributes(attributesNameValuePairs);
        }

        /// <summary>
        /// Can be used to create a new instance of a FindParam with type.
        /// </summary>
        /// <param name="type">FindType.</param>
        /// <param name="value">value.</param>
        /// <param name="attributesNameValuePairs">nameValuePair.</param>
        public FindParam(FindType type, string value, params string[] attributesNameValuePairs)            
            : this(attributesNameValuePairs)
        {
            // The chained constructor has already set AttributesOnly and loaded the attributes;
            // the type is overwritten here and value is routed to a single field by type.
            _type = type;

            switch (_type)
            {
                case FindType.AttributesOnly:
                    // For AttributesOnly the value is taken as the tag name.
                    _tagName = value;
                    break;
                case FindType.NodeIndexPath:
                    _nodeIndexPath = value;
                    break;
                case FindType.XPath:
                    _xpath = value;
                    break;
                case FindType.Content:
                    _contentValue = value;
                    break;
                
                case FindType.TagIndex:
                    try
                    {
                        // "div:3" yields tag "div" and index 3. "div" alone fails on strs[1],
                        // "div:x" fails in Convert, and a null value fails on Split; each is
                        // rethrown as ArgumentException wrapping the original. Anything after a
                        // second colon is ignored.
                        string[] strs = value.Split(":".ToCharArray());
                        _tagName = strs[0];
                        _tagIndex = Convert.ToInt32(strs[1]);
                    }
                    catch (Exception ex)
                    {
                        throw new ArgumentException(
                            "Please make sure the 'value' for type=TagIndex is of format 'tagName:tagIndex'.",
                            ex);
                    }
                    break;
                default:
                    // Expression and any other type without a case here are rejected, so
                    // expressions must go through the HtmlFindExpression constructor.
                    throw new ArgumentException("Unsupported identification type " + _type.ToString() + ".");
            }
        }

        /// <summary>
        /// Sets the fields directly after the attributes are loaded, so no PropertyChanged is
        /// raised.
        /// </summary>
        private FindParam(FindType type, string tagName, string xpath, 
            string nodeIndexPath, int tagIndex, params string[] attributes)
            : this(attributes)
        {
            _type = type;
            _tagName = tagName;
            _tagIndex = tagIndex;
            _xpath = xpath;
            _nodeIndexPath = nodeIndexPath;
        }

        #endregion

        #region Properties               

        [XmlAttribute]
        [System.ComponentModel.Description("The TagName to match for all searches")]
        public string TagName
        {
            get { return _tagName; }
            set
            {
                // Same guard as the other scalar setters: assigning an equal value raises no
                // event.
                if (_tagName != value)
                {
                _tagName = value;
                    OnPropertyChanged("TagName");
                }
            }
        }

        [XmlAttribute]
        [System.ComponentModel.Description("The XPath to use when Type=XPath")]
        public string XPath
        {
            get { return _xpath; }
            set
            {
                if (_xpath != value)
                {
                _xpath = value;
                    OnPropertyChanged("XPath");
                }
            }
        }

        [XmlAttribute]
        [System.ComponentModel.Browsable(false)]
        public string NodeIndexPath
        {
            get { return _nodeIndexPath; }
            set {
                if (_nodeIndexPath != value)
                {
                _nodeIndexPath = value;
                    OnPropertyChanged("NodeIndexPath");
                }
            }
        }

        [XmlAttribute]
        [System.ComponentModel.Description("The type of search to use (i.e. AttributesOnly, Content, XPath ...etc)")]
        public FindType Type
        {
            get { return _type; }
            set 
            {
                if(_type!=value)
                {
                _type = value;
                    OnPropertyChanged("Type");
                }
            }
        }
        
        [XmlAttribute]
        [System.ComponentModel.Description("The content type to use for search when Type=Content")]
        public FindContentType ContentType
        {
            get { return _findContentType; }
            set
            {
                if (_findContentType != value)
                {
                _findContentType = value;
                    OnPropertyChanged("ContentType");
                }
            }
        }

        [XmlAttribute]
        [System.ComponentModel.Description("The content value to use when Type=Content")]
        public string ContentValue
        {
            get { return _contentValue; }
            set
            {
                if (_contentValue != value)
                {
                _contentValue = value;
                    OnPropertyChanged("ContentValue");
                }
            }
        }

        [XmlAttribute]
        [System.ComponentModel.Description("The tag index to use when Type=TagIndex")]
        public int TagIndex
        {
            get { return _tagIndex; }
            set
            {
                if (_tagIndex != value)
                {
                    _tagIndex = value;
                    OnPropertyChanged("TagIndex");
                }
            }
        }
        
        [XmlArrayItem]
        [System.ComponentModel.Browsable(false)]
        public Collection<iAttribute> Attributes
        {
            get { return _attributes; }
            set
            {
                // Unlike the scalar setters, the collection setters raise PropertyChanged on every
                // assignment, even of the same instance.
                _attributes = value;
                OnPropertyChanged("Attributes");
            }
        }

        [XmlArrayItem]
        [System.ComponentModel.Browsable(false)]
        public Collection<iAttribute> PartialAttributes
        {
            get { return _partialAttributes; }
            set
            {
                _partialAttributes = value;
                OnPropertyChanged("PartialAttributes");
            }
        }

        [XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public Collection<iAttribute> ExcludedAttributes
        {
            // The field is [NonSerialized], so an instance restored by the runtime serializer,
            // which runs no constructor, has it null. The getter then creates an empty list, which
            // is why other members read ExcludedAttributes rather than the field.
            get { return _excludedAttributes ?? (_excludedAttributes = new Collection<iAttribute>()); }
            set { _excludedAttributes = value; }
        }

        [XmlIgnore]
        [System.ComponentModel.Description("List of (partial & exact) attributes to use for identification. To edit attributes, select 'Edit' from the Element's Explorer context menu.")]
        public string SearchAttributes
        {
            get
            {
                // "none" is returned only when all three lists are empty.
                if (_attributes.Count == 0 && _partialAttributes.Count == 0 && ExcludedAttributes.Count == 0)
                {
                    return "none";
                }
                
                // Exact, partial and excluded entries are written in that order with '=', '=~' and
                // '=!'. Exact id=foo, partial class=btn and excluded style=x give
                // "id=foo,class=~btn,style=!x".
                StringBuilder att = new StringBuilder();
                foreach (iAttribute iAtt in _attributes)
                {
                    att.Append(iAtt.Name + "=" + iAtt.Value + ",");
                }
                foreach (iAttribute iAtt in _partialAttributes)
                {
                    att.Append(iAtt.Name + "=~" + iAtt.Value + ",");
                }
                foreach (iAttribute iAtt in ExcludedAttributes)
                {
                    att.Append(iAtt.Name + "=!" + iAtt.Value + ",");
                }
                return att.ToString().TrimEnd(',');
            }
        }

        [System.ComponentModel.Browsable(false)]
        [XmlIgnore]
        public FindParamConstraint[] Constraints
        {
            // Null by default; ToExpression checks for null before reading it.
            get { return _constraints; }
            set { _constraints = value; }
        }

        [System.ComponentModel.Browsable(false)]
        [XmlIgnore]
        public ArtOfTest.WebAii.Core.HtmlFindExpression Expression
        {
            get { return _expression; }
            set { _expression = value; }
        }

        #endregion

        #region Public Methods

        public static FindParam LoadFromXml(string findParamXml)
        {
            // Both loaders go through InternalLoad, which casts the result to FindParam and closes
            // the reader it is given.
            return InternalLoad(new StringReader(findParamXml));
        }

        public static FindParam LoadFromFile(string fileName)
        {
            return InternalLoad(new StreamReader(fileName));
        }

        /// <summary>
        /// NEW EXPRESSION
        /// </summary>
        public static FindParam NewExpr(params string[] expression)
        {
            // Builds an HtmlFindExpression from the given clauses and wraps it in a FindParam of
            // type Expression.
            return new FindParam(new HtmlFindExpression(expression));
        }

        private static FindParam InternalLoad(TextReader reader)
        {
            FindParamSerializer deserializer = new FindParamSerializer();
            FindParam findParam = (FindParam)deserializer.Deserialize(reader);
            reader.Close();
            return findParam;
        }

        public void Save(string fileName)
        {
            // Serialize to file.
            StreamWriter writer = new StreamWriter(fileName, false, System.Text.Encoding.UTF8);

            // The writer overwrites any existing file (append is false) and writes UTF-8, matching
            // the declaration that ToXml rewrites.
            writer.Write(ToXml());

            writer.Close();
        }

        public string ToXml()
        {
            StringBuilder xmlOutput = new StringBuilder();
            XmlSerializer serializer = new FindParamSerializer();

            StringWriter writer = new StringWriter(xmlOutput);

            // An empty prefix-to-namespace mapping keeps the serializer from adding its default
            // xsi and xsd namespace declarations to the root.
            XmlSerializerNamespaces emptyNameSpace = new XmlSerializerNamespaces();
            emptyNameSpace.Add("", "");

            serializer.Serialize(writer, this, emptyNameSpace);

            writer.Close();

            // Convert UTF-16 to UTF-8
            string output = xmlOutput.ToString();
            // A StringWriter reports UTF-16, so the XML declaration says utf-16; renaming it makes
            // the text agree with the UTF-8 that Save writes.
            output = output.Replace("utf-16", "utf-8");

            return output;
        }

        /// <summary>
        /// Appends to the existing lists without clearing them and returns this for chaining.
        /// </summary>
        public FindParam SetAttributes(params string[] nameValuePairs)
        {
            foreach (iAttribute a in iAttribute.GetAttributeList(nameValuePairs))
            {
                // A leading '~' marks a partial match and a leading '!' an exclusion. The marker
                // is stripped before storing, so a value "~btn" is kept as "btn" in
                // PartialAttributes.
                if (a.Value.StartsWith("~"))
                {
                    a.Value = a.Value.Substring(1);
                    _partialAttributes.Add(a);
                }
                else if (a.Value.StartsWith("!"))
                {
                    a.Value = a.Value.Substring(1);
                    ExcludedAttributes.Add(a);
                }
                else
                {
                    _attributes.Add(a);
                }
            }
            return this;
        }

        /// <summary>
        /// SetTagName and SetContent write the fields directly, so unlike the property setters they
        /// raise no PropertyChanged.
        /// </summary>
        public FindParam SetTagName(string tagName)
        {
            _tagName = tagName;
            return this;
        }

        // Sets the content
        public FindParam SetContent(FindContentType contentType, string contentValue)
        {
            // Type is not changed here, and ToString and ToExpression read the content only when
            // Type is Content.
            _findContentType = contentType;
            _contentValue = contentValue;
            return this;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("[Find logic: ");
            // TagIndex with tag "div", index 2 and exact id=x gives "[Find logic: Use 'TagIndex'
            // where tag 'div' has index '2' and (id=x) ]".
            sb.Append("Use '" + _type.ToString() + "' ");

            // AttributesOnly and Expression have no case, so for them only the type name comes
            // before the tag and attributes.
            switch (_type)
            {
                case FindType.Content:
                    sb.Append("where content is '" + _contentValue + "' of type '" +
                        _findContentType.ToString() + "' ");
                    break;
                case FindType.NodeIndexPath:
                    sb.Append("where index path is '" + _nodeIndexPath + "' ");
                    break;                
                case FindType.TagIndex:
                    sb.Append(string.Format(
                        "where tag '{0}' has index '{1}' ", _tagName, _tagIndex));
                    break;
                case FindType.XPath:
                    sb.Append("where xpath is '" + _xpath + "' ");
                    break;
            }

            // TagIndex already printed its tag in the clause above.
            if (_type != FindType.TagIndex && (!string.IsNullOrEmpty(_tagName)))
            {
                sb.Append(string.Format("for tag '{0}' ", _tagName));
            }
            
            // AttributesOnly with tag "a" and no attributes ends as "Use 'AttributesOnly' for tag
            // 'a' where (none) ]".
            if (_type == FindType.AttributesOnly)
            {
                sb.Append("where ");
            }
            else
            {
                sb.Append("and ");
            }
            sb.Append("(");
            sb.Append(this.SearchAttributes);
            sb.Append(") ]");

            return sb.ToString();
        }

        private void OnPropertyChanged(string propertyName)
        {
            // No event is raised while nothing is subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The event's backing field is not serialized, so subscribers are not carried along with
        /// the object.
        /// </summary>
        [field: NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns a copy of the collection typed as the interface list.
        /// </summary>
        System.Collections.Generic.IList<IiAttribute> IFindParam.Attributes => new System.Collections.Generic.List<IiAttribute>(Attributes);

        System.Collections.Generic.IList<IiAttribute> IFindParam.PartialAttributes => new System.Collections.Generic.List<IiAttribute>(PartialAttributes);

        /// <summary>
        /// A numeric cast: each FindType becomes the BackCompatFindType with the same underlying
        /// value.
        /// </summary>
        BackCompatFindType IFindParam.Type => (BackCompatFindType) Type;
        #endregion
    }
}
