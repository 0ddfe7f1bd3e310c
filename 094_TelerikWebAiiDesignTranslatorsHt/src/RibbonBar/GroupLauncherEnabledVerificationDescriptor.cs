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
    /// Defines the descriptor for the GroupLauncherEnabled(value, index) method.
    /// </summary>
    [Serializable]
    [DataContract(Name = "GroupLauncherEnabledVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
    public class GroupLauncherEnabledVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Fields
        /// <summary>
        /// index holds the group index. It and tabIndex only feed the step text and failure
        /// message.
        /// </summary>
        int index;
        int tabIndex;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates a new instance of GroupLauncherEnabledVerificationDescriptor
        /// </summary>
        public GroupLauncherEnabledVerificationDescriptor(Element group, bool value, int index, int tabIndex) :
            base("RibbonBarGroup", group)
        {
            // The expected launcher state lives in IsOrIsNot: true maps to Is and false to IsNot.
            IsOrIsNot = (value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot);
            this.index = index;
            this.tabIndex = tabIndex;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadRibbonBarGroup));
        }

        /// <summary>
        /// Used when deserializing an instance of this class
        /// </summary>
        public GroupLauncherEnabledVerificationDescriptor() { }
        #endregion


        #region Properties

        /// <summary>
        /// Gets or sets the group index to validate.
        /// </summary>
        [DataDriven]
        [DataMember(Name = "GroupText"), Description("Get or set the group text to validate.")]
        [Category("Behavior")]
        public int GroupIndex
        {
            // Serialized steps store this int under the data member name "GroupText". Renaming it
            // would stop saved steps from restoring the group index.
            get { return index; }
            set
            {
                index = value;
                OnPropertyChanged("GroupIndex");
            }
        }

        /// <summary>
        /// Gets or sets the ribbon bar tab index to validate.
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
        /// Returns the displayed step instance name based on step type.
        /// </summary>
        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    // Example: tab 1, group 3 gives "tab '1'-> group '3' launcher enabled state".
                    return String.Format("tab '{0}'-> group '{1}' launcher enabled state", TabIndex, GroupIndex);
                }
                else
                {
                    // With IsNot the same values give "tab '1'-> group '3' launcher is not
                    // enabled".
                    return String.Format("tab '{0}'-> group '{1}' launcher {2} enabled", TabIndex, GroupIndex, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
                }
            }
        }

        protected override string FailureMessage
        {
            get { return String.Format("RibbonBarGroup '{0}' launcher enabled verification failed", GroupIndex); }
        }
        #endregion

        #region Snapshot and verification

        //Extract states and any numeric or text values.  
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadRibbonBarGroup radRibbonBarCTL = ControlElement.As<RadRibbonBarGroup>();
            // Reads EnabledLauncher into the key "LauncherEnabled", which Verify reads back as a
            // bool.
            dataStore.Add("LauncherEnabled", radRibbonBarCTL.EnabledLauncher);
        }

        //The method that performs the actual verification. 
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Is expects an enabled launcher; IsNot expects a disabled one.
            bool expected = (IsOrIsNot == SimpleBooleanLogic.Is ? true : false);
            bool rcvd = dataStore.GetValue<bool>("LauncherEnabled");
            return GenerateVerificationResult(rcvd, expected);
        }
        #endregion

        /// <summary>
        /// Called by the Runtime to launch the descriptor's quick task UI
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new LauncherEnabledQuickTask() };
        }

        /// <summary>
        /// Called by ActionModel runtime to generate a unit test code implementation of this action.
        /// </summary>
        public override void ToCode()
        {
            //Return a language-independent descriptor model 
            //and the framework will generate code for any language supported.
            ToCode(typeof(RadRibbonBarGroup), "EnabledLauncher");
        }
    }
}
