/*
 * Reads the bar height and bar width of a horizontal bar chart series for a double-valued property
 * verification, with one quick task per dimension. Both constructors pass the "horizontalbar" tag
 * and the ChartSeriesHorizontalBar type to the base descriptor. When the verification runs,
 * GetValueByProperty casts the held ControlElement to that type and returns the dimension named by
 * the property. The two switch cases line up with the two quick tasks that GetQuickTasks creates.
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
    /// Checks the bar height and width of a Horizontal Bar Series
    /// </summary>
    [Serializable]
	[DataContract(Name="RadChartHorizontalBarSeriesDimensionsVerification")]
	public class HorizontalBarSeriesDimensionsVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
	{
        /// <summary>
        /// Only the tag and the series type are passed on by this form.
        /// </summary>
        public HorizontalBarSeriesDimensionsVerification()
            : base("horizontalbar", typeof(Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesHorizontalBar))
		{
            
		}

		/// <summary>
		/// The caller supplies the description, since the same class checks either the height or
		/// the width.
		/// </summary>
		public HorizontalBarSeriesDimensionsVerification( FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("horizontalbar", element, value, typeof(Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesHorizontalBar), propertyName, propertyDescription)
        {
        }

        protected override object GetValueByProperty(string name)
        {
            var selectedChart = this.ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesHorizontalBar>();
            // The names are the same as on the vertical bar series. "BarHeight" returns BarHeight
            // and "BarWidth" returns BarWidth, compared case-sensitively, and a null name matches
            // neither case.
            switch (name)
            {

                case "BarHeight":
                    return selectedChart.BarHeight;

                case "BarWidth":
                    return selectedChart.BarWidth;

            }
            // Any other name raises here, with the name included in the message.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");

        }


        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // A new two-slot array is built on each call. Its size must match the two tasks
            // assigned below.
            var work = new IQuickTask[2];
            work[0] = new HorizontalBarSeriesBarHeightQuickTask();
            work[1] = new HorizontalBarSeriesBarWidthQuickTask();

            return work;
        }


        #endregion 
	}

}
