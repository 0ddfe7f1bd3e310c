/*
 * Offers a quick task that checks a RadHtmlPlaceholder's HTML source. Initialize captures the
 * current HtmlSource as the expected string under the "radhtmlplaceholder" tag. GetTask wraps it
 * in an HtmlPlaceholderStringPropertyVerification keyed by "HtmlSource", with "html source" as the
 * description, which that verification maps back to the same property.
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
    public class HtmlSourceQuickTask : Telerik.WebAii.Design.Translators.Xaml.Common.RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "html source"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new HtmlPlaceholderStringPropertyVerification(ControlElement, Value, "HtmlSource", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement fe = (FrameworkElement)currentElement;
            string htmlSource = fe.CastAs<RadHtmlPlaceholder>().HtmlSource;
            Initialize("radhtmlplaceholder", fe, htmlSource);
            // Initialize returns true regardless of content, so the task is offered even when the
            // source is null or empty.
            return true;
        }
    }
}
