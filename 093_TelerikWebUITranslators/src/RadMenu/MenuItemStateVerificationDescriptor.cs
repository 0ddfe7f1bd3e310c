/*
 * Verifies that a menu item is or is not in one chosen state: enabled, opened, focused or visible.
 * Verify reads the matching boolean from the live item control and compares it with the Is or
 * IsNot choice. ToCode emits the same check and names the control property by the state's enum
 * name. Text also retargets the descriptor: changing it from a non-empty value to a different one
 * looks up the item with the new text at the same level and replaces ControlElement.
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
    #region MenuItemStateVerificationDescriptor class

    [DataContract(Name = "MenuItemStateVerificationDescriptor")]
    [Serializable]
	[RuleEditor( "MenuItem State", typeof( MenuItemStateVerificationRuleEditor ) )]
    public class MenuItemStateVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {

        string itemText;
        MenuItemState itemState;

        /// <summary>
        /// Unlike the index descriptor, even the parameterless constructor registers the item
        /// control type under ControlName.
        /// </summary>
        public MenuItemStateVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadMenuItemHtmlControl));
        }

        public MenuItemStateVerificationDescriptor(Element item, MenuItemState type, bool value, string text)
            : base("RadMenuItem", item)
        {
            itemState = type;
            itemText = text;
            // true expects the state to hold; false expects it not to.
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadMenuItemHtmlControl));
        }

        [DataDriven]
        [DataMember(Name="Text")]
        [Category("Behavior")]
        [Description("The menu item text.")]
        [ReadOnly(true)]
        public string Text
        {
            get
            {
                return itemText;
            }
            set
            {
                // Retargeting happens only when an earlier non-empty text is replaced by a
                // different one. A first assignment from null or empty, or setting the same text
                // again, only raises the notification.
                string oldValue = this.itemText;
                this.itemText = value;
                OnPropertyChanged("Text", !string.IsNullOrEmpty(oldValue) && oldValue != this.itemText);
            }
        }


        [Category("Behavior")]
        [Description("Menu item state to validate.")]
        [DataMember(Name="State")]
        public MenuItemState State
        {
            get
            {
                return this.itemState;
            }
            set
            {
                this.itemState = value;
                OnPropertyChanged("ItemState");
            }
        }

        protected override string Description
        {
            get
            {
                // For example, text Save, IsNot and Enabled give "'Save' is not 'Enabled'".
                return string.Format("'{0}' {1} '{2}'",
                    Text, 
                    IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not",
                    State.ToString());
            }
        }

        public override void Verify( Browser targetBrowser )
        {
            // Get target control from html control element
            var target = ControlElement.As<RadMenuItemHtmlControl>( );

            // Stays false for any state the switch does not list, so such a state passes under
            // IsNot and fails under Is.
            bool actualValue = false;
            switch ( State )
            {
                case MenuItemState.Enabled:
                    actualValue = target.Enabled;
                    break;
                case MenuItemState.Opened:
                    actualValue = target.Opened;
                    break;
                case MenuItemState.Focused:
                    actualValue = target.Focused;
                    break;
                case MenuItemState.Visible:
                    actualValue = target.Visible;
                    break;
            }

            bool expectedValue = IsOrIsNot == SimpleBooleanLogic.Is;

            // Verify state
            if (expectedValue != actualValue)
            {
                // The failure message names both the item text and the state, e.g. "RadMenuItem
                // 'Save' 'Enabled' verification failed".
                string message = string.Format("RadMenuItem '{0}' '{1}' verification failed", Text, State);

                throw new VerificationException(targetBrowser, 
                    this, message, 
                    expectedValue.ToString( ) ,
                    actualValue.ToString( ) );
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            // A new array of three quick tasks is built on each call.
            return new IQuickTask[] { new ItemFocusedQuickTask(), new ItemOpenedQuickTask(), new ItemEnabledQuickTask() };
        }

        public override void ToCode()
        {
            base.ToCode();

            string errorMessage = string.Format("RadMenuItem '{0}' '{1}' verification failed", Text, State);

            // The state's enum name is passed as the property name, so each state must match a
            // boolean property of the item control; for example, Opened reads Opened.
            ToCode(
                errorMessage,                                 // Failure exception message
                typeof(RadMenuItemHtmlControl), // Startup HtmlControlType
                State.ToString(),                     // Control property to gather from startup control before verification
                IsOrIsNot == SimpleBooleanLogic.Is            // Expected value of the property above
                );
        }

		/// <summary>
		/// Looks up the item carrying newText at the same level. A top-level item (Level 0) is
		/// searched from the parent menu, and a nested item from its parent item. The found item's
		/// base element then replaces ControlElement, so later Verify and ToCode calls target it.
		/// </summary>
		public void UpdateElement( string newText )
		{
			RadMenuItemHtmlControl selectedItem = ControlElement.As<RadMenuItemHtmlControl>();
			RadMenuHtmlControl parentMenu = selectedItem.Parent<RadMenuHtmlControl>();
			RadMenuItemHtmlControl updateItem = ( selectedItem.Level == 0 ) ? parentMenu.FindItemByText( newText ) : selectedItem.Parent<RadMenuItemHtmlControl>().FindItemByText( newText );

			ControlElement = updateItem.BaseElement;
		}

        /// <summary>
        /// Used by the Text setter. It raises the normal notification first, then retargets only
        /// for Text and only when elementChange is set.
        /// </summary>
        private void OnPropertyChanged(string propertyName, bool elementChange)
        {
            base.OnPropertyChanged(propertyName);
            if ("Text".Equals(propertyName))
            {
                if (elementChange)
                {
                    UpdateElement(Text);
                }
            }
        }
    }

    #endregion
}
