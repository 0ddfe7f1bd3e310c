/*
 * Serializable is-or-is-not verification for the boolean states of a RadMenuItem, also available
 * as the sentence step "MenuItem State". DescriptionPropertyReference maps a phrase such as
 * "checked" to its property, and DefaultSentenceLoadParameters supplies the starting values.
 * GetValueByProperty reads the named state from the live item.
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
    /// The sentence template fills {IsOrIsNot} and {PropertyDescription} after the word Item, and
    /// DefaultSentenceLoadParameters below gives both placeholders a starting value.
    /// </summary>
    [Serializable()]
    [DataContract(Name = "RadMenuItemIsOrIsNotVerification")]
    [Sentence(
        "MenuItem State",
        "Item{IsOrIsNot}{PropertyDescription}")]
    public class MenuItemIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        public MenuItemIsOrIsNotVerification()
            : base(
                  "radmenuitem",
                  typeof(IRadMenuItem))
        {
        }

        /// <summary>
        /// The last argument is named stateDescription, but it fills the same base slot that
        /// propertyDescription fills in the other verifications.
        /// </summary>
        public MenuItemIsOrIsNotVerification(FrameworkElement element, object value, string propertyName, string descriptionPrefix, string stateDescription)
            : base(
                  "radmenuitem",
                  element,
                  value,
                  typeof(IRadMenuItem),
                  propertyName,
                  descriptionPrefix,
                  stateDescription)
        {
        }
        #endregion

        #region IQuickTask Members
        public IQuickTask[] GetQuickTasks()
        {
            // Builds a new three-element array on each call.
            return new IQuickTask[]
			{
				new ItemIsSubmenuOpenQuickTask(),
                new ItemIsCheckableQuickTask(),
                new ItemIsCheckedQuickTask()
			};
        }
        #endregion

        protected override void InitializeDescriptionPropertyReference()
        {
            // Each phrase key maps to a property name that GetValueByProperty handles, so these
            // three entries and the three switch cases correspond one to one.
            this.DescriptionPropertyReference["submenu open"] = "IsSubmenuOpen";
            this.DescriptionPropertyReference["checkable"] = "IsCheckable";
            this.DescriptionPropertyReference["checked"] = "IsChecked";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // The default sentence starts on the "submenu open" phrase, which is the first entry
            // of the reference table above.
            this.DefaultSentenceLoadParameters["PropertyDescription"] = "submenu open";
            this.DefaultSentenceLoadParameters["IsOrIsNot"] = "IsSubmenuOpen";
        }

        #region Methods

        /// <summary>
        /// IsPopupOpen has no case here, so it throws.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            // Returns a boxed bool for IsSubmenuOpen, IsCheckable or IsChecked; names are matched
            // case-sensitively.
            IRadMenuItem control = this.ControlElement.CastAs<IRadMenuItem>();

            switch (name)
            {
                case "IsSubmenuOpen":
                    return control.IsSubmenuOpen;
                case "IsCheckable":
                    return control.IsCheckable;
                case "IsChecked":
                    return control.IsChecked;
            }

            // This line will only be hit if this descriptor was created manually by
            // the user. All other "supported" property verification scenarios have
            // handling above.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #endregion
    }
}
