namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    using System;
    using System.Linq;
    using System.Runtime.Serialization;

    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;


    /// <summary>
    /// Colour verification for a vertical label tick. Its data contract name differs from the class
    /// name, so renaming either one changes how saved tests are read back.
    /// </summary>
    [Serializable]
    [DataContract(Name = "BulletGraphVerticalTickColorVerification")]
    public class VerticalTickColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VerticalTickColorVerification" /> class
        /// </summary>
        public VerticalTickColorVerification() : base("verticallabeltick", typeof(VerticalLabelTick)) { }
        /// <summary>
        /// Initializes a new instance of the <see cref="VerticalTickColorVerification" /> class
        /// </summary>
        /// <param name="element">The verification's control</param>
        /// <param name="value">The verification value</param>
        /// <param name="propertyName">The verification's content property</param>
        public VerticalTickColorVerification(FrameworkElement element, object value, string propertyName)
            : base("verticallabeltick", element, value, typeof(VerticalLabelTick), propertyName, "Vertical tick color")
        { }


        /// <summary>
        /// Returns the property with the specified name from the control
        /// </summary>
        /// <param name="name">The name of the property to return</param>
        /// <returns>The specified property's value</returns>
        /// <exception cref="System.InvalidOperationException">Throws an exception if the property is not found</exception>
        protected override object GetValueByProperty(string name)
        {
            // The tick colour is read from the live control each time the check runs.
            var control = this.ControlElement.CastAs<VerticalLabelTick>();

            switch (name)
            {
                // Only this exact name is accepted. The quick task that builds this descriptor has
                // to pass the same string.
                case "TickColorValue":
                    return control.TickColorValue;
            }

            // Unknown names fail loudly instead of returning a value that could make the
            // comparison pass by chance.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        /// <summary>
        /// One colour quick task is offered for this element.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
            {
                new VerticalTickColorQuickTask(),
            };
        }
    }
}
