/*
 * Verifies that a busy indicator is or is not busy or indeterminate, as a serializable sentence
 * step. It names the two quick tasks that create it, maps the words in the sentence to property
 * names, and reads live property values for the base class by name.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.BusyIndicator
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Telerik.WebAii.Controls.Xaml;

    [System.Serializable]
    [Sentence("BusyIndicator State", "item{ControlDescription}{IsOrIsNot}{PropertyDescription}")]
    [System.Runtime.Serialization.DataContract(Name = "RadBusyIndicatorIsOrIsNotVerification")]
    public class RadBusyIndicatorIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        #region Constructors
        /// <summary>
        /// Passes only the tag key and the control interface; no element or expected value is given
        /// here.
        /// </summary>
        public RadBusyIndicatorIsOrIsNotVerification()
            : base("radbusyindicator", typeof(IRadBusyIndicator))
        {
        }

        public RadBusyIndicatorIsOrIsNotVerification(FrameworkElement element, object value, string propertyName, string descriptionStart, string stateDescription)
            : base("radbusyindicator", element, value, typeof(IRadBusyIndicator), propertyName, descriptionStart, stateDescription)
        {
        }

        #endregion

        /// <summary>
        /// The array order fixes the order of the tasks: busy first, then indeterminate.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            IQuickTask[] tasks = new IQuickTask[2];
            tasks[0] = new IsBusyQuickTask();
            tasks[1] = new IsIndeterminateQuickTask();
            return tasks;
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // These defaults let OnSentenceLoad pre-fill an unset IsOrIsNot from the live IsBusy
            // value.
            this.DefaultSentenceLoadParameters["IsOrIsNot"] = "IsBusy";
            this.DefaultSentenceLoadParameters["PropertyDescription"] = "busy";
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // Keys are the description words used by the quick tasks; values are property names
            // for GetValueByProperty.
            this.DescriptionPropertyReference["busy"] = "IsBusy";
            this.DescriptionPropertyReference["indeterminate"] = "IsIndeterminate";
        }

        /// <summary>
        /// Casts the stored element to the control interface and returns the requested flag boxed
        /// as an object.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            IRadBusyIndicator busyIndicator = this.ControlElement.CastAs<IRadBusyIndicator>();

            switch(name)
            {
                case "IsBusy":
                    return busyIndicator.IsBusy;
                case "IsIndeterminate":
                    return busyIndicator.IsIndeterminate;
            }
            
            // Any name other than the two handled ones, such as "Visibility", ends here with an
            // exception.
            throw new System.InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }
    }
}
