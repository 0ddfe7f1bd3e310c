/*
 * Reads the start and end point coordinates of an area chart series so that a double-valued
 * property verification can compare them, and offers one quick task per coordinate. Both
 * constructors pass the "area" tag and the ChartSeriesArea type to the base descriptor. When the
 * verification runs, GetValueByProperty casts the held ControlElement to that type and returns the
 * property picked by name. The four names handled in its switch line up with the four quick tasks
 * that GetQuickTasks returns.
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
    /// Checks the start and end point properties of an Area Series
    /// </summary>
    [Serializable]
	[DataContract(Name="RadChartAreaSeriesStartEndPointPropertyVerification")]
	public class AreaSeriesStartEndPointPropertyVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
	{
        /// <summary>
        /// The parameterless form passes only the tag and the series type. The element, expected
        /// value, property name and description are then left to the base descriptor.
        /// </summary>
        public AreaSeriesStartEndPointPropertyVerification()
            : base("area", typeof(Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesArea))
		{
            
		}

		/// <summary>
		/// The caller supplies the description here, since one class serves four different
		/// coordinates.
		/// </summary>
		public AreaSeriesStartEndPointPropertyVerification( FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("area", element, value, typeof(Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesArea), propertyName, propertyDescription)
        {
        }

        protected override object GetValueByProperty(string name)
        {
            var selectedChart = this.ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesArea>();
            // Matching is exact and case-sensitive. For example, "StartPointX" returns
            // StartPointX, while "startPointX" or a null name matches no case and reaches the
            // throw below.
            switch (name)
            {
                case "StartPointX":
                    return selectedChart.StartPointX;
                case "StartPointY":
                    return selectedChart.StartPointY;
                case "EndPointX":
                    return selectedChart.EndPointX;
                case "EndPointY":
                    return selectedChart.EndPointY;

            }
            // Any name other than the four handled ones stops the verification with an exception
            // that carries the name, instead of returning a default value.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");

        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // A new array is built on each call. It is sized for exactly the four tasks filled in
            // below, so adding a coordinate means growing both the array and the switch above.
            var work = new IQuickTask[4];
            work[0] = new AreaSeriesStartPointXPropertyQuickTask();
            work[1] = new AreaSeriesStartPointYPropertyQuickTask();
            work[2] = new AreaSeriesEndPointXPropertyQuickTask();
            work[3] = new AreaSeriesEndPointYPropertyQuickTask();

            return work;
        }


        #endregion 
	}

}
