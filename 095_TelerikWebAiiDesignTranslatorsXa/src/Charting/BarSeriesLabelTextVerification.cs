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
    /// Checks the Label Text property of a Bar Series
    /// </summary>
    [Serializable]
	[DataContract(Name="RadChartBarSeriesLabelTextVerification")]
	public class BarSeriesLabelTextVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
        /// <summary>
        /// Parameterless constructor for a step without an element, keyed to "bar" and the bar
        /// series type.
        /// </summary>
        public BarSeriesLabelTextVerification()
            : base("bar", typeof(Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesBar))
		{
		}


		/// <summary>
		/// The description is fixed to "Bar series label text".
		/// </summary>
		public BarSeriesLabelTextVerification( FrameworkElement element, object value, string propertyName)
            : base("bar", element, value, typeof(Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesBar),propertyName,"Bar series label text")
        {
        }

        /// <summary>
        /// Gets the value of the label text
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        protected override object GetValueByProperty(string name)
        {
            // The element is cast to the bar series here, as ExtractData below reads it.
            var selectedChart = this.ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesBar>();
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
            // The value shown in the designer is read through the bar series type, as in
            // GetValueByProperty.
            dataStore.Add(PropertyName, this.ControlElement.As<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesBar>().LabelText);
        }

        #region IQuickTasks Members

        /// <summary>
        /// Offers the single label text quick task.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            var work = new IQuickTask[1];
            work[0] = new BarSeriesLabelTextQuickTask();
           return work;
        }


        #endregion 
	}

}
