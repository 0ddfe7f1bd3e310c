/*
 * Checks whether a RadMenu's orientation is or is not an expected MenuOrientationType. The
 * constructor stores the expected orientation and targets the menu element. ExtractData stores the
 * live OrientationType under "OrientationType". Verify compares the enum names of the stored and
 * expected values through the base's GenerateVerificationResult.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Menu
{
    #region MenuOrientationVerificationDescriptor

    /// <summary>
    /// Descriptor for the orientation of a whole menu rather than of an item.
    /// </summary>
    [Serializable]
    [DataContract(Name = "MenuOrientationVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadMenu")]
    public class MenuOrientationVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region [Fields]

        // simple values
        private MenuOrientationType type;

        #endregion
        #region [c-tor]

        /// <summary>
        /// Unlike the element constructor, this one registers no custom control type.
        /// </summary>
        public MenuOrientationVerificationDescriptor() { }

        /// <summary>
        /// Passes only the element to the base, with no control name string as the item descriptors
        /// use.
        /// </summary>
        public MenuOrientationVerificationDescriptor(Element menuElement, MenuOrientationType type) : base(menuElement)
        {
            this.type = type;
            // Maps ControlName to RadMenu so the element is handled as the menu itself.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadMenu));
        }
        #endregion
        #region [Properties]

        /// <summary>
        /// The menu orientation type.
        /// </summary>
        [Description("The Menu orientation type.")]
        [Category("Behavior")]
        [DataMember(Name = "Orientation")]
        public MenuOrientationType Orientation
        {
            get { return type; }
            set
            {
                type = value;
                OnPropertyChanged("Orientation");
            }
        }

        #endregion
        #region [Verification Descriptor Overrides]

        protected override string Description
        {
            get
            {
                if (base.StepType == AutomationDescriptorType.Extraction)
                {
                    return "orientation";
                }
                // With IsNot this reads "orientation is not '<Orientation>'."; the enum name is
                // written as is.
                return string.Format("orientation {0} '{1}'.", (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not", Orientation);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                // Fixed text; it names neither the expected nor the actual orientation.
                return "Menu orientation verification failed";
            }
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The store key differs from the property name Orientation; Verify must read
            // "OrientationType".
            dataStore.Add("OrientationType", ControlElement.As<RadMenu>().OrientationType);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Both sides become enum names, so the check compares names as strings, not numeric
            // values.
            var expected = Orientation.ToString();
            var actual = dataStore.GetValue<MenuOrientationType>("OrientationType").ToString();

            return GenerateVerificationResult(actual, expected);
        }

        #endregion

        #region [To Code]

        public override void ToCode()
        {
            // Passes the enum type and the binding expression for the Orientation property, so
            // generated code can compare against a data-bound value.
            ToCode(typeof(RadMenu), "OrientationType", typeof(MenuOrientationType), BindDataCode("Orientation"));
        }
        #endregion

        public override IQuickTask[] GetQuickTasks()
        {
            // One quick task is offered for this descriptor.
            return new IQuickTask[] { new MenuOrientationQuickTask() };
        }
    }

    #endregion

}
