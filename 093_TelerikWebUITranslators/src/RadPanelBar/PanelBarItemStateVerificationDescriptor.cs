/*
 * Verifies that a panel bar item is or is not in one chosen state: enabled, expanded, selected,
 * focused or visible. Verify reads the matching boolean from the live item control and compares it
 * with the Is or IsNot choice. ToCode emits the same check and uses the state's enum name as the
 * property to read. Text doubles as a retargeting key: replacing a non-empty text with a different
 * one looks up the item with the new text at the same level and moves ControlElement to it.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Exceptions;
using System.Runtime.Serialization;


namespace Telerik.Web.UI.Translators.RadPanelBar
{

    #region PanelBarItemStateVerificationDescriptor class

    [DataContract(Name = "PanelBarItemStateVerificationDescriptor")]
    [Serializable]
	[RuleEditor( "PanelBarItem State", typeof( PanelBarItemStateVerificationRuleEditor ) )]
    public class PanelBarItemStateVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {

        string itemText;
        PanelBarItemState itemState;

        /// <summary>
        /// Registers the item control type under ControlName even when no element is given.
        /// </summary>
        public PanelBarItemStateVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadPanelBarItemHtmlControl));
        }

        public PanelBarItemStateVerificationDescriptor(Element item, PanelBarItemState type, bool value, string text)
            : base("RadPanelBarItem", item)
        {
            itemState = type;
            itemText = text;
            // true expects the chosen state to hold; false expects it not to.
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadPanelBarItemHtmlControl));
        }

        [Category("Behavior")]
        [Description("Gets or sets the checked value to verify.")]
        [DataDriven]
        [DataMember(Name="Text")]
        [ReadOnly(true)]
        public string Text
        {
            get
            {
                return itemText;
            }
            set
            {
                // Retargeting only follows when an earlier non-empty text is replaced by a
                // different one. A first assignment from null or empty, or the same text again,
                // just raises the notification.
                string oldValue = this.itemText;
                this.itemText = value;
                OnPropertyChanged("Text", !string.IsNullOrEmpty(oldValue) && oldValue != this.itemText);
            }
        }


        [Category("Behavior")]
        [Description("Get or set the item state to validate.")]
        [DataMember(Name="State")]
        public PanelBarItemState State
        {
            get
            {
                return this.itemState;
            }
            set
            {
                this.itemState = value;
                OnPropertyChanged("State");
            }
        }

        protected override string Description
        {
            get
            {
                // For example, text Reports, Is and Expanded give "'Reports' is 'Expanded'".
                return string.Format("'{0}' {1} '{2}'",
                    Text,
                    IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not",
                    State.ToString());
            }
        }

        public override void Verify( Browser targetBrowser )
        {
            // get actual
            // Get handle to the html control
            var target = ControlElement.As<RadPanelBarItemHtmlControl>( );

            // Stays false for a state the switch does not list, so such a state passes under IsNot
            // and fails under Is.
            bool actualValue = false;
            switch ( State )
            {
                case PanelBarItemState.Enabled:
                    actualValue = target.Enabled;
                    break;
                case PanelBarItemState.Expanded:
                    actualValue = target.Expanded;
                    break;
                case PanelBarItemState.Selected:
                    actualValue = target.Selected;
                    break;
                case PanelBarItemState.Focused:
                    actualValue = target.Focused;
                    break;
                case PanelBarItemState.Visible:
                    actualValue = target.Visible;
                    break;
            }

            // Is maps to true and IsNot to false.
            bool expectedValue = IsOrIsNot == SimpleBooleanLogic.Is ? true : false;

            // Verify state
            if (expectedValue != actualValue)
            {
                // For example, "RadPanelBar item 'Reports' state 'Expanded' verification failed",
                // with the expected and actual booleans passed alongside.
                string message = string.Format("RadPanelBar item '{0}' state '{1}' verification failed", Text, State);

                throw new VerificationException(targetBrowser, 
                this, message, 
                expectedValue.ToString(), actualValue.ToString() );
            }
        }

        public override void ToCode()
        {
            base.ToCode();

            string errorMessage = string.Format("RadPanelBar item '{0}' state '{1}' verification failed", Text, State);

            // Passing the enum name as the property name means each state must match a boolean
            // property of the item control; for example, Selected reads Selected.
            ToCode(
                errorMessage,                                 // Failure exception message
                typeof(RadPanelBarItemHtmlControl), // Startup HtmlControlType
                this.State.ToString(),                        // Control property to gather from startup control before verification
                IsOrIsNot == SimpleBooleanLogic.Is            // Expected value of the property above
                );
        }

        #region IVerificationProvider Members

        /// <summary>
        /// Builds a new array of four quick tasks on each call.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ItemFocusedQuickTask(),
                new ItemOpenedQuickTask(), new ItemEnabledQuickTask(),
            new ItemSelectedQuickTask() };
        }

        #endregion

		/// <summary>
		/// Looks up the item carrying newText at the same level. A top-level item (Level 0) is
		/// searched from the parent panel bar, and a nested item from its parent item. The found
		/// item's base element replaces ControlElement, so later Verify and ToCode calls target it.
		/// </summary>
		public void UpdateElement( string newText )
		{
			RadPanelBarItemHtmlControl selectedItem = ControlElement.As<RadPanelBarItemHtmlControl>();
			RadPanelBarHtmlControl parentPanel = selectedItem.Parent<RadPanelBarHtmlControl>();
			RadPanelBarItemHtmlControl updateItem = ( selectedItem.Level == 0 ) ? parentPanel.FindItemByText( newText ) : selectedItem.Parent<RadPanelBarItemHtmlControl>().FindItemByText( newText );

			ControlElement = updateItem.BaseElement;
		}

        /// <summary>
        /// Used by the Text setter. The plain notification is raised first, then the element is
        /// retargeted only for Text and only when elementChange is set.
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
