namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    using System;

    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.Translation;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Translation;
    using ArtOfTest.WebAii.ObjectModel;

    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>
    /// Translator for the GridFilterItem.
    /// </summary>
    public class GridFilterItemTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        #region Fields

        private IFindExpression[] findExpressions;

        #endregion

        #region Properties

        /// <summary>
        /// Gets and sets the RadControls Locators used to locate the element
        /// at run time
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    // Matches a tr whose class includes rgFilterRow.
                    HtmlFindExpression trFind = new HtmlFindExpression("class=~rgFilterRow", "tagname=tr");

                    this.findExpressions = new[]
                                           {
                                               trFind
                                           };
                }

                return this.findExpressions;
            }
        }

        /// <summary>
        /// Parent Locator types
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                return new Type[] { typeof(GridTranslator) };
            }
        }

        /// <summary>
        /// Returns the control type the Control Locator this
        /// translator is tight to.
        /// </summary>
        public override Type ControlType
        {
            get { return typeof(GridFilterItem); }
        }

        #endregion

        #region Public Methods

        #region Properties

        /// <summary>
        /// Returns the RadControl/HtmlControl action types the ControlLocator can execute.
        /// </summary>
        public override Type[] ControlActionTypes
        {
            get
            {
                return new[] { typeof(FilterMenuPopupAction) };
            }
        }
        #endregion

        /// <summary>
        /// Install translation actions in case the captured command does not need translation. 
        /// </summary>
        /// <param name="translatorLocatorElement">The expanded locator element.</param>
        /// <param name="command">The captured command.</param>
        /// <param name="recordedDescriptor">The out descriptor</param>
        /// <returns>True or false based upon if the translation is done or not</returns>
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            Element element = (Element)command.Element;

            ElementType elementType = element.ElementType;

            if (command.BrowserCommandType == BrowserCommandType.Click )
            {
                if (elementType == ElementType.Input)
                {
                    string id = element.IdAttributeValue;
                    string cssClass = element.CssClassAttributeValue;

                    // Only an input with exactly the "rgFilter" class opens the filter menu; other
                    // inputs in the filter row are ignored.
                    if (cssClass.Equals("rgFilter"))
                    {
                        // The column index is the cell position of the button's parent cell within
                        // the filter row.
                        int columnIndex = element.Parent.As<HtmlTableCell>().CellIndex;

                        string[] splitter = { "Filter_" };
                        // The text after the first "Filter_" is used as the column name, for
                        // example "Grid1_Filter_Price" gives "Price". If the id lacks "Filter_" or
                        // nothing follows it, the array has a single entry and reading index 1
                        // throws.
                        string[] splitItem = id.Split(splitter, 2, StringSplitOptions.RemoveEmptyEntries);

                        recordedDescriptor = new FilterMenuPopupAction(translatorLocatorElement, splitItem[1], columnIndex);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Gets verifications.
        /// </summary>
        /// <returns>
        /// Returns list of all verification offered for this element.
        /// </returns>
        public Type[] GetVerifications()
        {
            // The filter row offers no verifications.
            return new Type[] { };
        }
        #endregion
    }
}
