using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Html.RibbonBar
{
    /// <summary>
    /// Defines the descriptor for the RadRibbonBarGroup.Text property.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RibbonBarGroupTextVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
    public class RibbonBarGroupTextVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Fields
        /// <summary>
        /// parentTabIndex and groupIndex only feed the step text. The text itself is read from the
        /// group element passed in.
        /// </summary>
        string text;
        int parentTabIndex;
        int groupIndex;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates a new instance of RibbonBarGroupTextVerificationDescriptor
        /// </summary>
        public RibbonBarGroupTextVerificationDescriptor(Element group, int tabIndex, int groupIndex, string text)
            : base("RibbonBarGroup", group)
        {
            // The constructor takes tab index, then group index, then text. The other group
            // descriptors here order their arguments differently, so check the order when calling.
            this.text = text;
            this.parentTabIndex = tabIndex;
            this.groupIndex = groupIndex;
           //Reset control type to type RadRibbonBarGroup
            TargetsCustomControlTypes.Add(ControlName, typeof(RadRibbonBarGroup));
        }

        /// <summary>
        /// Used when deserializing an instance of this class
        /// </summary>
        public RibbonBarGroupTextVerificationDescriptor() { }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the text to verify
        /// </summary>
        [DataDriven]
        [SentenceParam(ParamName = "text", IsExtractedValue = true), DataMember, Description("Group text")]
        [Category("Behavior")]
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
                //An object of type VerificationDescriptor must implement 
                //the OnPropertyChanged() method for data binding to work properly.
                OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// Gets or sets the RadRibbonBar tab index to verify this item.
        /// </summary>
        [DataDriven]
        [DataMember(Name = "ParentTabIndex"), Description("Get or set the parent tab index to validate.")]
        [Category("Behavior")]
        public int ParentTabIndex
        {
            get
            {
                return parentTabIndex;
            }
            set
            {
                parentTabIndex = value;
                //An object of type VerificationDescriptor must implement 
                //the OnPropertyChanged() method for data binding to work properly.
                OnPropertyChanged("ParentTabIndex");
            }
        }

        /// <summary>
        /// Gets or sets the group index to verify.
        /// </summary>
        [DataDriven]
        [DataMember(Name = "GroupIndex"), Description("Get or set the group index to validate.")]
        [Category("Behavior")]
        public int GroupIndex
        {
            get
            {
                return groupIndex;
            }
            set
            {
                groupIndex = value;
                //An object of type VerificationDescriptor must implement 
                //the OnPropertyChanged() method for data binding to work properly.
                OnPropertyChanged("GroupIndex");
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
                    // The property grid labels the step with the fixed word "text".
                    return "text";
                }
                // Example: tab 1, group 0, IsNot, text "Clipboard" gives "tab '1'-> group '0' text
                // is not 'Clipboard'".
                return String.Format("tab '{0}'-> group '{1}' text {2} '{3}'", parentTabIndex, GroupIndex, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", text);
            }
        }

        protected override string FailureMessage
        {
            // The message is fixed and does not name the group or the tab.
            get { return "Group text verification failed"; }
        }
        #endregion

        /// <summary>
        /// Called by the Runtime to launch the descriptor's quick task UI
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new GroupTextQuickTask() };
        }

        #region Snapshot and verification

        //Extract states and any numeric or text values.  
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "Text" must match the key read back in Verify.
            RadRibbonBarGroup radRibbonBarCTL = ControlElement.As<RadRibbonBarGroup>();
            dataStore.Add("Text", radRibbonBarCTL.Text);
        }

        //The method that peforms the actual verification. 
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected string is Text for both Is and IsNot; GenerateVerificationResult applies
            // IsOrIsNot. A null Text throws NullReferenceException from ToString.
            string expected = Text.ToString();
            string rcvd = dataStore.GetValue<string>("Text");

            // The received value goes first and the expected value second.
            return GenerateVerificationResult(rcvd, expected);
        }

        #endregion
        /// <summary>
        /// Called by ActionModel runtime to generate a unit test code implementation of this action.
        /// </summary>
        public override void ToCode()
        {
            //Return a language-independent descriptor model 
            //and the framework will generate code for any language supported.
            ToCode(typeof(RadRibbonBarGroup), "Text", BindDataCode("Text"));
        }
    }
}
