/*
 * Reads the start angle and sweep angle of a doughnut chart series for a double-valued property
 * verification, with one quick task per angle. Both constructors give the base descriptor the
 * "doughnut" tag and the ChartSeriesDoughnut type. When the verification runs, GetValueByProperty
 * casts the held ControlElement to that type and returns the angle selected by the property name.
 * The two switch cases match the two quick tasks that GetQuickTasks returns.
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
    /// Checks the start and sweep angles of a Doughnut Series
    /// </summary>
    [Serializable]
	[DataContract(Name="RadChartDoughnutSeriesStartSweepAngleVerification")]
	public class DoughnutSeriesStartSweepAngleVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
	{
        /// <summary>
        /// The parameterless form passes only the tag and the series type.
        /// </summary>
        public DoughnutSeriesStartSweepAngleVerification()
            : base("doughnut", typeof(Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesDoughnut))
		{
		}

		/// <summary>
		/// The description comes from the caller, because one class verifies either of the two
		/// angles.
		/// </summary>
		public DoughnutSeriesStartSweepAngleVerification( FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("doughnut", element, value, typeof(Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesDoughnut), propertyName, propertyDescription)
        {
        }

        protected override object GetValueByProperty(string name)
        {
            var selectedChart = this.ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesDoughnut>();
            // For example, "DoughnutStartAngle" returns DoughnutStartAngle and
            // "DoughnutSweepAngle" returns DoughnutSweepAngle. Shorter names such as "StartAngle",
            // or a null name, match neither case.
            switch (name)
            {

                case "DoughnutStartAngle":
                    return selectedChart.DoughnutStartAngle;

                case "DoughnutSweepAngle":
                    return selectedChart.DoughnutSweepAngle;

            }
            // Unhandled names fail here and carry the name in the message, so a mistyped property
            // name shows up at verify time.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");

        }



        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // A new two-slot array is built on each call. Keep its length in step with the number
            // of tasks filled in below.
            var work = new IQuickTask[2];
            work[0] = new DoughnutSeriesStartAngleQuickTask();
            work[1] = new DoughnutSeriesSweepAngleQuickTask();

            return work;
        }


        #endregion 
	}

}
