/*
 * Reads the color value of a candle stick chart series so that a string-valued property
 * verification can check it, and exposes one quick task for that check. Both constructors pass the
 * "candlestick" tag and the ChartSeriesCandleStick type to the base descriptor. When the
 * verification runs, GetValueByProperty casts the held ControlElement to that type and returns
 * CandleStickSeriesColorValue.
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
    /// Checks the color of a Candle Stick Series
    /// </summary>
    [Serializable]
	[DataContract(Name="RadChartCandleStickSeriesColorVerification")]
	public class CandleStickSeriesColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
        /// <summary>
        /// Only the tag and the series type are passed on by this form.
        /// </summary>
        public CandleStickSeriesColorVerification()
            : base("candlestick", typeof(Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesCandleStick))
		{
		}

		/// <summary>
		/// The description is fixed to "Candle stick series color", so callers give only the
		/// element, the expected value and the property name.
		/// </summary>
		public CandleStickSeriesColorVerification( FrameworkElement element, object value, string propertyName)
            : base("candlestick", element, value, typeof(Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesCandleStick),propertyName,"Candle stick series color")
        {
        }
        protected override object GetValueByProperty(string name)
        {
            var selectedChart = this.ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesCandleStick>();
            // Only "CandleStickSeriesColorValue" matches, exactly and case-sensitively. Any other
            // name, including null, goes to the throw.
            switch (name)
            {

                case "CandleStickSeriesColorValue":
                    return selectedChart.CandleStickSeriesColorValue;
            }
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");

        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // Each call builds a new one-slot array holding the candle stick color quick task.
            var work = new IQuickTask[1];
            work[0] = new CandleStickSeriesColorQuickTask();
           return work;
        }


        #endregion 
	}

}
