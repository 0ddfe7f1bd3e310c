/*
 * Serializable is-or-is-not verification for a RadMenu. ClickToOpenQuickTask creates it through
 * the five-argument constructor. GetValueByProperty resolves a property name to the control's live
 * value and supports only "ClickToOpen", and GetQuickTasks offers the single click-to-open quick
 * task.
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
    /// Serialized data identifies this type by the contract name RadMenuIsOrIsNotVerification, so
    /// that string has to stay stable even if the class is renamed.
    /// </summary>
    [Serializable()]
    [DataContract(Name = "RadMenuIsOrIsNotVerification")]
    public class MenuIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        /// <summary>
        /// Fixes only the radmenu tag and the IRadMenu type; the element, value and property name
        /// are left unset.
        /// </summary>
        public MenuIsOrIsNotVerification()
            : base(
                  "radmenu",
                  typeof(IRadMenu))
        {
        }

        public MenuIsOrIsNotVerification(FrameworkElement element, object value, string propertyName, string descriptionPrefix, string propertyDescription)
            : base(
                  "radmenu",
                  element,
                  value,
                  typeof(IRadMenu),
                  propertyName,
                  descriptionPrefix,
                  propertyDescription)
        {
        }

        #endregion

        #region Methods

        protected override object GetValueByProperty(string name)
        {
            IRadMenu control = this.ControlElement.CastAs<IRadMenu>();

            switch (name)
            {
                case "ClickToOpen":
                    // Reads ClickToOpen through the IRadMenuBase view of the control and returns
                    // it as a boxed bool. Any other name goes on to the throw below.
                    return ((IRadMenuBase)control).ClickToOpen;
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
                new ClickToOpenQuickTask()
			};
        }

        #endregion
    }
}
