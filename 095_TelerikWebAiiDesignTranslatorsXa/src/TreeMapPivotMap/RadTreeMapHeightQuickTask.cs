/*
 * Quick task that captures a RadTreeMap's current Height and turns it into a dimensions
 * verification. Initialize reads the height and passes the element, the tag radtreemap and that
 * value to the inherited Initialize overload. GetTask then builds a
 * RadTreeMapDimensionsVerification from the inherited ControlElement and Value, naming the Height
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
    public class RadTreeMapHeightQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "treemap height";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new RadTreeMapDimensionsVerification(ControlElement, Value, "Height", PropertyDescription);
        }

        /// <summary>
        /// Always returns true; a target that is not a FrameworkElement makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public override bool Initialize(TAD.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            double height = element.CastAs<SynoNia.RadTreeMap>().Height;
            Initialize("radtreemap", element, height);

            return true;
        }
    }
}
