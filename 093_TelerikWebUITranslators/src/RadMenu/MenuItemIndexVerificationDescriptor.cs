/*
 * Verifies that a menu item is, or is not, at a given index as reported by the item control's
 * Index property. Verify reads the live Index and compares it with ItemIndex under the Is or IsNot
 * choice, throwing a verification exception on a mismatch. ToCode emits the same check against the
 * Index property as generated code. ItemText is used only for the description and the failure
 * message, not to find the item.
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

namespace Telerik.Web.UI.Translators.RadMenu
{
    #region MenuItemIndexVerificationDescriptor class
    [DataContract(Name = "MenuItemIndexVerificationDescriptor")]
    [Serializable]
    public class MenuItemIndexVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {

        /// <summary>
        /// Stays 0 when the descriptor is built through the parameterless constructor.
        /// </summary>
        int index = 0;
        string text;

        /// <summary>
        /// Registers no control type, unlike the constructor that takes an element.
        /// </summary>
        public MenuItemIndexVerificationDescriptor() { }

        /// <summary>
        /// Stores the expected index and the item text, then registers the menu item control type
        /// under ControlName.
        /// </summary>
        public MenuItemIndexVerificationDescriptor(Element item, int index, string text)
            : base("RadMenuItem", item)
        {
            this.index = index;
            this.text = text;
            TargetsCustomControlTypes.Add(this.ControlName, typeof(RadMenuItemHtmlControl));
        }

        [Category("Behavior")]
        [Description("The menu item text.")]
        [DataDriven]
        [DataMember(Name="ItemText")]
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


        [Description("The menu item index.")]
        [DataMember(Name="ItemIndex")]
        [DataDriven]
        [Category("Behavior")]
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
                // For example, text Open, IsNot and index 2 give "item 'Open' index is not '2' ",
                // with a trailing space.
                return string.Format("item '{0}' index {1} '{2}' ",
                    ItemText, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", ItemIndex);
            }
        }

        /// <summary>
        /// Fails when Is is chosen and the indices differ, or IsNot is chosen and they match. For
        /// example, IsNot with ItemIndex 2 fails only if the live index is 2.
        /// </summary>
        public override void Verify( Browser targetBrowser )
        {
            // Get target control from html control element
            var verificationTarget = ControlElement.As<RadMenuItemHtmlControl>( );

            // Get the actual indexer
            var actualIndex = verificationTarget.Index;

            // Verify index
            if (IsOrIsNot == SimpleBooleanLogic.Is ? actualIndex != ItemIndex : actualIndex == ItemIndex)
            {
                // The expected field reads "2" for Is and "not 2" for IsNot with index 2; the
                // actual field is the live index.
                string message = string.Format("Menu item '{0}' index verification failed", ItemText);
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

            // This fixed message leaves out the item text, unlike the message Verify builds.
            string errorMessage = "Menu item index verification failed";

            // Generated code reads Index from the item control and compares it with ItemIndex,
            // using the Is flag to pick equality or inequality.
            ToCode(
                errorMessage,                                 // Failure exception message
                typeof(RadMenuItemHtmlControl), // Startup HtmlControlType
                "Index",                 // Control property to gather from startup control before verification
                this.ItemIndex,                                    // Expected value of the property above
                this.IsOrIsNot == SimpleBooleanLogic.Is            // Is or IsNot operations
                );
        }

        #endregion

    }
    #endregion
}
