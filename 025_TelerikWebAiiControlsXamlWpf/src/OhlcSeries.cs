using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{    
    /// <summary>
    /// Wraps an OHLC series. Like the candlestick series, it derives from Control directly.
    /// </summary>
    public class OhlcSeries : Control
    {
        #region Public Properties
        
        /// <summary>
        /// Gets a zIndex value of instance of this class.
		/// </summary>
		public int ZIndex
		{
			get 
			{
			    return GetAttachedProperty<int>("System.Windows.Controls.Panel", "ZIndex");
			}
		}
                 
        /// <summary>
        /// Gets ohlc sticks of OhlcSeries.
        /// </summary>
        public IList<OhlcStick> OhlcSticks
        {
            // Searches the subtree on every read, and the list is not cached.
            get { return Find.AllByType<OhlcStick>(); } 
        }
        
        /// <summary>
        /// Gets system count of ohlc sticks of OhlcSeries.
        /// </summary>
        public int OhlcStickCount
        {
            // Full count with no subtraction, so an empty series gives 0. Each read repeats the
            // search.
            get { return OhlcSticks.Count; }
        }

        /// <summary>
        /// Gets the xaml tag of OhlcSeries.
        /// </summary>
        public override string XamlTag
        {
            get { return "ohlcseries"; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Assigns the automation reference of OhlcSeries.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
        #endregion
    }
}
