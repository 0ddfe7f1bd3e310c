namespace Telerik.WebAii.Design.Translators.Html.RibbonBar
{
    using System;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Design.Translation;
    using System.Xml.Serialization;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design;

    /// <summary>
    /// Translator for RadRibbonBarTab.
    /// </summary>
    public class RibbonBarTabTranslator : RadControlLocator, IVerificationProvider
    {
        /// <summary>
        /// Built on the first read of Locators and reused afterwards, so every caller gets the same
        /// array instance.
        /// </summary>
        private IFindExpression[] findExpressions;

        /// <summary>
        /// Object model locators.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    // Tabs are list items whose class contains rrbTab. Unlike the button locators,
                    // no hierarchy constraint is added.
                    HtmlFindExpression find = new HtmlFindExpression(new string[] { "class=~rrbTab", "tagname=li" });
                    findExpressions = new HtmlFindExpression[] { find };
                }

                return findExpressions;
            }
        }
        
        /// <summary>
        /// Parent Locators
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                // A tab is located only under the ribbon bar itself.
                return new Type[] { typeof(RibbonBarTranslator) };
            }
        }

        /// <summary>
        /// Control type
        /// </summary>
        public override Type ControlType
        {
            get
            {
                return typeof(RadRibbonBarTab);
            }
        }
        
        /// <summary>
        /// Action types
        /// </summary>
        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[] { typeof(RibbonBarTabClickActionDescriptor) };
            }
        }

        /// <summary>
		/// Translates the HTML command into a designer acceptable command.
		/// </summary>
		/// <param name="translatorLocatorElement">Represents a <see cref="ArtOfTest.WebAii.ObjectModel.Element"/> already found and filtered to be of the current Translator's type
		/// that was the source of interaction with a browser click for example.</param>
		/// <param name="command">Raw command information from the browser that we can use to generate designer acceptable AND code time acceptable commands.</param>
		/// <param name="recordedDescriptor">An <see cref="ActionDescriptor"/> provided by a developer than can be perfromed at both design and code time.</param>
		/// <returns>True if the command was translated, false if this translator could
		/// not translate the [command] that was passed.</returns>
		public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            // This is the element actually clicked, possibly a child of the tab's list item. Its
            // class must contain "rrb" for the click to be recorded.
            Element sourceElement = (Element)command.Element;
            
            // Now try to handle the captured command...
            if (command.BrowserCommandType == BrowserCommandType.Click && sourceElement.CssClassAttributeValue.Contains("rrb"))
            {
                RadRibbonBarTab tab = translatorLocatorElement.As<RadRibbonBarTab>();
                // The step stores the clicked element's preserved inner text, so the tab is named
                // by its text. A click on a child element supplies that child's text.
                recordedDescriptor = new RibbonBarTabClickActionDescriptor(translatorLocatorElement, sourceElement.GetPreservedInnerText(true));
                return true;
            }

            // else not handled
            return false;
        }

        #region IVerificationProvider Members

        /// <summary>
        /// Returns an array if types that inherit from VerificationDescriptor.
        /// </summary>
        /// <returns>Array of types that inherit from VerifictionDescriptor.</returns>
        public Type[] GetVerifications()
        {
            // The checks offered are the selected state and the group count of the tab.
            return new Type[] {typeof(RibbonBarTabSelectedVerificationDescriptor),
                               typeof(RibbonBarTabGroupCountVerificationDescriptor)};
        }

        #endregion
    }
}
