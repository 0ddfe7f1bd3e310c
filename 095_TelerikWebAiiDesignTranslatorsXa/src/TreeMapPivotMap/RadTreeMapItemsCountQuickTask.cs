/*
 * Quick task that captures how many items a RadTreeMap holds and turns that number into a count
 * verification. Initialize counts RadTreeMapItemList and passes the number, the element and the
 * tag radtreemap to the inherited Initialize overload. GetTask wraps the inherited ControlElement
 * and Value in a RadTreeMapItemsCountVerification keyed by RadTreeMapItems.Count.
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
    public class RadTreeMapItemsCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "treemapitems count";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new RadTreeMapItemsCountVerification(ControlElement, Value, "RadTreeMapItems.Count");
        }

        public override bool Initialize(TAD.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            // The count is kept as a double, so a map with 12 items records 12.0.
            double count = element.CastAs<SynoNia.RadTreeMap>().RadTreeMapItemList.Count;
            Initialize("radtreemap", element, count);
            return true;
        }
    }
}
