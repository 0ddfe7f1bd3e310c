/*
 * For a polar line series, adds the element's Canvas.ZIndex attached property to what
 * ContinuousSeriesBase provides; AssignReference just calls the base.
 */
using System;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    public class PolarLineSeries : ContinuousSeriesBase
    {

        public PolarLineSeries() { }

        public Int32 ZIndex
        {
            get { return GetAttachedProperty<Int32>("System.Windows.Controls.Canvas", "ZIndex"); }
        }

        public override string XamlTag
        {
            get { return "polarlineseries"; }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
