/*
 * Offers a quick task that checks a RadExpander's header text. Initialize captures the current
 * HeaderText as the expected value under the "radexpander" tag. GetTask builds a
 * HeaderTextVerification keyed by "HeaderText", the one name
 * HeaderTextVerification.GetValueByProperty accepts.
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

namespace Telerik.WebAii.Design.Translators.Xaml.Expander
{
    public class HeaderTextQuickTask : Telerik.WebAii.Design.Translators.Xaml.Common.RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "header text"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new HeaderTextVerification(ControlElement, Value, "HeaderText");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement fe = (FrameworkElement)currentElement;
            // The text is stored as read, so a null or empty header becomes the expected value.
            string headerText = fe.CastAs<IRadExpander>().HeaderText;
            Initialize("radexpander", fe, headerText);
            return true;
        }
    }
}
