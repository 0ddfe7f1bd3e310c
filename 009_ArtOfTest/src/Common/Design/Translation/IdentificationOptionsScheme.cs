using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Serialization;
namespace ArtOfTest.Common.Design.Translation
{
    /// <summary>
    /// Class that represents the identification options for the designer = what type of strategy we employ to identify the items that are
    /// on the page or desktop.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.example/schemas/WebAiiDesignCanvas/1.0.0")]
    public class IdentificationOptionsScheme : IExtensibleDataObject, ICloneable, IXmlPersistable
    {

        #region [ Fields ]

        public static String DefaultIdentificationName = "All Elements";
        /// <summary>
        /// Set from the enum name, so the default scheme name follows whatever TechnologyType.Web's
        /// ToString returns.
        /// </summary>
        public static string DefaultIdentificationSchemeName = TechnologyType.Web.ToString();

        private string _identificationOptionsSchemeName;
        private bool _autoDetectTestRegions;
        private bool _tryAttributeCombinations;
        private bool _alwaysAssertTagName;
        private bool _checkFindParamUniqueness;
        private Dictionary<string, IdentificationDescriptorList> _identificationsPerTag;
        private TechnologyType _technologyType;
        /// <summary>
        /// Marked NonSerialized so that binary serialization skips the extension data. Only the
        /// data-contract serializer keeps fields it does not recognise.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject _extensionDataObject = null;
        #endregion


        /// <summary>
        /// Default constructor
        /// </summary>
        public IdentificationOptionsScheme()
        {
        }
        /// <summary>
        /// Every option starts true and the per-tag map starts empty. The parameterless constructor
        /// leaves the options false and the map null.
        /// </summary>
        public IdentificationOptionsScheme(string schemeName, TechnologyType tech)
        {
            _identificationOptionsSchemeName = schemeName;
            _technologyType = tech;
            _autoDetectTestRegions = true;
            _alwaysAssertTagName = true;
            _tryAttributeCombinations = true;
            _checkFindParamUniqueness = true;
            _identificationsPerTag = new Dictionary<string, IdentificationDescriptorList>();
        }

        #region [ Properties ]

        /// <summary>
        /// Get or Sets whether we should check if there is more than one element that would
        /// be returned by the FindElement method.
        /// </summary>
        [DataMember(Name = "CheckFindParamUniqueness")]
        public bool CheckFindParamUniqueness
        {
            get { return _checkFindParamUniqueness; }
            set { _checkFindParamUniqueness = value; }
        }

        /// <summary>
        /// Get or Sets whether to automatically generate test regions when checking for uniqueness in
        /// names or identifying 
        /// </summary>
        [DataMember(Name = "AutoDetectTestRegions")]
        public bool AutoDetectTestRegions
        {
            get { return _autoDetectTestRegions; }
            set { _autoDetectTestRegions = value; }
        }

   

        /// <summary>
        /// Gets or sets whether to generate attribute combinations.
        /// </summary>
        [DataMember(Name = "TryAttributeCombinations")]
        public bool TryAttributeCombinations
        {
            get { return _tryAttributeCombinations; }
            set { _tryAttributeCombinations = value; }
        }

        /// <summary>
        /// Gets or sets whether to always assert the tag name in the identification.
        /// </summary>
        [DataMember(Name = "AlwaysAssertTagName")]
        public bool AlwaysAssertTagName
        {
            get { return _alwaysAssertTagName; }
            set { _alwaysAssertTagName = value; }
        }

        /// <summary>
        /// Gets or Sets the identificaions that we should use for translation
        /// </summary>
        [DataMember(Name = "IdentificationsPerTag")]
        public Dictionary<string, IdentificationDescriptorList> IdentificationsPerTag
        {
            get { return _identificationsPerTag; }
            set { _identificationsPerTag = value; }
        }

        /// <summary>
        /// Gets or Sets the Technology Type for this option scheme
        /// </summary>
        [DataMember(Name = "TechnologyType")]
        public TechnologyType TechnologyType
        {
            get { return _technologyType; }
            // The setter is internal so that code outside this assembly can read the technology
            // but not change it.
            internal set { _technologyType = value; }
        }

        public ExtensionDataObject ExtensionData
        {
            get { return this._extensionDataObject; }
            set { this._extensionDataObject = value; }
        }
        #endregion


        #region [ ICloneable Impl ]
        public object Clone()
        {
            // The constructor gives the clone a fresh empty map, which is replaced a few lines
            // below. The extension data object is shared with the source, not copied.
            IdentificationOptionsScheme clone = new IdentificationOptionsScheme(this._identificationOptionsSchemeName, this._technologyType);
            clone._alwaysAssertTagName = this._alwaysAssertTagName;
            clone._autoDetectTestRegions = this._autoDetectTestRegions;
            clone._checkFindParamUniqueness = this._checkFindParamUniqueness;
            clone._extensionDataObject = this._extensionDataObject;
            clone._tryAttributeCombinations = this._tryAttributeCombinations;
            clone._identificationsPerTag = new Dictionary<string, IdentificationDescriptorList>();
            // Each per-tag list is cloned so that the clone's lists can be reordered on their own.
            // The descriptors inside them are still shared. A null map, which is the case after the
            // parameterless constructor, leaves the clone with an empty map.
            if (this._identificationsPerTag != null)
            {
                foreach (KeyValuePair<string, IdentificationDescriptorList> attriKVP in this._identificationsPerTag)
                {
                    IdentificationDescriptorList clonedList = (IdentificationDescriptorList)attriKVP.Value.Clone();
                    clone._identificationsPerTag.Add(attriKVP.Key, clonedList);
                }
            }
            return clone;
        }
        #endregion

        #region [ IXmlPersistable Impl]

        string IXmlPersistable.RootName
        {
            get { return "IdentificationOptionsScheme"; }
        }

        Version IXmlPersistable.CurrentVersion
        {
            get { return new Version(VersionConstants.DesignerVersion); }
        }

        void IXmlPersistable.SaveTo(XmlStoreNode store)
        {
            // Saving in this format always throws; only loading is supported, and the scheme name
            // is neither saved nor restored here.
            throw new SerializationException("This class should be serialized via DCS or JSON.net");
        }

        void IXmlPersistable.LoadFrom(XmlStoreNode store)
        {
            this._checkFindParamUniqueness = store.GetAttribute<bool>("CheckFindParamUniqueness");
            this._autoDetectTestRegions = store.GetAttribute<bool>("AutoDetectTestRegions");
            this._tryAttributeCombinations = store.GetAttribute<bool>("TryAttributeCombinations");
            this._alwaysAssertTagName = store.GetAttribute<bool>("AlwaysAssertTagName");
            // The whole map is replaced by the stored value rather than merged into the existing
            // one.
            this._identificationsPerTag = store.GetValue<Dictionary<string, IdentificationDescriptorList>>("IdentificationsPerTag");
            this._technologyType = store.GetAttribute<TechnologyType>("TechnologyType");
        }

        public XmlBlob XmlBlob
        {
            get; set;
        }
        #endregion
    }
}
