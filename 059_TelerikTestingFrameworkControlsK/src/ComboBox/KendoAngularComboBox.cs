using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI.Angular.Input;

namespace Telerik.TestingFramework.Controls.KendoUI.Angular.ComboBox
{
    /// <summary>
    /// Wraps a kendo-combobox element; the inner input and the toggle button are located only after
    /// AssignElement validates the control, so both stay null until then.
    /// </summary>
    public class KendoAngularComboBox : KendoAngularInput
    {
        /// <summary>
        /// Toggle button HtmlControl
        /// </summary>
        private HtmlControl toggleButton;

        /// <summary>
        /// Default constructor
        /// </summary>
        public KendoAngularComboBox() { }

        /// <summary>
        /// Constructs control from element
        /// </summary>
        /// <param name="element">Element</param>
        public KendoAngularComboBox(Element element) : base(element) { }

        /// <summary>
        /// Get the text value of the combobox
        /// </summary>
        /// <returns>Text value of the combobox</returns>
        public override string Text
        {
            get
            {
                return GetText();
            }
            set
            {
                // The setter writes through inputElement without a null check, so setting Text
                // before a validated element is assigned throws.
                this.OwnerBrowser.Actions.SetText(inputElement.BaseElement, value);
                // Change is raised after the text is written so the widget sees the new value,
                // then focus loss lets it commit the value as a user leaving the field would.
                this.OwnerBrowser.Actions.InvokeEvent(inputElement.BaseElement, ScriptEventType.OnChange);
                this.OwnerBrowser.Actions.InvokeEvent(inputElement.BaseElement, ScriptEventType.OnFocusLost);
            }
        }

        /// <summary>
        /// Get the placeholder value of the combobox
        /// </summary>
        /// <returns>Placeholder value of the combobox</returns>
        public string Placeholder
        {
            // Missing input or missing attribute both yield an empty string, never null.
            get { return inputElement?.GetValue<string>("getAttribute('placeholder')", String.Empty) ?? String.Empty; }
        }

        /// <summary>
        /// Check if the combobox is expanded
        /// </summary>
        public bool IsExpanded
        {
            // Reads aria-expanded from the input; with no input assigned this reports collapsed
            // rather than throwing.
            get { return inputElement?.GetValue<bool>("getAttribute('aria-expanded')", false) ?? false; }
        }

        /// <summary>
        /// Toggles the drop down list by clicking on the toggle button
        /// </summary>
        /// <param name="simulateRealClick">If set to TRUE, instead of invoking Click event on the toggle button, <br>
        /// <see cref="HtmlControl.MouseClick"/> will be invoked</br> <br/>
        /// For Kendo ComboBox, by design, the drop down list may not be expanded using Click event, because it is a mouse event <br>
        /// Setting this parameter to true ensures that the drop down list will be expanded</br></param>
        public void ToggleList(bool simulateRealClick=false)
        {
            // A real mouse click is needed when the widget ignores a scripted click event; with no
            // toggle button found both paths do nothing.
            if(simulateRealClick)
            {
                toggleButton?.MouseClick();
                return;
            }
            toggleButton?.Click();
        }

        /// <summary>
        /// Performs a clear using the clear value X element for Kendo ComboBox
        /// </summary>
        public void ClearValueViaClearButton()
        {
            // Runs in the page; when no element with the clear class exists the script does
            // nothing, so calling this on an empty combobox is harmless.
            this.OwnerBrowser.Actions.InvokeScript(string.Format(@"var clearButton = {0}.getElementsByClassName('k-clear-value')[0]; if (clearButton) {{clearButton.click();}}", this.ClientSideLocator));
        }

        /// <summary>
        /// Assigns element
        /// </summary>
        /// <param name="element">Element</param>
        public override void AssignElement(Element element)
        {
            base.AssignElement(element);

            // Validate discovered control
            if(ValidateControl())
            {
                // The components version decides which class names locate the input and toggle
                // button; versions below R32021 use the first set, all others the R32021
                // set.
                if (this.TelerikComponentsVersion < TelerikComponentsVersion.R32021)
                {
                    // Assign input element
                    this.inputElement = Find.ByExpression<HtmlInputText>("class=~" + KendoAngularComboBoxConstants.CssInputClass);

                    // Assign toggle button
                    toggleButton = Find.ByExpression<HtmlControl>("class=~" + KendoAngularComboBoxConstants.CssToggleButtonClass);
                }
                else
                {
                    // Assign input element
                    this.inputElement = Find.ByExpression<HtmlInputText>("class=~" + KendoAngularComboBoxConstants.R32021CssInputClass);

                    // Assign toggle button
                    toggleButton = Find.ByExpression<HtmlControl>("class=~" + KendoAngularComboBoxConstants.R32021CssToggleButtonClass);
                }
            }
        }

        /// <summary>
        /// Initialize find expression
        /// </summary>
        protected override void InitializeMatchExpression()
        {
            // Get the basic find expression for the Kendo Angular Combo Box
            matchExpression = new HtmlFindExpression(KendoAngularComboBoxConstants.ElementFindExpression);
        }
    }
}
