/*
 * Verifies at run time one string property of a RadHtmlPlaceholder, either its source URL or its
 * HTML source, against a recorded value. The property checked comes from the name given at
 * construction by SourceUrlQuickTask or HtmlSourceQuickTask, which GetQuickTasks offers together.
 * The description-to-property map lets the sentence's wording pick the property, defaulting to
 * "source url". GetValueByProperty reads the chosen value live from the control for the base
 * string comparison.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design.Execution;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.HtmlPlaceholder
{
    [Serializable]
    [DataContract(Name = "RadHtmlPlaceholderPropertyVerification")]
    [Sentence("HtmlPlaceholder Source", "{PropertyDescription}{Comparison}{Value}")]
    public class HtmlPlaceholderStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        public HtmlPlaceholderStringPropertyVerification() : base("radhtmlplaceholder", typeof(RadHtmlPlaceholder))
        {
        }

        public HtmlPlaceholderStringPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radhtmlplaceholder", element, value, typeof(RadHtmlPlaceholder), propertyName, propertyDescription)
        {
        }

        #region IQuickTasks Members
        public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            // Both quick tasks share this one verification type; each passes its own property name
            // and description.
            return new IQuickTask[] { new SourceUrlQuickTask(), new HtmlSourceQuickTask()};
        }
        #endregion

        protected override void InitializeDescriptionPropertyReference()
        {
            // Two descriptions map to two properties. For example, choosing "html source" in the
            // sentence resolves to HtmlSource, which GetValueByProperty then reads.
            DescriptionPropertyReference["source url"] = "SourceUrl";
             DescriptionPropertyReference["html source"] = "HtmlSource";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // A new, unconfigured step starts as a source URL check.
            DefaultSentenceLoadParameters["PropertyDescription"] = "source url";
        }

        protected override object GetValueByProperty(string name)
        {
            // Casts to the concrete RadHtmlPlaceholder, the same type the quick tasks cast to.
            RadHtmlPlaceholder radHtmlPlaceholder = ControlElement.CastAs<RadHtmlPlaceholder>();
            switch (name)
            {
                case "SourceUrl":
                    return radHtmlPlaceholder.SourceUrl;
                case "HtmlSource":
                    return radHtmlPlaceholder.HtmlSource;
                default:
                    // Names other than "SourceUrl" and "HtmlSource" throw
                    // InvalidOperationException.
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
    }
}
