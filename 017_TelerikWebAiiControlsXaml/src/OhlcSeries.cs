/*
 * Exposes an OHLC series to UI automation by finding the OhlcStick elements beneath it; the count
 * and ZIndex are read on demand.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class OhlcSeries : Control
    {
        public int ZIndex
        {
            get
            {
                return GetAttachedProperty<int>("System.Windows.Controls.Canvas", "ZIndex");
            }
        }

        public IList<OhlcStick> OhlcSticks { get { return Find.AllByType<OhlcStick>(); } }
        /// <summary>
        /// Returns the full number of sticks found; each read runs the search in OhlcSticks again.
        /// </summary>
        public int OhlcStickCount { get { return OhlcSticks.Count; } }

        public override string XamlTag { get { return "ohlcseries"; } }
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
