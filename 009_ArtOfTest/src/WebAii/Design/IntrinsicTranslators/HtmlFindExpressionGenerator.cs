using ArtOfTest.Common;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Translation;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators
{
    /// <summary>
    /// The identification of HTML elements in find expressions: the scheme of identification descriptors it follows
    /// (the project's HTML scheme, UserSettings.IdentificationOptionSchemes) and the default list, which every tag
    /// uses that has no list of its own: id, name, src, href, value and alt, then the text content and the tag
    /// index, which stay locked.
    /// </summary>
    internal class HtmlFindExpressionGenerator
    {
        private IdentificationOptionsScheme _scheme;

        public HtmlFindExpressionGenerator()
        {
            _scheme = new IdentificationOptionsScheme(IdentificationOptionsScheme.DefaultIdentificationSchemeName, TechnologyType.Html);
            _scheme.IdentificationsPerTag.Add(IdentificationOptionsScheme.DefaultIdentificationName, GetDefaultList());
        }

        public IdentificationOptionsScheme Scheme
        {
            get { return _scheme; }
            set { _scheme = value; }
        }

        /// <summary>
        /// The order sets priority: id is tried first and tag index last.
        /// </summary>
        public IdentificationDescriptorList GetDefaultList()
        {
            return new IdentificationDescriptorList()
            {
                new HtmlIdentificationDescriptor("id", false),
                new HtmlIdentificationDescriptor("name", false),
                new HtmlIdentificationDescriptor("src", false),
                new HtmlIdentificationDescriptor("href", false),
                new HtmlIdentificationDescriptor("value", false),
                new HtmlIdentificationDescriptor("alt", false),
                new HtmlIdentificationDescriptor(HtmlSearchType.ContentText, true),
                new HtmlIdentificationDescriptor(HtmlSearchType.TagIndex, true)
            };
        }
    }
}
