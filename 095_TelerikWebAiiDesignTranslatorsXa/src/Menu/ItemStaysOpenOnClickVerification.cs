/*
 * Serializable verification of a RadMenuItem's StaysOpenOnClick flag. It carries the item text as
 * a data member so that its description can name the item, and it builds its own Description from
 * the step type and IsOrIsNot. It resolves only the "StaysOpenOnClick" property against the live
 * control and lists one quick task.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Menu
{
    using System;
    using System.CodeDom;
    using System.Runtime.Serialization;

    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;

    using Telerik.WebAii.Controls;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    /// <summary>
    /// The contract name RadMenuItemStaysOpenOnClickVerification, not the class name, is what
    /// serialized data is matched against.
    /// </summary>
    [Serializable()]
    [DataContract(Name = "RadMenuItemStaysOpenOnClickVerification")]
    public class ItemStaysOpenOnClickVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        #region Fields
        /// <summary>
        /// Backing store for ItemText. It is set by the four-argument constructor or by the
        /// ItemText setter, and stays null after the parameterless constructor.
        /// </summary>
        private string text;
        #endregion

        #region Constructors
        public ItemStaysOpenOnClickVerification()
            : base(
                  "radmenuitem",
                  typeof(IRadMenuItem))
        {
        }

        /// <summary>
        /// Unlike the other is-or-is-not verifications here, this passes no description prefix or
        /// property description to the base. The item text is kept locally and used by Description
        /// instead.
        /// </summary>
        public ItemStaysOpenOnClickVerification(FrameworkElement element, object value, string propertyName, string itemText)
            : base(
                  "radmenuitem",
                  element,
                  value,
                  typeof(IRadMenuItem),
                  propertyName)
        {
            this.text = itemText;
        }
        #endregion

        /// <summary>
        /// Marked as a data member so that the item text is written and read with the serialized
        /// descriptor.
        /// </summary>
        [DataMember]
        public string ItemText
        {
            get { return text; }
            set { text = value; }
        }

        protected override string Description
        {
            get
            {
                // Extraction steps get a state phrase with neither stays nor does not stay, for
                // example 'Bold' open on click state.
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("'{0}' open on click state.", ItemText);
                }

                // Output a user friendly version of the 'is or is not' which isn't double negative.
                string pos = ((this.IsOrIsNot == IsOrIsNot.Is) ? "stays" : "does not stay");
                // Any IsOrIsNot value other than Is takes the negative wording, for example 'Bold'
                // does not stay open on click.
                return string.Format("'{0}' {1} open on click.", ItemText, pos);
            }
        }

        #region Methods

        protected override object GetValueByProperty(string name)
        {
            // Only "StaysOpenOnClick" is recognised; any other name, null included, reaches the
            // throw.
            IRadMenuItem control = this.ControlElement.CastAs<IRadMenuItem>();

            switch (name)
            {
                case "StaysOpenOnClick":
                    return ((IRadMenuItem)control).StaysOpenOnClick;
            }

            // This line will only be hit if this descriptor was created manually by
            // the user. All other "supported" property verification scenarios have
            // handling above.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #endregion

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
			{
                new ItemStaysOpenOnClickQuickTask()
			};
        }

        #endregion
    }
}
