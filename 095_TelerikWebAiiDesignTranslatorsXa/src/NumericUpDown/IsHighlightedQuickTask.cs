/*
 * Quick task for an is or is-not check of whether a numeric up-down control is highlighted.
 * Initialize records the current highlight state as the expected value, and GetTask wraps it in a
 * numeric verification.
 */
using System.Windows.Forms;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Translation;
using System.Media;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.NumericUpDown
{    
    public class IsHighlightedQuickTask : RadControlIsOrIsNotQuickTask
    {

        protected override string PropertyDescription
        {
            get
            {
                return "highlighted";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // Only PropertyDescription is passed, with no leading description, unlike the menu
            // item task.
            return new NumericIsOrIsNotVerification(this.ControlElement, this.Value, "IsHighlighted", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement fElement = (FrameworkElement)currentElement;
            // The current state becomes the expected value; true records "is highlighted" and
            // false records "is not".
            bool isHighlighted = fElement.CastAs<RadNumericUpDown>().IsHighlighted;
            base.Initialize("radnumericupdown", fElement, isHighlighted);

            return true;
        }
    }
}
