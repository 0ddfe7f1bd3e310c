/*
 * Quick task that records a window title's application name as an expected value. Initialize reads
 * ApplicationName and stores it under the "windowtitle" tag. GetTask builds a
 * WindowTitleStringPropertyVerification that checks the same ApplicationName property against the
 * stored Value, labelled "application name".
 */
using ArtOfTest.Common; using ArtOfTest.WebAii.Design; using ArtOfTest.Common.Design;    using ArtOfTest.WebAii.ObjectModel;  using ArtOfTest.Common.Design.Extensibility.Descriptors; using ArtOfTest.WebAii.Controls.Xaml; using ArtOfTest.WebAii.Silverlight; using ArtOfTest.WebAii.Silverlight.UI; using Telerik.WebAii.Controls.Xaml; using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.WebAii.Design.Translators.Xaml.RibbonBar
{
    public class WindowTitleApplicationNamePropertyQuickTask : RadControlPropertyQuickTask
    {
        #region Properties

        protected override string PropertyDescription
        {
            get
            {
                return "application name";
            }
        }

        #endregion

        #region Methods

        public override AutomationDescriptor GetTask()
        {
            // "ApplicationName" must stay in step with the member read in Initialize so that the
            // recorded and checked values match.
            return new WindowTitleStringPropertyVerification(this.ControlElement, Value, "ApplicationName", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // The cast throws for a non-FrameworkElement target. Initialize has no false branch,
            // so it returns true whenever these reads succeed.
            FrameworkElement element = (FrameworkElement)currentElement;
            string value = element.CastAs<IWindowTitle>().ApplicationName;

            this.Initialize("windowtitle", element, value);
            return true;
        }

        #endregion
    }
}
