/*
 * Verifies that a panel bar item is, or is not, at a given index as reported by the item control's
 * Index property. Verify reads the live Index and compares it with ItemIndex under the Is or IsNot
 * choice, throwing a verification exception on a mismatch. ToCode emits the same comparison
 * against the Index property. ItemText only labels the description and the messages; it is not
 * used to locate the item.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Exceptions;
using System.Runtime.Serialization;

namespace Telerik.Web.UI.Translators.RadPanelBar
{
    #region PanelBarItemIndexVerificationDescriptor class
    [DataContract(Name = "PanelBarItemIndexVerificationDescriptor")]
    [Serializable]
    public class PanelBarItemIndexVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {

        /// <summary>
        /// Stays 0 when the descriptor is built through the parameterless constructor.
        /// </summary>
        int index = 0;
        string text;

        /// <summary>
        /// Registers no control type, unlike the constructor that takes an element.
        /// </summary>
        public PanelBarItemIndexVerificationDescriptor() { }

        /// <summary>
        /// Stores the expected index and the label text, then registers the panel bar item control
        /// type under ControlName.
        /// </summary>
        public PanelBarItemIndexVerificationDescriptor(Element item, int index, string text)
            : base("RadPanelBarItem", item)
        {
            this.index = index;
            this.text = text;
            TargetsCustomControlTypes.Add(this.ControlName, typeof(RadPanelBarItemHtmlControl));
        }


        [DataDriven]
        [DataMember(Name="ItemText")] 
        [Description("Get or set the item Text to validate.")]
        [Category("Behavior")]
        [ReadOnly(true)]
        public string ItemText
        {
            get
            {
                return text;
            }
            set
            {
                this.text = value;
                OnPropertyChanged("ItemText");
            }
        }

        [Category("Behavior")]
        [Description("Get or set the item index to validate.")]
        [DataMember(Name="ItemIndex")]
        public int ItemIndex
        {
            get
            {
                return index;
            }
            set
            {
                this.index = value;
                OnPropertyChanged("ItemIndex");
            }
        }

        protected override string Description
        {
            get
            {
                // For example, text Home, Is and index 0 give "item 'Home' index is '0' ", with a
                // trailing space.
                return string.Format("item '{0}' index {1} '{2}' ",
                    ItemText, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", ItemIndex);
            }
        }

        /// <summary>
        /// Fails when Is is chosen and the indices differ, or IsNot is chosen and they match. For
        /// example, Is with ItemIndex 1 fails if the live index is 0.
        /// </summary>
        public override void Verify( Browser targetBrowser )
        {
            // Get target control from html control element
            var verificationTarget = ControlElement.As<RadPanelBarItemHtmlControl>( );

            // Get the actual indexer
            var actualIndex = verificationTarget.Index;

            // Verify index
            if (IsOrIsNot == SimpleBooleanLogic.Is ? actualIndex != ItemIndex : actualIndex == ItemIndex)
            {
                // The expected field reads "1" for Is and "not 1" for IsNot with index 1; the
                // actual field is the live index.
                string message = string.Format("PanelBar item '{0}' index verification failed", ItemText);
                // prepare the text written in the expected field based on "Is/Is not"
                string expectedFieldText = (IsOrIsNot == SimpleBooleanLogic.Is) ? ItemIndex.ToString() : "not " + ItemIndex;

                throw new VerificationException(targetBrowser, 
                    this, message, expectedFieldText, 
                    actualIndex.ToString( ) );
            }
        }
        #region IVerificationProvider Members

        /// <summary>
        /// A new quick-task array is built on each call.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] 
            { 
                new ItemIndexQuickTask()
            };
        }

        #endregion

        #region IControlTranslator Members

        public override void ToCode()
        {
            base.ToCode();

            // Unlike the menu index descriptor, the generated message includes the item text.
            string errorMessage = string.Format("PanelBar item '{0}' index verification failed", ItemText);

            // Generated code reads Index from the item control and compares it with ItemIndex,
            // with the Is flag choosing equality or inequality.
            ToCode(
                errorMessage,                                 // Failure exception message
                typeof(RadPanelBarItemHtmlControl), // Startup HtmlControlType
                "Index",                 // Control property to gather from startup control before verification
                ItemIndex,                                    // Expected value of the property above
                IsOrIsNot == SimpleBooleanLogic.Is            // Is or IsNot operations
                );
        }

        #endregion
    }
    #endregion
}
