/*
 * Wraps an editor's mode-switch link, an a element whose class contains "rade_mode_". Both
 * constructors build that locator. When an element is assigned and passes validation, the command
 * name is taken from its class attribute. IsSelected reads the same attribute live each time it is
 * asked.
 */
using System;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.RadEditor
{
    public class RadEditorModeCommandHtmlControl : HtmlContainerControl
    {
        #region Fields

        private FindParam locator;

        /// <summary>
        /// Stays null until AssignElement gets an element that passes ValidateControl.
        /// </summary>
        private string commandName;

        #endregion //Fields

        #region Contructors

        public RadEditorModeCommandHtmlControl()
        {
            this.InitializeLocator();
        }

        public RadEditorModeCommandHtmlControl(Element element) : base(element)
        {
            this.InitializeLocator();
        }

        #endregion //Constructor

        #region Properties
        public override FindParam Locator
        {
            get { return this.locator; }
        }

        public string CommandName
        {
            get { return commandName; }
        }

        public bool IsSelected
        {
            get
            {
                string initialClassValue = this.BaseElement.GetAttributeValueOrEmpty("class");

                // Reads the attribute on each call, so the result follows the current selection,
                // not the state at assignment.
                return initialClassValue.Contains("rade_mode_selected");
            }
        }

        #endregion //Properties

        #region Methods

        public override void AssignElement(Element e)
        {
            // Assign the element
            base.AssignElement(e);
            
            if (this.ValidateControl())
            {
                // Example: class "rade_mode_html rade_mode_selected" becomes "rade_mode_html",
                // then "html". Only a selected marker preceded by a space is removed in the first
                // step.
                string initialClassValue = this.BaseElement.GetAttributeValueOrEmpty("class");

                string cleanedClassValue = initialClassValue.Replace(" rade_mode_selected", string.Empty);

                commandName = cleanedClassValue.Replace("rade_mode_", string.Empty);
            }
        }

        private void InitializeLocator()
        {
            // Matches any class that contains "rade_mode_", on a tags only.
            this.locator = new FindParam(new string[] { "class=~rade_mode_" });

            this.locator.TagName = "a";
        }

        #endregion //Methods
    }
}
