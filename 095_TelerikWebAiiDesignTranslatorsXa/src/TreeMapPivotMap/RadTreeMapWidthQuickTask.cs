/*
 * Quick task that captures a RadTreeMap's current Width and turns it into a dimensions
 * verification. Initialize reads the width and passes the element, the tag radtreemap and that
 * value to the inherited Initialize overload. GetTask builds a RadTreeMapDimensionsVerification
 * from the inherited ControlElement and Value, naming Width and passing this task's description.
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
    public class RadTreeMapWidthQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "treemap width";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new RadTreeMapDimensionsVerification(ControlElement, Value, "Width", PropertyDescription);
        }

        /// <summary>
        /// Returns true whenever the cast succeeds; a non-FrameworkElement target throws
        /// InvalidCastException.
        /// </summary>
        public override bool Initialize(TAD.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            double width = element.CastAs<SynoNia.RadTreeMap>().Width;
            Initialize("radtreemap", element, width);

            return true;
        }
    }
}
