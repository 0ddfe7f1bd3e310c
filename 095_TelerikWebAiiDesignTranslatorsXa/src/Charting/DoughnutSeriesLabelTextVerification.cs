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
using Telerik.WebAii.Controls.Xaml.Charting.Series;

namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    /// <summary>
    /// Checks the Label Text property of a Doughnut Series
    /// </summary>
    [Serializable]
	[DataContract(Name="RadChartDoughnutSeriesLabelTextVerification")]
	public class DoughnutSeriesLabelTextVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
        /// <summary>
        /// Parameterless constructor for a step without an element, keyed to "doughnut".
        /// </summary>
        public DoughnutSeriesLabelTextVerification()
            : base("doughnut", typeof(Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesDoughnut))
		{
		}


		/// <summary>
		/// The description is fixed to "Doughnut series label text".
		/// </summary>
		public DoughnutSeriesLabelTextVerification( FrameworkElement element, object value, string propertyName)
            : base("doughnut", element, value, typeof(Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesDoughnut), propertyName, "Doughnut series label text")
        {
        }

        /// <summary>
        /// Gets the value of the label text
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        protected override object GetValueByProperty(string name)
        {
            // The verify-time read casts to the doughnut series, the type ExtractData below reads.
            var selectedChart = this.ControlElement.CastAs<ChartSeriesDoughnut>();
            switch (name)
            {

                case "LabelText":
                    return selectedChart.LabelText;
            }
            // Only LabelText is handled; any other name throws.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");

        }

        /// <summary>
        /// Gets the actual value, which we will gauge in the values window in the UI
        /// </summary>
        /// <param name="hostApp"></param>
        /// <param name="dataStore"></param>
        public override void ExtractData(IApplication hostApp, DescriptorValueStore dataStore)
        {
            // The doughnut wrapper is cast to ChartSeriesPie so that the LabelText member of the
            // pie type is the one read.
            dataStore.Add(PropertyName, 
                ((ChartSeriesPie)this.ControlElement.As<ChartSeriesDoughnut>()).LabelText);
        }

        #region IQuickTasks Members

        /// <summary>
        /// Offers the single label text quick task.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            var work = new IQuickTask[1];
            work[0] = new DoughnutSeriesLabelTextQuickTask();
           return work;
        }


        #endregion 
	}

}
