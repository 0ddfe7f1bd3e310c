/*
 * Reads the chart type reported by a candle stick chart series so that a string-valued property
 * verification can check it, and offers one quick task for that check. Both constructors give the
 * base descriptor the "candlestick" tag and the ChartSeriesCandleStick type. When the verification
 * runs, GetValueByProperty casts the held ControlElement to that type and returns ChartType.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;

using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    /// <summary>
    /// Checks the chart type of a Candle Stick Series
    /// </summary>
    [Serializable]
	[DataContract(Name="RadChartCandleStickSeriesTypeVerification")]
	public class CandleStickSeriesTypeVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
        /// <summary>
        /// This form passes only the tag and the series type to the base descriptor.
        /// </summary>
        public CandleStickSeriesTypeVerification()
            : base("candlestick", typeof(Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesCandleStick))
		{
		}

		/// <summary>
		/// The description is fixed to "Series type", so callers supply only the element, the
		/// expected value and the property name.
		/// </summary>
		public CandleStickSeriesTypeVerification( FrameworkElement element, object value, string propertyName)
            : base("candlestick", element, value, typeof(Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesCandleStick), propertyName, "Series type")
		{
		}

        protected override object GetValueByProperty(string name)
        {
            var selectedChart = this.ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesCandleStick>();
            // Only the exact name "ChartType" is handled. Other names, or null, reach the
            // exception.
            switch (name)
            {

                case "ChartType":
                    return selectedChart.ChartType;
            }
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }


        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // Each call returns a fresh array with the single candle stick series-type quick task.
            var work = new IQuickTask[1];
            work[0] = new CandleStickSeriesTypeQuickTask();

           return work;
        }

        #endregion 
	}

}
