/*
 * Quick task for an is or is-not check of whether a window is pinned. Initialize records the
 * current pinned state. GetTask builds a window verification on "IsPinned" that uses the
 * description "pinned".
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
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.Window
{
    public class IsPinnedQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Returns an empty string, so the task supplies no leading text for the description.
        /// </summary>
        protected override string DescriptionStart
        {
            get
            {
                return string.Empty;
            }
        }

        protected override string PropertyDescription
        {
            get
            {
                return "pinned";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // Only PropertyDescription is passed; DescriptionStart is not handed to the window
            // verification.
            return new WindowIsOrIsNotVerification(this.ControlElement, this.Value, "IsPinned", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement fElement = (FrameworkElement)currentElement;
            // The pinned state at recording time becomes the expected value of the check.
            bool isPinned = fElement.CastAs<RadWindow>().IsPinned;
            base.Initialize("radwindow", fElement, isPinned);

            return true;
        }
    }
}
