/*
 * Offers a quick task that checks a RadHtmlPlaceholder's source URL. Initialize captures the
 * current SourceUrl as the expected string under the "radhtmlplaceholder" tag. GetTask wraps it in
 * an HtmlPlaceholderStringPropertyVerification keyed by "SourceUrl", with "source url" as the
 * description, which is also that verification's default wording.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Design.Execution;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.HtmlPlaceholder
{
    public class SourceUrlQuickTask : Telerik.WebAii.Design.Translators.Xaml.Common.RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "source url"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new HtmlPlaceholderStringPropertyVerification(ControlElement, Value, "SourceUrl", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement fe = (FrameworkElement)currentElement;
            string sourceUrl = fe.CastAs<RadHtmlPlaceholder>().SourceUrl;
            Initialize("radhtmlplaceholder", fe, sourceUrl);
            // Initialize returns true regardless of content, so the task is offered even when the
            // URL is null or empty.
            return true;
        }
    }
}
