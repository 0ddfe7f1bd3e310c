using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI.Angular.Input;

namespace Telerik.TestingFramework.Controls.KendoUI.Angular.AutoComplete
{
    /// <summary>
    /// Wraps a kendo-autocomplete element; unlike the combobox it has no toggle button, so only the
    /// input is located.
    /// </summary>
    public class KendoAngularAutoComplete : KendoAngularInput
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public KendoAngularAutoComplete() { }

        /// <summary>
        /// Constructs control from element
        /// </summary>
        /// <param name="element">Element</param>
        public KendoAngularAutoComplete(Element element) : base(element) { }

        /// <summary>
        /// Get the text value of the Autocomplete
        /// </summary>
        /// <returns>Text value of the Autocomplete</returns>
        public override string Text
        {
            get
            {
                return GetText();
            }
            set
            {
                // Throws if no input was assigned, since inputElement is used without a null
                // check.
                this.OwnerBrowser.Actions.SetText(inputElement.BaseElement, value);
                // Change then focus loss, in that order, so the widget reacts to the typed value
                // and then commits it.
                this.OwnerBrowser.Actions.InvokeEvent(inputElement.BaseElement, ScriptEventType.OnChange);
                this.OwnerBrowser.Actions.InvokeEvent(inputElement.BaseElement, ScriptEventType.OnFocusLost);
            }
        }

        /// <summary>
        /// Get the placeholder value of the Autocomplete
        /// </summary>
        /// <returns>Placeholder value of the Autocomplete</returns>
        public string Placeholder
        {
            // Returns an empty string, never null, when the input or its placeholder attribute is
            // absent.
            get { return inputElement?.GetValue<string>("getAttribute('placeholder')", String.Empty) ?? String.Empty; }
        }

        /// <summary>
        /// Check if the Autocomplete is expanded
        /// </summary>
        public bool IsExpanded
        {
            // Reports collapsed when no input is assigned.
            get { return inputElement?.GetValue<bool>("getAttribute('aria-expanded')", false) ?? false; }
        }

        /// <summary>
        /// Performs a clear using the clear value X element for Kendo Autocomplete
        /// </summary>
        public void ClearValueViaClearButton()
        {
            // The script clicks only the first clear button inside this control and is a no-op
            // when none is rendered.
            this.OwnerBrowser.Actions.InvokeScript(string.Format(@"var clearButton = {0}.getElementsByClassName('k-clear-value')[0]; if (clearButton) {{clearButton.click();}}", this.ClientSideLocator));
        }

        /// <summary>
        /// Assigns element
        /// </summary>
        /// <param name="element">Element</param>
        public override void AssignElement(Element element)
        {
            // The input is looked up only after the base assigns the element and the control
            // validates; otherwise inputElement keeps its prior value.
            base.AssignElement(element);

            // Validate discovered control
            if(ValidateControl())
            {
                // Assign input element
                this.inputElement = Find.ByExpression<HtmlInputText>("class=~" + KendoAngularAutoCompleteConstants.CssInputClass);
            }
        }

        /// <summary>
        /// Initialize find expression
        /// </summary>
        protected override void InitializeMatchExpression()
        {
            // Get the basic find expression for the Kendo Angular Autocomplete
            matchExpression = new HtmlFindExpression(KendoAngularAutoCompleteConstants.ElementFindExpression);
        }
    }
}
