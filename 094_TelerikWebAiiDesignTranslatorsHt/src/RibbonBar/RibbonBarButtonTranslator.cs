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
    /// Translator for RadRibbonBarButton
    /// </summary>
    public class RibbonBarButtonTranslator : RadControlLocator, IVerificationProvider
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
                    // This is the same anchor substring the toggle locator uses, so only the span
                    // constraint below tells the two kinds apart.
                    HtmlFindExpression find = new HtmlFindExpression(new string[] { "class=~rrbButton", "tagname=a" });

                    // The span class must equal rrbButtonMid exactly. The split and toggle spans
                    // carry a second class, so they do not match here.
                    HierarchyConstraint child = new HierarchyConstraint(new HtmlFindExpression(new string[] { "class=rrbButtonMid", "tagname=span" }), 1);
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
                return typeof(RadRibbonBarButton);
            }
        }

        /// <summary>
        /// Action types
        /// </summary>
        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[] { typeof(RibbonBarButtonClickActionDescriptor) };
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

            // This is the element actually clicked, possibly a child of translatorLocatorElement.
            // Clicks are translated only when its class contains "rrb".
            Element sourceElement = (Element)command.Element;
            string className = sourceElement.CssClassAttributeValue;
            
            // Now try to handle the captured command...
            if (command.BrowserCommandType == BrowserCommandType.Click && className.Contains("rrb"))
            {
                RadRibbonBarButton button = translatorLocatorElement.As<RadRibbonBarButton>();
                // A quick access button is recorded by item index only. Any other button carries
                // item, group and tab indices so the step can name its full position.
                if (button.QuickAccessEnabled)
                {
                    recordedDescriptor = new RibbonBarButtonClickActionDescriptor(translatorLocatorElement, button.ItemIndex);
                }
                else
                {
                    recordedDescriptor = new RibbonBarButtonClickActionDescriptor(translatorLocatorElement, button.ItemIndex , button.ParentGroup.GroupIndex, button.ParentTab.TabIndex);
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
            // The checks offered are text, image URL and enabled state. Opened and toggled checks
            // belong to the split and toggle translators.
            return new Type[] { typeof(RibbonBarItemTextVerificationDescriptor), 
                                typeof(RibbonBarItemImageUrlVerificationDescriptor),
                                typeof(ItemEnabledVerificationDescriptor)};
        }

        #endregion
    }
}
