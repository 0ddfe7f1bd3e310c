namespace ArtOfTest.WebAii.Design.ProjectModel
{
    using System;
    using System.CodeDom;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using ArtOfTest.Common.Design.ProjectModel;

    /// <summary>
    /// The page node of the elements tree: the address of a page and its title.
    /// </summary>
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    [Serializable]
    public class PageUri : INodeData, INotifyPropertyChanged
    {
        /// <summary>
        /// The page of no address (no active browser).
        /// </summary>
        public static readonly PageUri Empty = new PageUri(null, string.Empty);

        private string _friendlyName;

        [NonSerialized]
        private CodeExpression _variableReference;

        public PageUri(Uri uri, string title)
        {
            EntireUrl = uri == null ? string.Empty : uri.ToString();
            Path = uri == null ? string.Empty : uri.GetLeftPart(UriPartial.Path);
            Query = uri == null ? string.Empty : uri.Query;
            Fragment = uri == null ? string.Empty : uri.Fragment;
            _friendlyName = title;
        }

        /// <summary>
        /// The whole address of the page, query included.
        /// </summary>
        [DataMember]
        public string EntireUrl { get; private set; }

        /// <summary>
        /// The address without its query and fragment; relative to BaseUrl where the page was
        /// recorded under it.
        /// </summary>
        [DataMember]
        public string Path { get; set; }

        /// <summary>
        /// The query of the address, "?" included (empty when it has none).
        /// </summary>
        [DataMember]
        public string Query { get; private set; }

        /// <summary>
        /// The fragment of the address, "#" included (empty when it has none).
        /// </summary>
        [DataMember]
        public string Fragment { get; private set; }

        /// <summary>
        /// How the address is compared with the browser's.
        /// </summary>
        [DataMember]
        public PageUriCompareMode CompareMode { get; set; }

        /// <summary>
        /// The base URL the address is recorded against.
        /// </summary>
        [DataMember]
        public string BaseUrl { get; set; }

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
        public int Kind
        {
            get { return (int)NodeKind.PageUri; }
        }

        [Browsable(false)]
        public CodeExpression VariableReference
        {
            get { return _variableReference; }
            set { _variableReference = value; }
        }

        /// <summary>
        /// Pages are told apart by their address, without regard to case.
        /// </summary>
        public string GetUniqueKey()
        {
            return EntireUrl.ToLowerInvariant();
        }

        public INodeData Clone()
        {
            var clone = new PageUri(null, _friendlyName);
            clone.EntireUrl = EntireUrl;
            clone.Path = Path;
            clone.Query = Query;
            clone.Fragment = Fragment;
            clone.CompareMode = CompareMode;
            clone.BaseUrl = BaseUrl;
            clone.VariableReference = _variableReference;
            return clone;
        }

        public bool Match(INodeData obj)
        {
            var other = obj as PageUri;
            return other != null && other.GetUniqueKey() == GetUniqueKey();
        }

        /// <summary>
        /// A page matched again keeps its address and takes the other's title where it has none.
        /// </summary>
        public void CopyTo(INodeData o)
        {
            var other = o as PageUri;
            if (other != null && string.IsNullOrEmpty(other.FriendlyName))
            {
                other.FriendlyName = _friendlyName;
            }
        }

        public override bool Equals(object obj)
        {
            return Match(obj as INodeData);
        }

        public override int GetHashCode()
        {
            return GetUniqueKey().GetHashCode();
        }

        public override string ToString()
        {
            return EntireUrl;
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
    }
}
