/*
 * Reads the color value of a doughnut chart series so that a string-valued property verification
 * can check it, and exposes one quick task for that check. Both constructors pass the "doughnut"
 * tag and the ChartSeriesDoughnut type to the base descriptor. When the verification runs,
 * GetValueByProperty casts the held ControlElement to that type and returns
 * DoughnutSeriesColorValue.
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
    /// Checks the color of a Doughnut Series
    /// </summary>
    [Serializable]
	[DataContract(Name="RadChartDoughnutSeriesColorVerification")]
	public class DoughnutSeriesColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
        /// <summary>
        /// Only the tag and the series type reach the base descriptor here.
        /// </summary>
        public DoughnutSeriesColorVerification()
            : base("doughnut", typeof(Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesDoughnut))
		{
		}

		/// <summary>
		/// The description is fixed to "Doughnut series color", so callers give only the element,
		/// the expected value and the property name.
		/// </summary>
		public DoughnutSeriesColorVerification( FrameworkElement element, object value, string propertyName)
            : base("doughnut", element, value, typeof(Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesDoughnut), propertyName, "Doughnut series color")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            var selectedChart = this.ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesDoughnut>();
            // The single case must match "DoughnutSeriesColorValue" exactly and case-sensitively.
            // Anything else, including null, ends at the throw.
            switch (name)
            {

                case "DoughnutSeriesColorValue":
                    return selectedChart.DoughnutSeriesColorValue;

            }
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");

        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // Each call builds a new one-slot array holding the doughnut color quick task.
            var work = new IQuickTask[1];
            work[0] = new DoughnutSeriesColorQuickTask();
           return work;
        }


        #endregion 
	}

}
