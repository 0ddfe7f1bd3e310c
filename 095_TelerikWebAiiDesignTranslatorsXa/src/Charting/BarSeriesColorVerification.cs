/*
 * Reads the color value of a bar chart series so that a string-valued property verification can
 * check it, and exposes one quick task for that check. Both constructors hand the "bar" tag and
 * the ChartSeriesBar type to the base descriptor. When the verification runs, GetValueByProperty
 * casts the held ControlElement to that type and returns BarSeriesColorValue.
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
    /// Checks the color of a Bar Series
    /// </summary>
    [Serializable]
	[DataContract(Name="RadChartBarSeriesColorVerification")]
	public class BarSeriesColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
        /// <summary>
        /// This form supplies only the tag and the series type, leaving the element and expected
        /// value unset at this level.
        /// </summary>
        public BarSeriesColorVerification()
            : base("bar", typeof(Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesBar))
		{
		}

		/// <summary>
		/// The description is fixed to "Bar series color", so callers give only the element, the
		/// expected value and the property name.
		/// </summary>
		public BarSeriesColorVerification( FrameworkElement element, object value, string propertyName)
            : base("bar", element, value, typeof(Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesBar),propertyName,"Bar series color")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            var selectedChart = this.ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesBar>();
            // Only the exact, case-sensitive name "BarSeriesColorValue" is handled. Any other
            // name, including null, falls through to the throw.
            switch (name)
            {

                case "BarSeriesColorValue":
                    return selectedChart.BarSeriesColorValue;
            }
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");

        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // Each call returns a fresh one-slot array that holds the single color quick task.
            var work = new IQuickTask[1];
            work[0] = new BarSeriesColorQuickTask();
           return work;
        }


        #endregion 
	}

}
