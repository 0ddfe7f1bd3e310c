/*
 * Reads the radius of a bubble chart series so that a double-valued property verification can
 * compare it, and offers one quick task for that check. Both constructors pass the "bubble" tag
 * and the ChartSeriesBubble type to the base descriptor. When the verification runs,
 * GetValueByProperty casts the held ControlElement to that type and returns Radius for the
 * matching name.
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
    /// Checks the radius of a Bubble Series
    /// </summary>
    [Serializable]
	[DataContract(Name="RadChartBubbleSeriesRadiusVerification")]
	public class BubbleSeriesRadiusVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
	{
        public BubbleSeriesRadiusVerification()
            : base("bubble", typeof(Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesBubble))
		{
		}

		/// <summary>
		/// Here the description is taken from the caller rather than fixed in this class.
		/// </summary>
		public BubbleSeriesRadiusVerification( FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("bubble", element, value, typeof(Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesBubble), propertyName, propertyDescription)
        {
        }

        protected override object GetValueByProperty(string name)
        {
            var selectedChart = this.ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesBubble>();
            // Only the exact name "Radius" is handled. "radius" or a null name matches no case and
            // ends at the throw below.
            switch (name)
            {

                case "Radius":
                    return selectedChart.Radius;
            }
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");

        }


        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // Each call returns a new one-slot array containing the radius quick task.
            var work = new IQuickTask[1];
            work[0] = new BubbleSeriesRadiusQuickTask();

           return work;
        }


        #endregion 
	}

}
