/*
 * Reads the chart type reported by a doughnut chart series so that a string-valued property
 * verification can check it, and exposes one quick task for that check. Both constructors pass the
 * "doughnut" tag and the ChartSeriesDoughnut type to the base descriptor. When the verification
 * runs, GetValueByProperty casts the held ControlElement to that type. It then reads ChartType
 * through a ChartSeriesPie cast of the series.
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
using Telerik.WebAii.Design.Translators.Xaml.Charting;

namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    /// <summary>
    /// Checks the chart type of a Doughnut Series
    /// </summary>
    [Serializable]
	[DataContract(Name="RadChartDoughnutSeriesTypeVerification")]
	public class DoughnutSeriesTypeVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
        /// <summary>
        /// This form supplies only the tag and the series type to the base descriptor.
        /// </summary>
        public DoughnutSeriesTypeVerification()
            : base("doughnut", typeof(Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesDoughnut))
		{
		}

		/// <summary>
		/// The description is fixed to "Series type", so callers pass only the element, the
		/// expected value and the property name.
		/// </summary>
		public DoughnutSeriesTypeVerification( FrameworkElement element, object value, string propertyName)
            : base("doughnut", element, value, typeof(Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesDoughnut), propertyName, "Series type")
		{
		}

        protected override object GetValueByProperty(string name)
        {
            var selectedChart = this.ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesDoughnut>();
            // Only the exact name "ChartType" is handled. Any other name, or null, goes on to the
            // throw.
            switch (name)
            {

                case "ChartType":
                    // The cast to ChartSeriesPie decides which type's ChartType member the
                    // compiler binds this read to. Removing or changing the cast changes which
                    // declared member supplies the value.
                    return ((Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesPie)selectedChart).ChartType;
            }
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }


        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // Each call returns a fresh array with the single doughnut series-type quick task.
            var work = new IQuickTask[1];
            work[0] = new DoughnutSeriesTypeQuickTask();

           return work;
        }

        #endregion 
	}

}
