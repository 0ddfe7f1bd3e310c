/*
 * Quick task that captures a RadTreeMapItem's label text and turns it into a text verification.
 * Initialize reads the text and passes the element, the tag radtreemapitem and that string to the
 * inherited Initialize overload. GetTask wraps the inherited ControlElement and Value in a
 * TreeMapItemLabelTextVerification keyed LabelText.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using WebUI = ArtOfTest.WebAii.Controls.HtmlControls;

using TADDesign = ArtOfTest.Common.Design;
using TAD = ArtOfTest.Common;
using SynoNia = global::Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeMapPivotMap
{
    public class TreeMapItemLabelTextQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "treemapitem label text";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new TreeMapItemLabelTextVerification(ControlElement, Value, "LabelText");
        }

        public override bool Initialize(TAD.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            // Takes Text through the FrameworkElement view of the item.
            string labelText = ((FrameworkElement)element.As<SynoNia.RadTreeMapItem>()).Text;
            // The text is handed over unchanged, so an empty label becomes an empty expected value
            // rather than being skipped.
            Initialize("radtreemapitem", element, labelText);

            return true;
        }
    }
}
