/*
 * Quick task that captures a single RadTreeMapItem's current Width and turns it into a dimension
 * verification. Initialize reads the item's width and passes the element, the tag radtreemapitem
 * and that value to the inherited Initialize overload. GetTask builds a
 * RadTreeMapItemDimensionVerification from the inherited ControlElement and Value, naming Width
 * and passing this task's description.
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
    public class RadTreeMapItemWidthQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "treemapitem width";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new RadTreeMapItemDimensionVerification(ControlElement, Value, "Width", PropertyDescription);
        }

        /// <summary>
        /// Returns true whenever the cast succeeds; a non-FrameworkElement target throws
        /// InvalidCastException.
        /// </summary>
        public override bool Initialize(TAD.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            double width = element.CastAs<SynoNia.RadTreeMapItem>().Width;
            Initialize("radtreemapitem", element, width);

            return true;
        }
    }
}
