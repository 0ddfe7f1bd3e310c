/*
 * Quick task that captures a RadPivotMap's current Width and turns it into a dimensions
 * verification. Initialize reads the width and hands the element, the tag radpivotmap and that
 * value to the inherited Initialize overload. GetTask then builds a
 * RadPivotMapDimensionsVerification from the inherited ControlElement and Value, naming the Width
 * property and passing this task's description.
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
    public class RadPivotMapWidthQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "pivotmap width";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new RadPivotMapDimensionsVerification(ControlElement, Value, "Width", PropertyDescription);
        }

        /// <summary>
        /// Returns true whenever the cast succeeds; a target that is not a FrameworkElement throws
        /// InvalidCastException on the first line.
        /// </summary>
        public override bool Initialize(TAD.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            double width = element.CastAs<SynoNia.RadPivotMap>().Width;
            Initialize("radpivotmap", element, width);

            return true;
        }
    }
}
