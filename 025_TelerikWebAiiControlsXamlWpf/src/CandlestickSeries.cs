using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{    
    /// <summary>
    /// Wraps a candlestick series. Unlike the continuous series, this derives directly from
    /// Control.
    /// </summary>
    public class CandlestickSeries : Control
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
        /// Gets candlesticks of candlestick series.
        /// </summary>
        public IList<Candlestick> Candlesticks
        {
            // Searches the subtree on every read and returns the found Candlestick wrappers as
            // they are.
            get { return Find.AllByType<Candlestick>(); } 
        }

        /// <summary>
        /// Gets system count of candlesticks of CandlestickSeries.
        /// </summary>
        public int CandlestickCount
        {
            // The full number of candlesticks found, with no subtraction, so an empty series gives
            // 0.
            get { return Candlesticks.Count; }
        }

        /// <summary>
        /// Gets the xaml tag of CandlestickSeries.
        /// </summary>
        public override string XamlTag
        {
            get { return "candlestickseries"; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Assigns the automation reference of CandlestickSeries.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
        #endregion
    }
}
