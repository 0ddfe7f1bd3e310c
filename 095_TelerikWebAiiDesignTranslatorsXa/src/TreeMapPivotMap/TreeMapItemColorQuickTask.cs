/*
 * Quick task that captures a RadTreeMapItem's background color as a string and turns it into a
 * color verification. Initialize reads BackgroundColorValue and passes the element, the tag
 * radtreemapitem and that string to the inherited Initialize overload. GetTask wraps the inherited
 * ControlElement and Value in a TreeMapItemColorVerification keyed TreeMapItemColorValue, a
 * different name from the property read here.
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
    public class TreeMapItemColorQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "treemapitem color";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new TreeMapItemColorVerification(ControlElement, Value, "TreeMapItemColorValue");
        }

        /// <summary>
        /// Always returns true; a target that is not a FrameworkElement makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public override bool Initialize(TAD.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            string color = element.CastAs<SynoNia.RadTreeMapItem>().BackgroundColorValue;
            Initialize("radtreemapitem", element, color);

            return true;
        }
    }
}
