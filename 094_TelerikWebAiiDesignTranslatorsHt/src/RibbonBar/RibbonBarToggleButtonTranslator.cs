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
    /// Translator for RadRibbonBarToggleButton
    /// </summary>
    public class RibbonBarToggleButtonTranslator : RadControlLocator, IVerificationProvider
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
                    // The substring rrbButton matches any ribbon button anchor, so the span
                    // constraint below decides that the element is a toggle button.
                    HtmlFindExpression find = new HtmlFindExpression(new string[] { "class=~rrbButton", "tagname=a" });

                    // The exact span class "rrbButtonMid rrbToggleButton" differs from the plain
                    // button locator's span value of rrbButtonMid alone.
                    HierarchyConstraint child = new HierarchyConstraint(new HtmlFindExpression(new string[] { "class=rrbButtonMid rrbToggleButton", "tagname=span" }), 1);
                    find.AddHierarchyConstraint(child);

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
                // Toggle buttons are located only under a ribbon group.
                return new Type[] { typeof(RibbonBarGroupTranslator)};
            }
        }

        /// <summary>
        /// Control type
        /// </summary>
        public override Type ControlType
        {
            get
            {
                return typeof(RadRibbonBarToggleButton);
            }
        }

        /// <summary>
        /// Action types
        /// </summary>
        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[] { typeof(RibbonBarButtonToggleActionDescriptor) };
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

            // This is the element actually clicked, which can be a child of
            // translatorLocatorElement. Only a click on an element whose class contains "rrb" is
            // translated.
            Element sourceElement = (Element)command.Element;
            string className = sourceElement.CssClassAttributeValue;
            
            // Now try to handle the captured command...
            if (command.BrowserCommandType == BrowserCommandType.Click && className.Contains("rrb"))
            {
                RadRibbonBarToggleButton button = translatorLocatorElement.As<RadRibbonBarToggleButton>();
                // A quick access button is recorded by item index together with the true flag. Any
                // other button is recorded by item, group and tab index.
                if (button.QuickAccessEnabled)
                {
                    recordedDescriptor = new RibbonBarButtonToggleActionDescriptor(translatorLocatorElement, button.ItemIndex, true);
                }
                else
                {
                    recordedDescriptor = new RibbonBarButtonToggleActionDescriptor(translatorLocatorElement, button.ItemIndex , button.ParentGroup.GroupIndex, button.ParentTab.TabIndex);
                }

                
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
            // A toggle button adds the toggled state to the text, image URL and enabled checks.
            return new Type[] { typeof(ButtonToggledVerificationDescriptor),                                
                                typeof(RibbonBarItemTextVerificationDescriptor),
                                typeof(RibbonBarItemImageUrlVerificationDescriptor),
                                typeof(ItemEnabledVerificationDescriptor)};
        }

        #endregion
    }
}
