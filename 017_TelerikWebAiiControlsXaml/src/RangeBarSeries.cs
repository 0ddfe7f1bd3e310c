/*
 * Exposes a range bar series to UI automation by wrapping every Border found under it as a bar
 * item; unlike the other series here, it derives from ContentControl.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class RangeBarSeries : ArtOfTest.WebAii.Silverlight.UI.ContentControl
    {
        public IList<ChartViewBarItem> RangeBars { get { return Find.AllByType<Border>().Select((border) => new ChartViewBarItem(border)).ToList(); } }
       
        public int ZIndex
        {
        	get 
        	{
                return GetAttachedProperty<int>("System.Windows.Controls.Canvas", "ZIndex");
        	}
        }
        
        /// <summary>
        /// Returns the full number of bars, with no subtraction; each read repeats the Border
        /// search.
        /// </summary>
        public int RangeBarCount { get { return RangeBars.Count; } }

        public override string XamlTag { get { return "rangebarseries"; } }
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
