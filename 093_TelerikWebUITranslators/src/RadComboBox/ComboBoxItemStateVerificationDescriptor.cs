/*
 * Describes a serializable check that a combo box item is, or is not, in one of four states:
 * Selected, Highlighted, Enabled or Visible. Verify reads the matching boolean from the item
 * control and compares it with the value IsOrIsNot implies. ToCode emits the same check and uses
 * the state name as the property name. Changing Text through its setter can move ControlElement to
 * another element with that content, searched for under the current element's grandparent.
 */
using System;
using System.ComponentModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Exceptions;
using Telerik.Web.UI.Translators.Common;
using System.Runtime.Serialization;

namespace Telerik.Web.UI.Translators.RadComboBox
{
    [Serializable()]
    [DataContract(Name = "ComboBoxItemStateVerificationDescriptor")]
    [RuleEditor("ComboBoxItem State", typeof(ComboBoxItemStateVerificationRuleEditor))]
    public class ComboBoxItemStateVerificationDescriptor
        :
        IsOrIsNotVerificationDescriptor
    {
        #region Fields

        private string itemText;

        private ComboBoxItemState itemState;

        #endregion

        #region Constructors

        /// <summary>
        /// Unlike the index descriptor's parameterless constructor, this one still registers the
        /// item control type.
        /// </summary>
        public ComboBoxItemStateVerificationDescriptor()
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadComboBoxItemHtmlControl));
        }

        public ComboBoxItemStateVerificationDescriptor(Element item, string text, ComboBoxItemState state, bool value)
            :
            base("RadComboBoxItem", item)
        {
            this.itemText = text;

            this.itemState = state;

            // Turns the boolean into the relation. True means the item must be in the state; false
            // means it must not be.
            this.IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;

            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadComboBoxItemHtmlControl));
        }

        #endregion

        #region Properties

        [DataMember(Name = "text")]
        [Category("Behavior")]
        [Description("Get or set the text to validate.")]
        [ReadOnly(true)]
        [DataDriven]
        public string Text
        {
            get
            {
                return this.itemText;
            }

            set
            {
                // Keeps the previous text so a real change can be told apart from the first
                // assignment.
                string oldValue = this.itemText;

                this.itemText = value;

                // The element is located again only when a non-empty text is replaced by a
                // different one. Setting a null or empty text, or the same text again, only raises
                // the change notification.
                this.OnPropertyChanged("Text", !string.IsNullOrEmpty(oldValue) && oldValue != this.itemText);
            }
        }

        [DataMember(Name = "State")]
        [Category("Behavior")]
        [Description("Get or set the item state to validate.")]
        public ComboBoxItemState State
        {
            get
            {
                return this.itemState;
            }

            set
            {
                this.itemState = value;

                this.OnPropertyChanged("State");
            }
        }

        protected override string Description
        {
            get
            {
                // Example: "'Apple' is not 'Enabled'".
                return string.Format("'{0}' {1} '{2}'", Text, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", State.ToString());
            }
        }

        #endregion

        #region Methods

        public override void Verify(Browser targetBrowser)
        {
            RadComboBoxItemHtmlControl itemControl = ControlElement.As<RadComboBoxItemHtmlControl>();

            // Stays false if State matches no case. Is then fails and IsNot passes.
            bool actualValue = false;

            switch (this.State)
            {
                case ComboBoxItemState.Selected:
                    {
                        actualValue = itemControl.Selected;
                        break;
                    }

                case ComboBoxItemState.Highlighted:
                    {
                        actualValue = itemControl.Highlighted;
                        break;
                    }

                case ComboBoxItemState.Enabled:
                    {
                        actualValue = itemControl.Enabled;
                        break;
                    }

                case ComboBoxItemState.Visible:
                    {
                        actualValue = itemControl.Visible;
                        break;
                    }
            }

            // Is expects true and IsNot expects false, and any difference from the live flag
            // fails. Example: Enabled with IsNot fails when the item is enabled.
            bool expectedValue = IsOrIsNot == SimpleBooleanLogic.Is;

            bool failed = actualValue != expectedValue;

            if (failed)
            {
                string message = string.Format("RadComboBox item '{0}' state '{1}' verification failed", Text, State);

                // Expected and actual values are reported as "True" or "False".
                throw new VerificationException(targetBrowser,
                                                this,
                                                message,
                                                expectedValue.ToString(),
                                                actualValue.ToString());
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ItemEnabledQuickTask(), new ItemSelectedQuickTask() };
        }

        public override void ToCode()
        {
            base.ToCode();

            string message = string.Format("RadComboBox item '{0}' state '{1}' verification failed", Text, State);

            // State.ToString() serves as the control property name, so each state name must match
            // a boolean property of the item control, as Verify reads them by hand.
            this.ToCode(message,
                        typeof(RadComboBoxItemHtmlControl),
                        State.ToString(),
                        IsOrIsNot == SimpleBooleanLogic.Is);
        }

        /// <summary>
        /// Goes up two parents from the current element and searches that container, wrapped as a
        /// div, for an element whose content matches text. The result becomes the new target.
        /// OnPropertyChanged calls this when Text changes to a new value.
        /// </summary>
        public void UpdateElement(string text)
        {
            this.ControlElement =
                this.ControlElement.Parent.Parent.As<HtmlDiv>().Find.ByContent(text);
        }

        /// <summary>
        /// Raises the normal notification first. Then it locates the element again, but only for
        /// Text and only when elementChange is true.
        /// </summary>
        private void OnPropertyChanged(string propertyName, bool elementChange)
        {
            base.OnPropertyChanged(propertyName);

            if ("Text".Equals(propertyName))
            {
                if (elementChange)
                {
                    this.UpdateElement(this.Text);
                }
            }
        }

        #endregion
    }
}
