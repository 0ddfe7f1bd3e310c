namespace ArtOfTest.WebAii.Design.Translation
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    

    /// <summary>
    /// Wrapper class for all Design POM identification options
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    public class IdentificationOptionsScheme : IExtensibleDataObject, ICloneable
    {
        #region Public Static Members

        /// <summary>
        /// The default name of a complete identification scheme
        /// </summary>
        public static string DefaultIdentificationName = "All Elements";

        /// <summary>
        /// The default name of an identification scheme
        /// </summary>
        public static string DefaultIdentificationSchemeName = "Default";

        #endregion Public Static Members

        #region Private Fields
        /// <summary>
        /// Null when the parameterless constructor is used. It is not a data member, so data
        /// contract serialization does not keep it.
        /// </summary>
        private string _identificationOptionsSchemeName = null;

        // Search options
        private bool _autoDetectTestRegions = true;
        /// <summary>
        /// DataContractSerializer runs neither constructors nor field initializers. A member absent
        /// from the stored data therefore deserializes as false, not true.
        /// </summary>
        private bool _tryAttributeCombinations = true;
        private bool _alwaysAssertTagName = true;
        private bool _checkFindParamUniqueness = true;
        /// <summary>
        /// Only the named constructor creates this dictionary. After the parameterless constructor,
        /// IdentificationsPerTag stays null until it is set.
        /// </summary>
        private Dictionary<string, IdentificationDescriptorList> _identificationsPerTag = null;

        /// <summary>
        /// Marked NonSerialized, so unknown members survive data contract round trips but are
        /// dropped by binary serialization.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject _extensionDataObject = null;
        #endregion Private Fields

        /// <summary>
        /// Constructor
        /// </summary>
        public IdentificationOptionsScheme() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="schemeName">Name of Identification scheme</param>
        public IdentificationOptionsScheme(string schemeName)
        {
            _identificationOptionsSchemeName = schemeName;
            this._autoDetectTestRegions = true;
            this._alwaysAssertTagName = true;
            this._tryAttributeCombinations = true;
            this._checkFindParamUniqueness = true;
            this._identificationsPerTag = new Dictionary<string, IdentificationDescriptorList>();
        }

        #region Public Properties
        
        /// <summary>
        /// Enable/Disable making sure produced locators are unique
        /// </summary>
        [DataMember(Name = "CheckFindParamUniqueness")]
        public bool CheckFindParamUniqueness
        {
            get { return _checkFindParamUniqueness; }
            set { _checkFindParamUniqueness = value; }
        }

        /// <summary>
        /// Enable/Disable auto detecting test regions
        /// </summary>
        [DataMember(Name = "AutoDetectTestRegions")]
        public bool AutoDetectTestRegions
        {
            get { return this._autoDetectTestRegions; }
            set { this._autoDetectTestRegions = value; }
        }


        /// <summary>
        /// Enable/Disable trying combination of attribute selection heuristic
        /// </summary>
        [DataMember(Name = "TryAttributeCombinations")]
        public bool TryAttributeCombinations
        {
            get { return this._tryAttributeCombinations; }
            set { this._tryAttributeCombinations = value; }
        }

        /// <summary>
        /// Enable/Disable always including the tag's name in the locator
        /// </summary>
        [DataMember(Name = "AlwaysAssertTagName")]
        public bool AlwaysAssertTagName
        {
            get { return this._alwaysAssertTagName; }
            set { this._alwaysAssertTagName = value; }
        }

        /// <summary>
        /// Identification options per tag name
        /// </summary>
        [DataMember(Name = "IdentificationsPerTag")]
        public Dictionary<string, IdentificationDescriptorList> IdentificationsPerTag
        {
            get { return this._identificationsPerTag; }
            set { this._identificationsPerTag = value; }
        }

        /// <summary>
        /// ExtensionData member left for WCF support when needed
        /// </summary>
        public ExtensionDataObject ExtensionData
        {
            get { return _extensionDataObject; }
            set { _extensionDataObject = value; }
        }

        #endregion Public Properties


        #region Public Methods

        /// <summary>
        /// Clone the current object
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // This is a shallow copy. The clone shares the IdentificationsPerTag dictionary and
            // its lists with the original, so editing either one changes both.
            IdentificationOptionsScheme ret = this.MemberwiseClone() as IdentificationOptionsScheme;
            return ret;
        }


        #endregion Public Methods
    }
}
