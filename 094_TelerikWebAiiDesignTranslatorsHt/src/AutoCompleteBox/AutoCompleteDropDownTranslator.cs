namespace Telerik.WebAii.Design.Translators.Html.AutoCompleteBox
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Translation;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using System;

    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>
    /// Records suggestion picks in the popup that the autocomplete box shows as a separate div.
    /// </summary>
    public class AutoCompleteDropDownTranslator : RadControlLocator, IVerificationProvider
    {
        /// <summary>
        /// Used by WebAii for finding the control on the test-page.
        /// </summary>
        private IFindExpression[] findExpressions;

        /// <summary>
        /// Provides a default implementation that returns
        /// the same type as the one that returned in this locator's <see cref="ControlType"/>
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                // The find expression is built lazily and cached after the first read.
                if (findExpressions == null)
                {
                    // Matches the popup div by its RadAutoCompleteBoxPopup class so that clicks in
                    // the popup reach this translator and not the box translator.
                    HtmlFindExpression findExpression =
                        new HtmlFindExpression("class=~RadAutoCompleteBoxPopup RadAutoCompleteBoxPopup", "tagname=div");

                    findExpressions = new HtmlFindExpression[] { findExpression };
                }

                return findExpressions;
            }
        }

        /// <summary>
        /// Returns the type of the control that this class will manage.
        /// </summary>
        public override Type ControlType
        {
            get
            {
                return typeof(RadAutoCompleteBoxDropDown);
            }
        }

        /// <summary>
        /// TranslateCommand<br/>
        /// This method is invoked whenever a there is interaction with the element
        /// under this locator. This method allows for this locator to analyze interactions
        /// with the control, according to expected behavior and use, and decides if
        /// these interactions imply any actions to be recorded, and if so, how to record
        /// Use the "command.Element" field to determine the element that was interacted with
        /// </summary>
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            Element currentElement = (Element)command.Element;

            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                // Only clicks on a div with the racItem class count as a pick; clicks elsewhere in
                // the popup record nothing.
                if (currentElement.ElementType == ElementType.Div && currentElement.CssClassAttributeValue.Contains("racItem"))
                {
                    // The item is recorded by its index among sibling tags rather than by its
                    // text. Reordered suggestions would therefore replay a different item.
                    recordedDescriptor = new DropDownItemSelection(translatorLocatorElement, currentElement.AbsoluteSiblingTagIndex);
                    return true;
                }
                else
                {
                    return false;
                }
            }

            // Keyboard commands inside the popup are never recorded here.
            return false;
        }

        /// <summary>
        /// Get a list of all Verification types this translator can translate to. 
        /// </summary>
        /// <returns>The supported verification descriptors types.</returns>
        public Type[] GetVerifications()
        {
            // No checks are offered for the popup; checks on drop-down item count and popup
            // visibility are provided by the box translator.
            return new Type[]
                       {};
        }

        /// <summary>
        /// Returns a collection with the names of all the action types that this
        /// locator supports. This is mainly used by the action-reassigner,
        /// to weight any found translators for a specific "action-to-reassign".
        /// </summary>
        public override Type[] ControlActionTypes
        {
            get
            {
                // Returns an empty list, so no actions are claimed for this translator when
                // actions are reassigned.
                return
                    new Type[]
                        {};
            }
        }
    }
}
