/*
 * Reads the bar height and bar width of a bar chart series for a double-valued property
 * verification, with one quick task per dimension. Both constructors give the base descriptor the
 * "bar" tag and the ChartSeriesBar type. When the verification runs, GetValueByProperty casts the
 * held ControlElement to that type and picks the height or the width by the stored property name.
 * The two switch cases match the two quick tasks that GetQuickTasks creates.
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
    /// Checks the bar height and width of a Bar Series
    /// </summary>
    [Serializable]
	[DataContract(Name="RadChartBarSeriesDimensionsVerification")]
	public class BarSeriesDimensionsVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
	{
        public BarSeriesDimensionsVerification()
            : base("bar", typeof(Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesBar))
		{
            
		}

		/// <summary>
		/// The description comes from the caller, because the same class verifies either the height
		/// or the width.
		/// </summary>
		public BarSeriesDimensionsVerification( FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("bar", element, value, typeof(Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesBar), propertyName, propertyDescription)
        {
        }

        protected override object GetValueByProperty(string name)
        {
            var selectedChart = this.ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesBar>();
            // Each case returns its own dimension. For example, "BarWidth" yields BarWidth, and
            // "BarHeight" yields BarHeight. Names are compared case-sensitively, and a null name
            // matches neither case.
            switch (name)
            {

                case "BarHeight":
                    return selectedChart.BarHeight;

                case "BarWidth":
                    return selectedChart.BarWidth;

            }
            // Unknown names end here with the offending name in the message, so no wrong dimension
            // is ever compared.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");

        }


        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // A new two-slot array is built on each call. Keep its size in step with the number of
            // tasks assigned below.
            var work = new IQuickTask[2];
            work[0] = new BarSeriesBarHeightQuickTask();
            work[1] = new BarSeriesBarWidthQuickTask();

            return work;
        }


        #endregion 
	}

}
