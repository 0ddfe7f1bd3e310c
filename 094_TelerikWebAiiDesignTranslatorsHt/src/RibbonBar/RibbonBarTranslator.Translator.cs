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
    /// Translator for RadRibbonBar.
    /// </summary>
    public class RibbonBarTranslator : RadControlLocator, IVerificationProvider
    {
        private IFindExpression[] findExpressions;

        /// <summary>
        /// Object model locators.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                // Built on the first read of Locators and reused afterwards.
                if (findExpressions == null)
                {
                    // Matches the bar's outer div by the RadRibbonBar class substring. This
                    // translator has no ParentLocators override, and the tab and group translators
                    // name it as their parent.
                    HtmlFindExpression find = new HtmlFindExpression(new string[] { "class=~RadRibbonBar", "tagname=div" });
                    findExpressions = new HtmlFindExpression[] { find };
                }

                return findExpressions;
            }
        }                

        /// <summary>
        /// Control type
        /// </summary>
        public override Type ControlType
        {
            get
            {
                return typeof(RadRibbonBar);
            }
        }

        /// <summary>
        /// Action types
        /// </summary>
        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[] { typeof(QATMenuClickActionDescriptor), typeof(RibbonBarToggleActionDescriptor)};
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

            // Two kinds of click are told apart by element type and class: an anchor for the quick
            // access menu, and a span for the minimize handle.
            Element sourceElement = (Element)command.Element;
            
            // Now try to handle the captured command...
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                // Capture / track expand
                if (sourceElement.ElementType == ElementType.Anchor && sourceElement.CssClassAttributeValue.Contains("rrbQatButton"))
                {
                    // An anchor whose class contains rrbQatButton is recorded as a quick access
                    // menu click against the bar element.
                    RadRibbonBar ribbonBar = translatorLocatorElement.As<RadRibbonBar>();
                    bool opened = ribbonBar.QATMenuOpened;                    
                    recordedDescriptor = new QATMenuClickActionDescriptor(translatorLocatorElement);
                    return true;
                }
                else if (sourceElement.ElementType == ElementType.Span && sourceElement.CssClassAttributeValue.Contains("rrbToggleHandle"))
                {
                    RadRibbonBar ribbonBar = translatorLocatorElement.As<RadRibbonBar>();
                    // Minimized is read while the click is translated and handed to the step, so
                    // the step carries the state seen at that moment.
                    bool oldMinimized = ribbonBar.Minimized;                    
                    recordedDescriptor = new RibbonBarToggleActionDescriptor(translatorLocatorElement, oldMinimized);
                    return true;
                }
                
                // Any other click inside the bar is not translated by this translator.
                return false;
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
            // These are checks on the bar as a whole: tab count, quick access toolbar, customize
            // menu, contextual tabs and minimized state.
            return new Type[] {
                typeof(RibbonBarTabCountVerificationDescriptor), 
                typeof(RibbonBarEnabledQATVerificationDescriptor),
                typeof(RibbonBarQuickAccessButtonCountVerificationDescriptor),
                typeof(CustomizeQATMenuOpenedVerificationDescriptor),
                typeof(ContextualTabsEnabled),
                typeof(RibbonBarContextualTabGroupsCount),
                typeof(RibbonBarMinimizedVerificationDescriptor)};
        }

        #endregion        
    }
}
