using System;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Design.Translation
{
    /// <summary>
    /// One way of identifying an HTML element in an identification scheme: an attribute by its name, or another part
    /// of the element that a find expression tests (its text content, tag index...). A locked descriptor stays in the
    /// scheme's list. It is shown, and matched against what the user types, by its attribute name or else its search type.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = @"http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    public class HtmlIdentificationDescriptor : IIdentificationDescriptor
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataObject;

        public HtmlIdentificationDescriptor()
        {
        }

        public HtmlIdentificationDescriptor(string attributeName, bool isLocked)
            : this(HtmlSearchType.Attribute, isLocked)
        {
            AttributeName = attributeName;
        }

        public HtmlIdentificationDescriptor(HtmlSearchType searchType, bool isLocked)
        {
            Enabled = true;
            SearchType = searchType;
            IsLocked = isLocked;
        }

        [DataMember(Name = "Enabled")]
        public bool Enabled { get; set; }

        [DataMember(Name = "IsLocked")]
        public bool IsLocked { get; set; }

        [DataMember(Name = "SearchType")]
        public HtmlSearchType SearchType { get; set; }

        [DataMember(Name = "AttributeName")]
        public string AttributeName { get; set; }

        public TechnologyType TechnologyType
        {
            get { return TechnologyType.Web; }
        }

        public ExtensionDataObject ExtensionData
        {
            get { return extensionDataObject; }
            set { extensionDataObject = value; }
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(AttributeName) ? SearchType.ToString() : AttributeName;
        }
    }
}
