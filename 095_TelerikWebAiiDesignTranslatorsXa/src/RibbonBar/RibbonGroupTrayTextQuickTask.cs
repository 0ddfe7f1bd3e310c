/*
 * Quick task that records a ribbon group's tray text as an expected value. Initialize reads
 * TrayText and stores it under the "radribbongroup" tag. GetTask builds a
 * RibbonGroupStringPropertyVerification that checks the same TrayText property against the stored
 * Value, labelled "tray text".
 */
using ArtOfTest.Common; using ArtOfTest.WebAii.Design; using ArtOfTest.Common.Design;   using ArtOfTest.WebAii.ObjectModel;  using ArtOfTest.Common.Design.Extensibility.Descriptors; using ArtOfTest.WebAii.Controls.Xaml; using ArtOfTest.WebAii.Silverlight; using ArtOfTest.WebAii.Silverlight.UI; using Telerik.WebAii.Controls.Xaml; using Telerik.WebAii.Design.Translators.Xaml.Common; using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.RibbonBar
{
    public class RibbonGroupTrayTextQuickTask : RadControlPropertyQuickTask
    {
        #region Properties

        protected override string PropertyDescription
        {
            get
            {
                return "tray text";
            }
        }

        #endregion

        #region Methods

        public override AutomationDescriptor GetTask()
        {
            // "TrayText" names the same member that Initialize reads, so the verification compares
            // the recorded value with its live counterpart.
            return new RibbonGroupStringPropertyVerification(this.ControlElement, Value, "TrayText", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // The cast throws for a non-FrameworkElement target. Initialize has no false branch,
            // so it returns true whenever these reads succeed.
            FrameworkElement element = (FrameworkElement)currentElement;
            string value = element.CastAs<IRadRibbonGroup>().TrayText;

            this.Initialize("radribbongroup", element, value);
            return true;
        }

        #endregion
    }
}
