/*
 * Reads the color value of a horizontal bar chart series so that a string-valued property
 * verification can check it, and exposes one quick task for that check. Both constructors give the
 * base descriptor the "horizontalbar" tag and the ChartSeriesHorizontalBar type. When the
 * verification runs, GetValueByProperty casts the held ControlElement to that type and returns
 * HorizontalBarSeriesColorValue for the matching name.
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
    /// Checks the color of a Horizontal Bar Series
    /// </summary>
    [Serializable]
	[DataContract(Name="RadChartHorizontalBarSeriesColorVerification")]
	public class HorizontalBarSeriesColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
        /// <summary>
        /// The parameterless form supplies only the tag and the series type.
        /// </summary>
        public HorizontalBarSeriesColorVerification()
            : base("horizontalbar", typeof(Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesHorizontalBar))
		{
		}

		/// <summary>
		/// The description is fixed to "Horizontal bar series color", so callers give only the
		/// element, the expected value and the property name.
		/// </summary>
		public HorizontalBarSeriesColorVerification( FrameworkElement element, object value, string propertyName)
            : base("horizontalbar", element, value, typeof(Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesHorizontalBar),propertyName, "Horizontal bar series color")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            var selectedChart = this.ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesHorizontalBar>();
            // Only "HorizontalBarSeriesColorValue" matches, exactly and case-sensitively. Any
            // other name, including null, reaches the throw.
            switch (name)
            {

                case "HorizontalBarSeriesColorValue":
                    return selectedChart.HorizontalBarSeriesColorValue;
            }
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");

        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // Each call builds a new one-slot array that holds the horizontal bar color quick
            // task.
            var work = new IQuickTask[1];
            work[0] = new HorizontalBarSeriesColorQuickTask();

           return work;
        }


        #endregion 
	}

}
