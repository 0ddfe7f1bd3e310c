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
    /// Defines the descriptor for the RadRibbonBarItem VerifyText(string text) method.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RibbonBarItemTextVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
    public class RibbonBarItemTextVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Fields
        /// <summary>
        /// In the data contract these fields are carried by the [DataMember] properties below. Text
        /// and Index use their property names; the others use the explicit names ParentItemIndex,
        /// ParentTabIndex, ParentGroupIndex and ItemType.
        /// </summary>
        string text;
        int index;
        int parentItemIndex;
        int groupIndex;
        int tabIndex;
        RadRibbonBarItemType type;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates a new instance of RibbonBarItemTextVerificationDescriptor
        /// </summary>
        public RibbonBarItemTextVerificationDescriptor(Element Item, int index, RadRibbonBarItemType type, int parentItemIndex, int groupIndex, int tabIndex, string text)
            : base("RadRibbonBarItem", Item)
        {
            // The indexes and item type only build the step text. The element actually checked is
            // the Item passed to the base constructor.
            this.index = index;
            this.text = text;
            this.parentItemIndex = parentItemIndex;
            this.groupIndex = groupIndex;
            this.tabIndex = tabIndex;
            this.type = type;
            //Reset control type to type RadRibbonBarItem
            TargetsCustomControlTypes.Add(ControlName, typeof(RadRibbonBarItem));
        }

        /// <summary>
        /// Used when deserializing an instance of this class
        /// </summary>
        public RibbonBarItemTextVerificationDescriptor() { }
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
        /// Gets or sets the item index to verify.
        /// </summary>
        [DataDriven]
        [SentenceParam(ParamName = "index", IsExtractedValue = true), DataMember, Description("Item index")]
        [Category("Behavior")]
        public int Index
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
                OnPropertyChanged("Index");
            }
        }

        /// <summary>
        /// Gets or sets the parent item index to verify.
        /// </summary>
        [DataDriven]
        [DataMember(Name = "ParentItemIndex"), Description("Get or set the parent item index to validate.")]
        [Category("Behavior")]
        public int ParentItemIndex
        {
            get
            {
                return parentItemIndex;
            }
            set
            {
                parentItemIndex = value;
                OnPropertyChanged("ParentItemIndex");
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
                return tabIndex;
            }
            set
            {
                tabIndex = value;
                //An object of type VerificationDescriptor must implement 
                //the OnPropertyChanged() method for data binding to work properly.
                OnPropertyChanged("ParentTabIndex");
            }
        }

        /// <summary>
        /// Gets or sets the group index to verify.
        /// </summary>
        [DataDriven]
        [DataMember(Name = "ParentGroupIndex"), Description("Get or set the parent group index to validate.")]
        [Category("Behavior")]
        public int ParentGroupIndex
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
                OnPropertyChanged("ParentGroupIndex");
            }
        }

        /// <summary>
        /// Gets or sets the type of item.
        /// </summary>
        [DataDriven]
        [DataMember(Name = "ItemType"), Description("Get or set the item type to validate.")]
        [Category("Behavior")]
        public RadRibbonBarItemType ItemType
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
                //An object of type VerificationDescriptor must implement 
                //the OnPropertyChanged() method for data binding to work properly.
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
                // In the property grid the step is labelled with the fixed word "index" instead of
                // the full path.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "index";
                }
                // Only Button items show the parent item index in the path, and the item type is
                // lowercased. Example: tab 0, group 1, parent item 2, button 3, Is, text "Save"
                // gives "tab '0'-> group'1'-> item '2'-> button '3' text is 'Save'".
                if (ItemType == RadRibbonBarItemType.Button)
                {
                    return String.Format("tab '{0}'-> group'{1}'-> item '{2}'-> {3} '{4}' text {5} '{6}'", ParentTabIndex, ParentGroupIndex, parentItemIndex, ItemType.ToString().ToLower(), index, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", text);
                }
                return String.Format("tab '{0}'-> group'{1}'-> {2} '{3}' text {4} '{5}'", ParentTabIndex, ParentGroupIndex, ItemType.ToString().ToLower(), index, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", text);
            }
        }

        /// <summary>
        /// The message is fixed and does not name the item or its indexes.
        /// </summary>
        protected override string FailureMessage
        {
            get { return "Item text verification failed"; }
        }
        #endregion

        /// <summary>
        /// Called by the Runtime to launch the descriptor's quick task UI
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ItemTextQuickTask() };
        }

        #region Snapshot and verification

        //Extract states and any numeric or text values.  
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // This is the element recorded at construction, viewed through the item wrapper
            // registered in the constructor.
            RadRibbonBarItem radRibbonBarCTL = ControlElement.As<RadRibbonBarItem>();
            // The key "Text" must match the key read back in Verify.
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
            ToCode(typeof(RadRibbonBarItem), "Text", BindDataCode("Text"));
        }
    }
}
