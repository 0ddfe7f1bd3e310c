namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using System.Runtime.Serialization;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Controls.Xaml.Charting.Series;

    #region AreaSeriesLabelTextVerification

    /// <summary>
    /// VerificationDescriptor used to verify label text of an area series item in RadChart
    /// </summary>
    [System.Serializable]
    [DataContract(Name = "RadChartAreaSeriesLabelTextVerification")]
    public class AreaSeriesLabelTextVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        #region Constructors / Initializers

        /// <summary>
        /// Default Constructor for the AreaSeriesLabelTextVerification
        /// </summary>
        public AreaSeriesLabelTextVerification()
            : base("area", typeof(ChartSeriesArea))
        {
        }

        /// <summary>
        /// AreaSeriesLabelTextVerification Constructor
        /// </summary>
        /// <param name="element">The xaml element object that represents the area series item</param>
        /// <param name="value">The value to be compared against</param>
        /// <param name="propertyName">The property to be verified</param>
        public AreaSeriesLabelTextVerification(FrameworkElement element, object value, string propertyName)
            : base("area",
            element, value, typeof(ChartSeriesArea), propertyName, "Area series label text")
        {
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Custom data extraction goes here
        /// </summary>
        /// <param name="dataStore">The data needed to verify your descriptor will be stored here</param>
        /// <param name="hostApp">The IApplication object that represents the host Application</param>
        public override void ExtractData(ArtOfTest.WebAii.Silverlight.IApplication hostApp, ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            // Stores the label text under PropertyName, which Verify later reads back by that same
            // name.
            dataStore.Add(PropertyName, this.ControlElement.As<ChartSeriesArea>().LabelText);
        }

        /// <summary>
        /// Get the value of the given property name
        /// </summary>
        /// <param name="name">The name of the property</param>
        /// <returns>The value of the property</returns>
        protected override object GetValueByProperty(string name)
        {
            // Reads the element as an area series, the same type as the one used in
            // ExtractData.
            ChartSeriesArea chartSeriesItemLabel = ControlElement.As<ChartSeriesArea>();

            switch (name)
            {
                // The property name has to match this case exactly, since the name is stored with
                // the descriptor.
                case "LabelText":
                    return chartSeriesItemLabel.LabelText;
            }

            // Any other property name is a programming error, so it throws instead of returning
            // null.
            throw new System.InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #endregion

        #region IQuickTasks Members

        /// <summary>
        /// Return area series' verification quick tasks
        /// </summary>
        /// <returns>A collection of Quick Tasks</returns>
        public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] tasks =
                new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[1];

            // Exactly one quick task, so the array is sized to one.
            tasks[0] = new AreaSeriesLabelTextQuickTask();

            return tasks;
        }

        #endregion
    }

    #endregion
}
