using System;
using ArtOfTest.Common.Design.Translation;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Design.Translation
{
    /// <summary>
    /// Describes how a web element is located: by a find type, optionally narrowed to one attribute
    /// name, and whether that choice is locked.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = @"http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")] 
    public class IdentificationDescriptor : IExtensibleDataObject, IIdentificationDescriptor
    {
        private bool _enabled = false;
        private bool _isLocked = false;
        private string _attributeName;
        private ArtOfTest.WebAii.ObjectModel.FindType _findType = FindType.ById;

        /// <summary>
        /// Used by deserialization; leaves the descriptor disabled with FindType.ById until members
        /// are read.
        /// </summary>
        public IdentificationDescriptor()
        {
        }

        /// <summary>
        /// Attribute-based form: chains to the FindType.Attributes constructor, so the result is
        /// enabled.
        /// </summary>
        public IdentificationDescriptor(string attributeName, bool isLocked)
            : this(FindType.Attributes, isLocked)
        {
            _attributeName = attributeName;
        }

        public IdentificationDescriptor(FindType type, bool isLocked)
        {
            _enabled = true;
            _isLocked = isLocked;
            _findType = type;
        }
        public IdentificationDescriptor(FindType type, bool isLocked, string attributeName)
        {
            _enabled = true;
            _isLocked= isLocked;
            _findType = type;
            _attributeName = attributeName;
        }

        [DataMember(Name="Enabled")] 
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        [DataMember(Name = "IsLocked")]
        public bool IsLocked
        {
            get { return _isLocked; }
            set { _isLocked = value; }
        }

        public TechnologyType TechnologyType
        {
            get
            {
                return TechnologyType.Web;
            }
        }

        [DataMember(Name="FindType")] 
        public ArtOfTest.WebAii.ObjectModel.FindType FindType
        {
            get { return _findType; }
            set { _findType = value; }
        }

        /// <summary>
        /// The serialized name is "Attributename" with a lowercase n; renaming it stops existing
        /// files from loading this value.
        /// </summary>
        [DataMember(Name = "Attributename")]
        public string AttributeName
        {
            get { return _attributeName; }
            set { _attributeName = value; }
        }
     
        /// <summary>
        /// Extension data carries unknown members through a data contract round trip, but is
        /// dropped by binary serialization.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject _extensionDataObject;
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return _extensionDataObject;
            }
            set
            {
                _extensionDataObject = value;
            }
        }
    }
}
