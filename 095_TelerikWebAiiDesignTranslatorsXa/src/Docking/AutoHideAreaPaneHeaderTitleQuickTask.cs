/*
 * Quick task that offers a check on the header title of a docking auto-hide area. It is available
 * only while the area's popup is open, and the title it reads becomes the expected value.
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

namespace Telerik.WebAii.Design.Translators.Xaml.Docking
{
    public class AutoHideAreaPaneHeaderTitleQuickTask : RadControlPropertyQuickTask
    {

        protected override string PropertyDescription
        {
            get
            {
                return "pane header title";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // "HeaderTitle" must match the only case in
            // AutoHideAreaStringPropertyVerification.GetValueByProperty.
            return new AutoHideAreaStringPropertyVerification(this.ControlElement, this.Value, "HeaderTitle", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement fElement = (FrameworkElement)currentElement;
            AutoHideArea autoHideArea = fElement.CastAs<AutoHideArea>();

            // When the popup is closed, false is returned without calling the base Initialize. In
            // that case this call sets no value or element.
            if (autoHideArea.IsPopupOpen)
            {
                string headerTitle = autoHideArea.HeaderTitle;
                base.Initialize("autohidearea", fElement, headerTitle);
                return true;
            }

            return false;
        }
    }
}
