using System;
using System.Runtime.Serialization;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace ArtOfTest.WebAii.Design.Extensibility
{
    /// <summary>
    /// Base of the verifications of a browser page (HTML): their data is extracted from the active
    /// browser, which the execution engine passes as the host.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    public abstract class HtmlVerificationDescriptor : VerificationDescriptor
    {
        public HtmlVerificationDescriptor()
        {
        }

        public HtmlVerificationDescriptor(ITargetElement target)
            : base(target)
        {
        }

        public HtmlVerificationDescriptor(string name, ITargetElement target)
            : base(name, target)
        {
        }

        /// <summary>
        /// The page element the verification reads (its primary target).
        /// </summary>
        protected ArtOfTest.WebAii.ObjectModel.Element PrimaryHtmlTarget
        {
            get { return (ArtOfTest.WebAii.ObjectModel.Element)Targets[PrimaryTargetKey]; }
        }

        public override TechnologyType TechnologyType
        {
            get { return TechnologyType.Html; }
        }
    }
}
