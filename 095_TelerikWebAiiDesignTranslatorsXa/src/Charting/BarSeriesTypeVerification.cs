/*
 * Reads the chart type reported by a bar chart series so that a string-valued property
 * verification can check it, and exposes one quick task for that check. Both constructors pass the
 * "bar" tag and the ChartSeriesBar type to the base descriptor. When the verification runs,
 * GetValueByProperty casts the held ControlElement to that type and returns ChartType for the name
 * "ChartType".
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
    /// Checks the chart type of a Bar Series
    /// </summary>
    [Serializable]
	[DataContract(Name="RadChartBarSeriesTypeVerification")]
	public class BarSeriesTypeVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
        /// <summary>
        /// This form supplies only the tag and the series type to the base descriptor.
        /// </summary>
        public BarSeriesTypeVerification()
            : base("bar", typeof(Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesBar))
		{
		}

		/// <summary>
		/// The description is fixed to "Series type", so callers give only the element, the
		/// expected value and the property name.
		/// </summary>
		public BarSeriesTypeVerification( FrameworkElement element, object value, string propertyName)
            : base("bar", element, value, typeof(Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesBar),propertyName,"Series type")
		{
		}

        protected override object GetValueByProperty(string name)
        {
            var selectedChart = this.ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesBar>();
            // Only "ChartType" is handled, matched exactly. Other names and null go on to the
            // exception below.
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
            // Each call returns a fresh array holding just the series-type quick task.
            var work = new IQuickTask[1];
            work[0] = new BarSeriesTypeQuickTask();

           return work;
        }

        #endregion 
	}

}
