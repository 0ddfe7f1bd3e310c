namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using System.Runtime.Serialization;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using Telerik.WebAii.Controls.Xaml.Charting.Series;

    #region AreaSeriesColorVerification

    /// <summary>
    /// VerificationDescriptor used to verify color of an area series item in RadChart
    /// </summary>
    [System.Serializable]
    [DataContract(Name = "RadChartAreaSeriesColorVerification")]
    public class AreaSeriesColorVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        #region Constructors / Initializers

        /// <summary>
        /// Default Constructor for the AreaSeriesColorVerification
        /// </summary>
        public AreaSeriesColorVerification()
            : base("area", typeof(ChartSeriesArea))
        {
        }

        /// <summary>
        /// AreaSeriesColorVerification Constructor
        /// </summary>
        /// <param name="element">The xaml element object that represents the area series item</param>
        /// <param name="value">The value to be compared against</param>
        /// <param name="propertyName">The property to be verified</param>
        public AreaSeriesColorVerification(FrameworkElement element, object value, string propertyName)
            : base("area",
            element, value, typeof(ChartSeriesArea), propertyName, "Area series color")
        {
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Get the value of the given property name
        /// </summary>
        /// <param name="name">The name of the property</param>
        /// <returns>The value of the property</returns>
        protected override object GetValueByProperty(string name)
        {
            // Reads the live control as an area series, matching the "area" key.
            ChartSeriesArea areaSeriesItem = ControlElement.CastAs<ChartSeriesArea>();

            switch (name)
            {
                // The property name has to match this case exactly, since the name is stored with
                // the descriptor.
                case "AreaSeriesColorValue":
                    return areaSeriesItem.AreaSeriesColorValue;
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
            tasks[0] = new AreaSeriesColorQuickTask();

            return tasks;
        }

        #endregion
    }

    #endregion
}
