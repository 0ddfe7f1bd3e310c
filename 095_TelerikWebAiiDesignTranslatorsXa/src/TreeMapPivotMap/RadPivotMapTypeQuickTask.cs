/*
 * Quick task that records a RadPivotMap's current map type as text and turns it into a type
 * verification. Initialize reads RadTreeMapAndPivotMapTypes, converts it with ToString and passes
 * the string, the element and the tag radpivotmap to the inherited Initialize overload. GetTask
 * wraps the inherited ControlElement and Value in a RadPivotMapTypeVerification.
 */
using System;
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
    public class RadPivotMapTypeQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "pivotmap type";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // The third argument is the key by which the verification reads the property.
            return new RadPivotMapTypeVerification(ControlElement, Value, "RadTreeMapAndPivotMapTypes");
        }

        public override bool Initialize(TAD.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            // Reads through As rather than CastAs and keeps the string form of the type rather
            // than the raw value.
            string radPivotMapType = element.As<SynoNia.RadPivotMap>().RadTreeMapAndPivotMapTypes.ToString();
            Initialize("radpivotmap", element, radPivotMapType);
            return true;
        }
    }
}
