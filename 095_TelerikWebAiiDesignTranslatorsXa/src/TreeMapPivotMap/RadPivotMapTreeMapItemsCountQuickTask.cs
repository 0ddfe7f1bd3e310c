/*
 * Quick task that captures how many tree map items a RadPivotMap holds and turns that number into
 * a count verification. Initialize counts RadTreeMapItemList and passes the number, the element
 * and the tag radpivotmap to the inherited Initialize overload. GetTask wraps the inherited
 * ControlElement and Value in a RadPivotMapTreeMapItemsCountVerification keyed by
 * RadTreeMapItems.Count.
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
    public class RadPivotMapTreeMapItemsCountQuickTask : RadControlPropertyQuickTask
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
            return new RadPivotMapTreeMapItemsCountVerification(ControlElement, Value, "RadTreeMapItems.Count");
        }

        public override bool Initialize(TAD.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            // The count is stored as a double, so a map with 5 items records 5.0 as its value.
            double count = element.CastAs<SynoNia.RadPivotMap>().RadTreeMapItemList.Count;
            Initialize("radpivotmap", element, count);
            return true;
        }
    }
}
