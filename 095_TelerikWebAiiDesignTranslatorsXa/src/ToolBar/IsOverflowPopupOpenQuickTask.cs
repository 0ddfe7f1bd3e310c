/*
 * Offers a quick is/is-not check of whether a toolbar's overflow popup is open. Initialize
 * snapshots IsOverflowPopupOpen as the expected value. GetTask passes that value, together with an
 * opening phrase and a property phrase, to ToolBarIsOrIsNotVerification.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.ToolBar
{
    public class IsOverflowPopupOpenQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Supplies the subject phrase for the step text; GetTask passes it on as descriptionStart.
        /// </summary>
        protected override string DescriptionStart
        {
            get
            {
                return "overflow popup";
            }
        }

        protected override string PropertyDescription
        {
            get
            {
                return "open";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // "IsOverflowPopupOpen" is the only name that
            // ToolBarIsOrIsNotVerification.GetValueByProperty recognizes. Any other name makes it
            // throw InvalidOperationException when the value is read.
            return new ToolBarIsOrIsNotVerification(this.ControlElement,
                                                     this.Value,
                                                     "IsOverflowPopupOpen",
                                                     this.DescriptionStart,
                                                     this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            IRadToolBar toolBar = element.CastAs<IRadToolBar>();

            // The open state at this moment becomes the expected value, so the task asserts the
            // state seen when it was offered.
            bool val = toolBar.IsOverflowPopupOpen;

            this.Initialize("radtoolbar", element, val);
            return true;
        }
    }
}
