/*
 * Serializable is-or-is-not verification for the boolean states of a RadContextMenu. Quick tasks
 * such as ContextMenuIsOpenQuickTask create it with the element, the expected value and a property
 * name. GetValueByProperty maps that name to the control's live IsOpen, ClickToOpen or StaysOpen
 * value, and GetQuickTasks lists the quick tasks that can be offered from this descriptor.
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
    /// The data contract name RadContextMenuIsOrIsNotVerification, not the class name, identifies
    /// this type in serialized data. Renaming the class leaves the serialized form unchanged, but
    /// editing that string changes it.
    /// </summary>
    [Serializable()]
    [DataContract(Name = "RadContextMenuIsOrIsNotVerification")]
    public class ContextMenuIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        /// <summary>
        /// Builds a descriptor bound only to the radcontextmenu tag and the IRadContextMenu type;
        /// the element, value and property name are not set here.
        /// </summary>
        public ContextMenuIsOrIsNotVerification()
            : base(
                  "radcontextmenu",
                  typeof(IRadContextMenu))
        {
        }

        public ContextMenuIsOrIsNotVerification(FrameworkElement element, object value, string propertyName, string descriptionPrefix, string propertyDescription)
            : base(
                  "radcontextmenu",
                  element,
                  value,
                  typeof(IRadContextMenu),
                  propertyName,
                  descriptionPrefix,
                  propertyDescription)
        {
        }

        #endregion

        #region Methods

        protected override object GetValueByProperty(string name)
        {
            // Only the three names below are recognised, and they are compared case-sensitively.
            // Any other name, null included, falls through to the throw. For example, "StaysOpen"
            // returns the control's StaysOpen bool, boxed.
            IRadContextMenu control = this.ControlElement.CastAs<IRadContextMenu>();

            switch (name)
            {
                case "IsOpen":
                    return control.IsOpen;
                case "ClickToOpen":
                    return control.ClickToOpen;
                case "StaysOpen":
                    return control.StaysOpen;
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
            // Builds a new array on each call, listing the IsOpen and StaysOpen quick tasks.
            return new IQuickTask[]
			{
				new ContextMenuIsOpenQuickTask(),
                new ContextMenuStaysOpenQuickTask()
			};
        }

        #endregion
    }
}
