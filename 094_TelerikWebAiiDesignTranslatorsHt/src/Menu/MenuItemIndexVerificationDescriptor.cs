/*
 * Builds a test step that checks a menu item's index against an expected number. The quick task or
 * the designer creates it with the item element, the index and the item text. ExtractData reads
 * the live RadMenuItem.Index into the value store under "ItemIndex". Verify later reads that value
 * back and compares it with the ItemIndex property through the number-comparer base, using the
 * chosen CompareType. ItemText only labels the description and the failure message and plays no
 * part in finding the element or in the comparison.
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
    #region MenuItemIndexVerificationDescriptor

    /// <summary>
    /// Represents a verification descriptor for the index of menu item.
    /// </summary>
    [Serializable]
    [DataContract(Name = "MenuItemIndexVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadMenu")]
    public class MenuItemIndexVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        #region [Fields]

        // simple values
        private int index;
        /// <summary>
        /// Item text shown in messages; the element to check comes from the constructor argument,
        /// not from this text.
        /// </summary>
        private string text;
        #endregion
        #region [c-tor]

        /// <summary>
        /// Creates an instance of the <see cref="MenuItemIndexVerificationDescriptor"/>
        /// </summary>
        public MenuItemIndexVerificationDescriptor()
        {
        }

        /// <summary>
        /// Creates an instance of the <see cref="MenuItemIndexVerificationDescriptor"/>
        /// </summary>
        public MenuItemIndexVerificationDescriptor(Element item, int index, string text)
            : base("RadMenuItem", item)
        {
            this.index = index;
            this.text = text;
            // Maps the ControlName set by the base constructor to RadMenuItem in the base's custom
            // control type table, so the target element is handled as a menu item.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadMenuItem));
        }

        #endregion
        #region [Properties]

        /// <summary>
        /// The menu item text.
        /// </summary>
        [ReadOnly(true)]
        [Category("Behavior")]
        [Description("The menu item text.")]
        [ArtOfTest.Common.Design.Extensibility.DataDriven]
        [DataMember(Name = "ItemText")]
        public string ItemText
        {
            get { return this.text; }
            set
            {
                this.text = value;
                OnPropertyChanged("ItemText");
            }
        }

        /// <summary>
        /// The menu item index.
        /// </summary>
        [Category("Behavior")]
        [Description("The menu item index.")]
        [SentenceParam("index", IsExtractedValue = true)]
        [ArtOfTest.Common.Design.Extensibility.DataDriven]
        [DataMember(Name = "ItemIndex")]
        public int ItemIndex
        {
            get { return index; }
            set
            {
                index = value;
                // The name passed must match the property name, since listeners are told which
                // property changed by this string.
                OnPropertyChanged("ItemIndex");
            }
        }

        #endregion
        #region [Verification Descriptor Overrides]

        protected override string Description
        {
            get
            {
                // An extraction step only reads the value, so its text names just the subject;
                // other steps add the compare type and the expected index.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("item '{0}' index", ItemText);
                }
                // For text "File" and index 2 this yields "item 'File' index '<compare type>' '2'
                // ", with a trailing space.
                return string.Format("item '{0}' index '{1}' '{2}' ", ItemText, CompareType, this.ItemIndex);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                // The message names the compare type but not the expected or actual index.
                return string.Format("{0}: '{1}' index '{2}' verification failed", "RadMenuItem", ItemText, CompareType);
            }
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Reads the index from the live control at extraction time; the store key must match
            // the one Verify reads.
            int index = ControlElement.As<RadMenuItem>().Index;
            dataStore.Add("ItemIndex", index);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int index = dataStore.GetValue<int>("ItemIndex");
            // The expected side comes through BindData for the ItemIndex property, which carries
            // the DataDriven attribute, rather than from the field directly.
            var expected = BindData<int>("ItemIndex");

            // Actual value first, expected second; the base applies CompareType to the pair.
            return GenerateVerificationResult(index,expected);
        }

        #endregion

        public override IQuickTask[] GetQuickTasks()
        {
            // Offers one quick task, which builds this same descriptor from the selected item.
            return new IQuickTask[] { new ItemIndexQuickTask() };
        }

        public override void ToCode()
        {
            // Passes the control type, the member read at run time (Index) and the descriptor
            // property holding the expected value (ItemIndex) to the base code generator.
            ToCode(typeof(RadMenuItem), "Index", "ItemIndex");
        }
    }

    #endregion

}
