/*
 * Reads the color value of a bubble chart series so that a string-valued property verification can
 * check it, and exposes one quick task for that check. Both constructors pass the "bubble" tag and
 * the ChartSeriesBubble type to the base descriptor. When the verification runs,
 * GetValueByProperty casts the held ControlElement to that type and returns
 * BubbleSeriesColorValue.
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
    /// Checks the color of a Bubble Series
    /// </summary>
    [Serializable]
	[DataContract(Name="RadChartBubbleSeriesColorVerification")]
	public class BubbleSeriesColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
        /// <summary>
        /// Only the tag and the series type reach the base descriptor from this form.
        /// </summary>
        public BubbleSeriesColorVerification()
            : base("bubble", typeof(Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesBubble))
		{
		}

		/// <summary>
		/// The description is fixed to "Bubble series color", so callers supply only the element,
		/// the expected value and the property name.
		/// </summary>
		public BubbleSeriesColorVerification( FrameworkElement element, object value, string propertyName)
            : base("bubble", element, value, typeof(Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesBubble),propertyName,"Bubble series color")
        {
        }
        protected override object GetValueByProperty(string name)
        {
            var selectedChart = this.ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesBubble>();
            // The single case must match "BubbleSeriesColorValue" exactly. Any other name,
            // including null, reaches the throw.
            switch (name)
            {

                case "BubbleSeriesColorValue":
                    return selectedChart.BubbleSeriesColorValue;

            }
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");

        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // Each call builds a new one-slot array that holds the bubble color quick task.
            var work = new IQuickTask[1];
            work[0] = new BubbleSeriesColorQuickTask();
           return work;
        }


        #endregion 
	}

}
