namespace ArtOfTest.Common.Design.ProjectModel.Elements
{
    using System;
    using System.CodeDom;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.Serialization;
    using ArtOfTest.Common;

    /// <summary>
    /// The find expressions of one element, in search order, each tagged with its technology.
    /// </summary>
    [Serializable]
    public class FindExpressionList : List<KeyValuePair<TechnologyType, IFindExpression>>
    {
        public FindExpressionList()
        {
        }

        public FindExpressionList(IEnumerable<KeyValuePair<TechnologyType, IFindExpression>> expressions)
            : base(expressions)
        {
        }

        /// <summary>
        /// The expressions without their technology tags, in search order.
        /// </summary>
        public IEnumerable<IFindExpression> Values
        {
            get { return this.Select(pair => pair.Value); }
        }
    }

    /// <summary>
    /// The node data of an element in the elements tree: the chain of find expressions that locate
    /// it (an HTML host page expression before a XAML one for Silverlight), its name and technology.
    /// </summary>
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    [Serializable]
    public class FindExpressionElement : INodeData, INotifyPropertyChanged, IFindExpressionElement
    {
        private string _friendlyName;
        private string _containerName;
        private string _uniqueKey;
        private Type _controlType;

        [NonSerialized]
        private CodeExpression _variableReference;

        /// <summary>
        /// An element with no find expressions yet (the element explorer's placeholder, whose expression is added next).
        /// </summary>
        public FindExpressionElement()
            : this(new KeyValuePair<TechnologyType, IFindExpression>[0], string.Empty, TechnologyType.Unknown, 0)
        {
        }

        public FindExpressionElement(IEnumerable<KeyValuePair<TechnologyType, IFindExpression>> findExpressions,
            string friendlyName, TechnologyType technologyType, int kind)
        {
            FindExpressions = new FindExpressionList(findExpressions);
            _friendlyName = friendlyName;
            TechnologyType = technologyType;
            Kind = kind;
        }

        [DataMember]
        public FindExpressionList FindExpressions { get; private set; }

        [DataMember]
        public TechnologyType TechnologyType { get; set; }

        /// <summary>
        /// The find expression as text (for example "id=cal1,tagname=div"): the expression of the element's
        /// technology, else the first one; null when it has none.
        /// </summary>
        [Browsable(false)]
        public string Expression
        {
            get
            {
                IFindExpression expression = FindExpressions.Where(pair => pair.Key == TechnologyType).Select(pair => pair.Value).FirstOrDefault()
                    ?? FindExpressions.Values.FirstOrDefault();
                return expression == null ? null : expression.StringRepresentation;
            }
        }

        /// <summary>
        /// Whether a find expression of the element takes values from the test's data ("$(column)").
        /// </summary>
        [Browsable(false)]
        public bool IsDataDriven
        {
            get
            {
                return FindExpressions.Any(pair => pair.Value != null
                    && ArtOfTest.Common.Design.Data.DataResolver.GetMatches(pair.Value.StringRepresentation ?? string.Empty).Count > 0);
            }
        }

        [DataMember]
        [Browsable(false)]
        public int Kind { get; set; }

        /// <summary>
        /// The control type the element is wrapped in.
        /// </summary>
        [Browsable(false)]
        public Type ControlType
        {
            get { return _controlType; }
            set
            {
                if (_controlType != value)
                {
                    _controlType = value;
                    OnPropertyChanged("ControlType");
                }
            }
        }

        /// <summary>
        /// An XPath search used when the find expressions find nothing.
        /// </summary>
        [DataMember]
        public string BackupSearchClause { get; set; }

        /// <summary>
        /// The element's images, one per resolution and browser, by which a run finds the element when its
        /// find expressions find nothing.
        /// </summary>
        [DataMember(IsRequired = false)]
        public ImageSearchClause[] ImageSearchClauses { get; set; }

        /// <summary>
        /// When set, code refers to the element through VariableReference itself rather than
        /// through the path of its parents.
        /// </summary>
        [DataMember]
        public bool UseVarRefAsElementRef { get; set; }

        /// <summary>
        /// The name of the node (a Silverlight application) that contains the element.
        /// </summary>
        [DataMember]
        public string ContainerName
        {
            get { return _containerName; }
            set
            {
                _containerName = value;
                OnPropertyChanged("ContainerName");
            }
        }

        [DataMember]
        public string FriendlyName
        {
            get { return _friendlyName; }
            set
            {
                if (_friendlyName != value)
                {
                    _friendlyName = value;
                    OnPropertyChanged("FriendlyName");
                }
            }
        }

        [Browsable(false)]
        public CodeExpression VariableReference
        {
            get { return _variableReference; }
            set { _variableReference = value; }
        }

        /// <summary>
        /// The key is built from the technology tags and expressions once and kept; after an
        /// expression changes, ClearUniqueKey makes the next call build it again.
        /// </summary>
        public string GetUniqueKey()
        {
            if (_uniqueKey == null)
            {
                _uniqueKey = string.Join("|", FindExpressions.Select(pair =>
                    pair.Key + ":" + (pair.Value == null ? string.Empty : pair.Value.StringRepresentation)).ToArray());
            }
            return _uniqueKey;
        }

        public void ClearUniqueKey()
        {
            _uniqueKey = null;
        }

        public INodeData Clone()
        {
            var clone = new FindExpressionElement(FindExpressions, _friendlyName, TechnologyType, Kind);
            CopyTo(clone);
            return clone;
        }

        /// <summary>
        /// Two elements match when they are of the same kind and their expressions are the same.
        /// </summary>
        public bool Match(INodeData obj)
        {
            var other = obj as FindExpressionElement;
            return other != null && other.Kind == Kind && other.GetUniqueKey() == GetUniqueKey();
        }

        public void CopyTo(INodeData o)
        {
            var other = o as FindExpressionElement;
            if (other == null)
            {
                return;
            }
            other.FriendlyName = _friendlyName;
            other.ContainerName = _containerName;
            other.ControlType = ControlType;
            other.BackupSearchClause = BackupSearchClause;
            other.UseVarRefAsElementRef = UseVarRefAsElementRef;
            other.ImageSearchClauses = ImageSearchClauses;
            other.VariableReference = _variableReference;
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public override string ToString()
        {
            return _friendlyName;
        }
    }
}
