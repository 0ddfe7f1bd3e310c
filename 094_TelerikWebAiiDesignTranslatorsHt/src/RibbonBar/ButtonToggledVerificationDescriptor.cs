using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Telerik.WebAii.Design.Translators.Html.RibbonBar
{
    /// <summary>
    /// Defines the descriptor for the ButtonToggled(index, ...) method.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ButtonToggledVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
    public class ButtonToggledVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Fields
        /// <summary>
        /// These values only build the step text and failure message. ExtractData reads whichever
        /// element was passed as group to the constructor.
        /// </summary>
        int index;
        RadRibbonBarItemType type;
        int groupIndex;
        int tabIndex;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates a new instance of ButtonToggledVerificationDescriptor
        /// </summary>
        public ButtonToggledVerificationDescriptor(Element group, bool value, int index, RadRibbonBarItemType type, int parentTabIndex, int parentGroupIndex) :
            base("RibbonBarToggleButton", group)
        {
            // The expected toggle state is kept in IsOrIsNot rather than in a field: true maps to
            // Is and false to IsNot.
            IsOrIsNot = (value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot);
            this.index = index;
            this.type = type;
            this.groupIndex = parentGroupIndex;
            this.tabIndex = parentTabIndex;
            // Registers the toggle-button wrapper type under the control name passed to the base
            // constructor, so the As<RadRibbonBarToggleButton>() call has a matching type.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadRibbonBarToggleButton));
        }


        /// <summary>
        /// Used when deserializing an instance of this class
        /// </summary>
        public ButtonToggledVerificationDescriptor() { }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the parent tab index to validate.
        /// </summary>
        [DataDriven]
        [DataMember(Name = "TabIndex"), Description("Get or set the tab index to validate.")]
        [Category("Behavior")]
        public int TabIndex
        {
            get { return tabIndex; }
            set
            {
                tabIndex = value;
                OnPropertyChanged("TabIndex");
            }
        }

        /// <summary>
        /// Gets or sets the group index to validate.
        /// </summary>
        [DataDriven]
        [DataMember(Name = "GroupIndex"), Description("Get or set the group index to validate.")]
        [Category("Behavior")]
        public int GroupIndex
        {
            get { return groupIndex; }
            set
            {
                groupIndex = value;
                OnPropertyChanged("GroupIndex");
            }
        }

        /// <summary>
        /// Gets or sets the index of the ribbon bar button to validate.
        /// </summary>
        [DataDriven]
        [DataMember(Name = "ButtonIndex"), Description("Get or set the button index to validate.")]
        [Category("Behavior")]
        public int ButtonIndex
        {
            get { return index; }
            set
            {
                index = value;
                OnPropertyChanged("ButtonIndex");
            }
        }

        /// <summary>
        /// Gets or sets the type of RibbonBar item.
        /// </summary>
        [DataDriven]
        [DataMember(Name = "ItemType"), Description("Get or set the item type to validate.")]
        [Category("Behavior")]
        public RadRibbonBarItemType ButtonType
        {
            get { return type; }
            set
            {
                type = value;
                OnPropertyChanged("ItemType");
            }
        }

        /// <summary>
        /// Returns the displayed step instance name based on step type.
        /// </summary>
        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    // The enum name is printed as is, not lowercased. Example: tab 0, group 2,
                    // Button 1 gives "tab '0'->group '2' Button '1' toggled state".
                    return String.Format("tab '{0}'->group '{1}' {2} '{3}' toggled state", TabIndex, GroupIndex, ButtonType, ButtonIndex);
                }
                else
                {
                    // With IsNot the same values give "tab '0'->group '2' Button 1 is not
                    // toggled".
                    return String.Format("tab '{0}'->group '{1}' {2} {3} {4} toggled", TabIndex, GroupIndex, ButtonType, ButtonIndex, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
                }
            }
        }

        protected override string FailureMessage
        {
            get { return String.Format("RibbonBarToggleButton '{0}' toggled verification failed", ButtonIndex); }
        }
        #endregion

        #region Snapshot and verification

        //Extract states and any numeric or text values.  
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadRibbonBarToggleButton radRibbonBarCTL = ControlElement.As<RadRibbonBarToggleButton>();
            // Stored as a bool under "ButtonToggled". Verify reads it back with GetValue<bool>
            // under the same key.
            dataStore.Add("ButtonToggled", radRibbonBarCTL.Toggled);
        }

        //The method that performs the actual verification. 
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Is expects a toggled button; IsNot expects an untoggled one.
            bool expected = (IsOrIsNot == SimpleBooleanLogic.Is ? true : false);
            bool rcvd = dataStore.GetValue<bool>("ButtonToggled");

            return GenerateVerificationResult(rcvd, expected);
        }
        #endregion

        /// <summary>
        /// Called by the Runtime to launch the descriptor's quick task UI
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ButtonToggledQuickTask() };
        }

        /// <summary>
        /// Called by ActionModel runtime to generate a unit test code implementation of this action.
        /// </summary>
        public override void ToCode()
        {
            //Return a language-independent descriptor model 
            //and the framework will generate code for any language supported.
            ToCode(typeof(RadRibbonBarToggleButton), "Toggled");
        }
    }

}
