/*
 * Offers a quick task that checks whether a RadExpander is or is not expanded. Initialize captures
 * the element's current IsExpanded state under the "radexpander" tag. GetTask turns the stored
 * element and value into an ExpanderIsOrIsNotVerification keyed by "IsExpanded".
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
    public class ExpandedQuickTask : Telerik.WebAii.Design.Translators.Xaml.Common.RadControlIsOrIsNotQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "expanded";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // The property name must match a case in
            // ExpanderIsOrIsNotVerification.GetValueByProperty, otherwise the check throws when it
            // runs.
            return new ExpanderIsOrIsNotVerification(ControlElement, Value, "IsExpanded", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement fe = (FrameworkElement)currentElement;
            bool value = fe.CastAs<IRadExpander>().IsExpanded;
            Initialize("radexpander", fe, value);
            return true;
        }
    }
}
