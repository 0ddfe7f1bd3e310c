using System;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Design.Translation.Silverlight
{
    /// <summary>
    /// One way of identifying a XAML (Silverlight, WPF) element in an identification scheme: the part of the element
    /// that a find expression tests (automation id, name, text content, tag index...). A locked descriptor stays in the
    /// scheme's list; the XAML find-expression generator tries the descriptors in list order.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = @"http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    public class SilverlightIdentificationDescriptor : IIdentificationDescriptor
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataObject;

        public SilverlightIdentificationDescriptor()
        {
        }

        public SilverlightIdentificationDescriptor(XamlSearchType searchType, bool isLocked)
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
        public XamlSearchType SearchType { get; set; }

        public TechnologyType TechnologyType
        {
            get { return TechnologyType.Silverlight; }
        }

        public ExtensionDataObject ExtensionData
        {
            get { return extensionDataObject; }
            set { extensionDataObject = value; }
        }

        public override string ToString()
        {
            return SearchType.ToString();
        }
    }
}
