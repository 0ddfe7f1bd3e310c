namespace ArtOfTest.WebAii.Design.ProjectModel
{
    using System;
    using System.CodeDom;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using ArtOfTest.Common.Design.ProjectModel;

    /// <summary>
    /// What the container nodes of the elements tree (Frame, Region, WpfAppNode, WpfWindowNode) share: a name,
    /// a kind and a key that tells two containers apart.
    /// </summary>
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    public abstract class ContainerNodeData : INodeData, INotifyPropertyChanged
    {
        private string _friendlyName;

        [NonSerialized]
        private CodeExpression _variableReference;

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
        public abstract int Kind { get; }

        [Browsable(false)]
        public CodeExpression VariableReference
        {
            get { return _variableReference; }
            set { _variableReference = value; }
        }

        public abstract string GetUniqueKey();

        public INodeData Clone()
        {
            var clone = (ContainerNodeData)MemberwiseClone();
            clone.PropertyChanged = null;
            return clone;
        }

        /// <summary>
        /// Containers of the same kind and key are the same container.
        /// </summary>
        public bool Match(INodeData obj)
        {
            return obj != null && obj.Kind == Kind && string.Equals(obj.GetUniqueKey(), GetUniqueKey(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A container matched again takes this one's name where it has none.
        /// </summary>
        public void CopyTo(INodeData o)
        {
            if (o != null && string.IsNullOrEmpty(o.FriendlyName))
            {
                o.FriendlyName = _friendlyName;
            }
        }

        public override bool Equals(object obj)
        {
            return Match(obj as INodeData);
        }

        public override int GetHashCode()
        {
            return (GetUniqueKey() ?? string.Empty).ToLowerInvariant().GetHashCode();
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(_friendlyName) ? GetUniqueKey() : _friendlyName;
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
