/*
 * Reads the rectangle height and width of a candle stick chart series for a double-valued property
 * verification, with one quick task per dimension. Both constructors pass the "candlestick" tag
 * and the ChartSeriesCandleStick type to the base descriptor. When the verification runs,
 * GetValueByProperty casts the held ControlElement to that type and returns the dimension chosen
 * by the property name. The two switch cases correspond to the two quick tasks that GetQuickTasks
 * builds.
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
    /// Checks the rectangle height and width of a Candle Stick Series
    /// </summary>
    [Serializable]
	[DataContract(Name="RadChartCandleStickSeriesDimensionsVerification")]
	public class CandleStickSeriesDimensionsVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
	{
        /// <summary>
        /// The parameterless form supplies only the tag and the series type.
        /// </summary>
        public CandleStickSeriesDimensionsVerification()
            : base("candlestick", typeof(Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesCandleStick))
		{
            
		}

		/// <summary>
		/// The caller provides the description, since this one class covers both the height and the
		/// width.
		/// </summary>
		public CandleStickSeriesDimensionsVerification( FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("candlestick", element, value, typeof(Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesCandleStick), propertyName, propertyDescription)
        {
        }

        protected override object GetValueByProperty(string name)
        {
            var selectedChart = this.ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesCandleStick>();
            // For example, "RectangleHeight" returns RectangleHeight and "RectangleWidth" returns
            // RectangleWidth. Names are compared case-sensitively, and a null name matches neither
            // case.
            switch (name)
            {

                case "RectangleHeight":
                    return selectedChart.RectangleHeight;

                case "RectangleWidth":
                    return selectedChart.RectangleWidth;

            }
            // Any unhandled name raises here with the name in the message, rather than returning a
            // value that could be compared by mistake.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");

        }


        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // A new two-slot array is built on each call. Its size must stay equal to the number
            // of tasks assigned below.
            var work = new IQuickTask[2];
            work[0] = new CandleStickSeriesRectangleHeightQuickTask();
            work[1] = new CandleStickSeriesRectangleWidthQuickTask();

            return work;
        }


        #endregion 
	}

}
