/*
 * Exposes a candlestick series to UI automation by listing the Candlestick elements found under it
 * and reporting its ZIndex on the canvas.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class CandlestickSeries : Control
    {
        public int ZIndex
        {
            get
            {
                return GetAttachedProperty<int>("System.Windows.Controls.Canvas", "ZIndex");
            }
        }

        public IList<Candlestick> Candlesticks { get { return Find.AllByType<Candlestick>(); } }
        /// <summary>
        /// Unlike the point-based series, this is the full count with no subtraction, and each read
        /// runs the search again.
        /// </summary>
        public int CandlestickCount { get { return Candlesticks.Count; } }

        public override string XamlTag { get { return "candlestickseries"; } }
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
