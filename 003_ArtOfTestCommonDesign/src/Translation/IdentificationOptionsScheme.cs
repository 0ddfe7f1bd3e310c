/*
 * Holds the settings for how controls of one technology are identified: four on/off options and
 * identification descriptor lists keyed by tag name. It can be stored in two ways: through its
 * DataMember properties, or through the IXmlPersistable SaveTo and LoadFrom pair, which use the
 * same names. The named constructor turns all four options on and starts an empty tag dictionary.
 * The parameterless constructor leaves the options off and the dictionary null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.Design;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common.Serialization;

namespace ArtOfTest.Common.Design.Translation
{
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    public class IdentificationOptionsScheme : IExtensibleDataObject, ICloneable, IXmlPersistable
    {
        public static string DefaultIdentificationName = "All Elements";
        /// <summary>
        /// Holds the name of the Html enum member, used as the default scheme name.
        /// </summary>
        public static string DefaultIdentificationSchemeName = TechnologyType.Html.ToString();

        #region Private Members
        private string _identificationOptionsSchemeName;
        private bool _autoDetectTestRegions = false;
        private bool _tryAttributeCombinations = false;
        private bool _alwaysAssertTagName = false;
        private bool _checkFindParamUniqueness = false;

        private Dictionary<string, IdentificationDescriptorList> _identificationsPerTag;

        [NonSerialized]
        private ExtensionDataObject _extensionDataObject;
        private TechnologyType _technologyType;
        #endregion
        #region Constructor
        /// <summary>
        /// Leaves every option false, IdentificationsPerTag null and TechnologyType at its default
        /// value; IdentificationsPerTag must be assigned before entries can be added to it.
        /// </summary>
        public IdentificationOptionsScheme()
        {

        }

        public IdentificationOptionsScheme(string schemeName, TechnologyType tech)
        {
            _identificationOptionsSchemeName = schemeName;
            _autoDetectTestRegions = true;
            _alwaysAssertTagName = true;
            _tryAttributeCombinations = true;
            _checkFindParamUniqueness = true;
            _identificationsPerTag = new Dictionary<string, IdentificationDescriptorList>();
            _technologyType = tech;
        }
        #endregion

        [DataMember(Name = "CheckFindParamUniqueness")]
        public bool CheckFindParamUniqueness
        {
            get { return _checkFindParamUniqueness; }
            set { _checkFindParamUniqueness = value; }
        }

        [DataMember(Name = "AutoDetectTestRegions")]
        public bool AutoDetectTestRegions
        {
            get { return _autoDetectTestRegions; }
            set { _autoDetectTestRegions = value; }
        }

        [DataMember(Name = "TryAttributeCombinations")]
        public bool TryAttributeCombinations
        {
            get { return _tryAttributeCombinations; }
            set { _tryAttributeCombinations = value; }
        }

        [DataMember(Name = "AlwaysAssertTagName")]
        public bool AlwaysAssertTagName
        {
            get { return _alwaysAssertTagName; }
            set { _alwaysAssertTagName = value; }
        }

        [DataMember(Name = "IdentificationsPerTag")]
        public Dictionary<string, IdentificationDescriptorList> IdentificationsPerTag
        {
            get { return _identificationsPerTag; }
            set { _identificationsPerTag = value; }
        }

        /// <summary>
        /// The technology type whose controls will be identified when
        /// using this scheme.
        /// </summary>
        [DataMember(Name="TechnologyType")]
        public TechnologyType TechnologyType
        {
            get { return _technologyType; }
            // Outside this assembly, the technology can only come from a constructor or from
            // loading.
            internal set { _technologyType = value; }
        }

        #region IExtensibleDataObject Members

        public ExtensionDataObject ExtensionData
        {
            get { return _extensionDataObject;}
            set { _extensionDataObject = value; }
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Makes a shallow copy. The clone shares the same IdentificationsPerTag dictionary,
        /// XmlBlob and extension data as the original, so adding or removing tag entries on one
        /// shows up in the other.
        /// </summary>
        public object Clone()
        {
            IdentificationOptionsScheme cl =
                this.MemberwiseClone() as IdentificationOptionsScheme;
            return cl;
        }

        #endregion

        #region IXmlPersistable Members

        string IXmlPersistable.RootName
        {
            get { return "IdentificationOptionsScheme"; }
        }

        Version IXmlPersistable.CurrentVersion
        {
            get { return new Version("2011.1.502.0"); }
        }

        /// <summary>
        /// Writes the same members the data contract exposes, under the same names. LoadFrom must
        /// read them back with matching names and types, and XmlBlob and ExtensionData are not
        /// written.
        /// </summary>
        void IXmlPersistable.SaveTo(ArtOfTest.Common.Serialization.XmlStoreNode store)
        {
            store.AddAttribute("CheckFindParamUniqueness", _checkFindParamUniqueness);
            store.AddAttribute("AutoDetectTestRegions", _autoDetectTestRegions);
            store.AddAttribute("TryAttributeCombinations", _tryAttributeCombinations);
            store.AddAttribute("AlwaysAssertTagName", _alwaysAssertTagName);
            store.AddValue("IdentificationsPerTag", _identificationsPerTag);
            store.AddAttribute("TechnologyType", _technologyType);
        }

        /// <summary>
        /// Replaces every option, the tag dictionary and the technology with what the store holds,
        /// so values set before loading are lost.
        /// </summary>
        void IXmlPersistable.LoadFrom(ArtOfTest.Common.Serialization.XmlStoreNode store)
        {
            _checkFindParamUniqueness = store.GetAttribute<bool>("CheckFindParamUniqueness");
            _autoDetectTestRegions = store.GetAttribute<bool>("AutoDetectTestRegions");
            _tryAttributeCombinations = store.GetAttribute<bool>("TryAttributeCombinations");
            _alwaysAssertTagName = store.GetAttribute<bool>("AlwaysAssertTagName");
            _identificationsPerTag = store.GetValue<Dictionary<string, IdentificationDescriptorList>>
                ("IdentificationsPerTag");
            _technologyType = store.GetAttribute<TechnologyType>("TechnologyType");
        }

        public XmlBlob XmlBlob
        {
            get;
            set;
        }

        #endregion
    }
}
