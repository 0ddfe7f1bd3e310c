/*
 * Quick task that captures a single RadTreeMapItem's current Height and turns it into a dimension
 * verification. Initialize reads the item's height and passes the element, the tag radtreemapitem
 * and that value to the inherited Initialize overload. GetTask builds a
 * RadTreeMapItemDimensionVerification, the item-level descriptor, from the inherited
 * ControlElement and Value, naming Height and passing this task's description.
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
    public class RadTreeMapItemHeightQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "treemapitem height";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new RadTreeMapItemDimensionVerification(ControlElement, Value, "Height", PropertyDescription);
        }

        /// <summary>
        /// Always returns true; a target that is not a FrameworkElement makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public override bool Initialize(TAD.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            double height = element.CastAs<SynoNia.RadTreeMapItem>().Height;
            Initialize("radtreemapitem", element, height);

            return true;
        }
    }
}
