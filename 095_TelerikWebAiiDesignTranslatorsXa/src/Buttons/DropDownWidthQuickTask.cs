/*
 * Offers a quick task that checks a RadDropDownButton's Width. Initialize reads the element's
 * Width and stores it as the expected value under the "raddropdownbutton" tag. GetTask wraps the
 * stored element and value in a DropDownDoublePropertyVerification keyed by "Width".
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

namespace Telerik.WebAii.Design.Translators.Xaml.Buttons
{
    public class DropDownWidthQuickTask : Telerik.WebAii.Design.Translators.Xaml.Common.RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "width"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new DropDownDoublePropertyVerification(ControlElement, Value, "Width", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement fe = (FrameworkElement)currentElement;
            double width = fe.Width;
            // A NaN width means no number can be compared, since NaN is never equal to anything,
            // not even itself. Returning false withholds the task.
            if (double.IsNaN(width))
            {
                return false;
            }

            Initialize("raddropdownbutton", fe, width);
            return true;
        }
    }
}
