namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    using System;

    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.Translation;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Translation;
    using ArtOfTest.WebAii.ObjectModel;

    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>
    /// Translator for the GridFilterContextMenu.
    /// </summary>
    public class GridFilterContextMenuTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        #region Fields

        private IFindExpression[] findExpression;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Control Locators
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpression == null)
                {
                    // Matches a div whose class is exactly "rmText".
                    HtmlFindExpression radMenu = new HtmlFindExpression("class=rmText", "tagname=div");

                    this.findExpression = new[] { radMenu };
                }

                return this.findExpression;
            }
        }

        /// <summary>
        /// Control type
        /// </summary>
        public override Type ControlType
        {
            get { return typeof(RadMenu); }
        }

        #endregion

        #region Public Methods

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
            string id = element.IdAttributeValue;

            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                // Ids are matched by substring. "HCFMFilterButton" is not contained in
                // "HCFMClearFilterButton", so each id falls into only one branch.
                if (elementType == ElementType.Input && id.Contains("HCFMFilterButton"))
                {
                    recordedDescriptor = new FilterContextMenuAction(element, ContextMenuFilterAction.Filter);
                    return true;
                }
                else if (elementType == ElementType.Input && id.Contains("HCFMClearFilterButton"))
                {
                    recordedDescriptor = new FilterContextMenuAction(element, ContextMenuFilterAction.Clear);
                    return true;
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
            // This menu offers no verifications.
            return new Type[] { };
        }

        #endregion
    }
}
