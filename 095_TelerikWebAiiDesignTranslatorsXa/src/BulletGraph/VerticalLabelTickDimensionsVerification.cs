namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    using System;
    using System.Linq;
    using System.Runtime.Serialization;

    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;

    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Telerik.WebAii.Controls.Xaml;


    /// <summary>
    /// Verification descriptor for the height and width of a vertical label tick. The key
    /// "verticallabeltick" and the control type passed to the base must match what the paired quick
    /// tasks supply.
    /// </summary>
    [Serializable]
    [DataContract(Name = "VerticalLabelTickDimensionsVerification")]
    public class VerticalLabelTickDimensionsVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VerticalLabelTickDimensionsVerification" /> class
        /// </summary>
        public VerticalLabelTickDimensionsVerification() : base("verticallabeltick", typeof(VerticalLabelTick)) { }
        /// <summary>
        /// Initializes a new instance of the <see cref="VerticalLabelTickDimensionsVerification" /> class
        /// </summary>
        /// <param name="element">The verification's control</param>
        /// <param name="value">The verification value</param>
        /// <param name="propertyName">The verification's content property</param>
        /// <param name="propertyDescription">The content property's description</param>
        public VerticalLabelTickDimensionsVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("verticallabeltick", element, value, typeof(VerticalLabelTick), propertyName, propertyDescription)
        { }


        /// <summary>
        /// Returns the property with the specified name from the control
        /// </summary>
        /// <param name="name">The name of the property to return</param>
        /// <returns>The specified property's value</returns>
        /// <exception cref="System.InvalidOperationException">Throws an exception if the property is not found</exception>
        protected override object GetValueByProperty(string name)
        {
            // The element is cast to the tick type on every read, so the verification reads the
            // live control rather than a value captured at recording time.
            var control = this.ControlElement.CastAs<VerticalLabelTick>();

            // The names handled here must match the property names the height and width quick
            // tasks pass in. "Height" maps to TickHeight and "Width" to TickWidth, not to the
            // element's own size.
            switch (name)
            {
                case "Height":
                    return control.TickHeight;
                case "Width":
                    return control.TickWidth;
            }

            // Any other name, including null or a differently cased name, ends up here, so a new
            // dimension needs a case added above.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        /// <summary>
        /// Offers both dimension checks for the same tick element.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
            {
                new VerticalLabelTickHeightQuickTask(),
                new VerticalLabelTickWidthQuickTask()
            };
        }
    }
}
