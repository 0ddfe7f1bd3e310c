/*
 * Locates Kendo window widgets on a page and turns recorded clicks on their title-bar icons into
 * window actions. Locators gives a cached find expression for the window's container div.
 * TranslateCommand checks the clicked element's CSS class against four icon classes and, on a
 * match, builds an action on the located window. GetVerifications lists the window checks this
 * translator offers.
 */
namespace Telerik.TestStudio.Translators.KendoUI.Window
{
    #region Using Directives
    using System;
    using System.Linq;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.TestingFramework.Controls.KendoUI;
    using Telerik.TestStudio.Translators.KendoUI.Common;
    using Telerik.TestStudio.Translators.KendoUI.Properties;
    #endregion

    /// <summary>
    /// KendoUIWindowTranslator class
    /// </summary>
    public class KendoUIWindowTranslator : KendoUILocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Built on first use by Locators and reused after that.
        /// </summary>
        private IFindExpression[] findExpressions;

        /// <see cref="ArtOfTest.Common.Design.Extensibility.IControl.Locators"/>
        public override IFindExpression[] Locators
        {
            get
            {
                // Lazy creation means every call after the first returns the same array instance.
                if (findExpressions == null)
                {
                    // The class=~ clause matches when the class attribute contains "k-widget
                    // k-window" as written. Together with tagname=div, this finds the window's
                    // outer container.
                    HtmlFindExpression area = new HtmlFindExpression(new string[] { "class=~k-widget k-window", "tagname=div" });
                    findExpressions = new HtmlFindExpression[] { area };
                }

                return findExpressions;
            }
        }

        /// <see cref="ArtOfTest.Common.Design.Extensibility.ActionTranslator.ControlType"/>
        public override Type ControlType
        {
            get { return typeof(KendoWindow); }
        }

        /// <see cref="ArtOfTest.Common.Design.Extensibility.ActionTranslator.ControlActionTypes"/>
        public override Type[] ControlActionTypes
        {
            // No action types are listed here; window actions come only from TranslateCommand.
            get { return new Type[] { }; }
        }

        /// <see cref="ArtOfTest.Common.Design.Extensibility.ActionTranslator.TranslateCommand "/>
        public override bool TranslateCommand(Element translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.HtmlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // The out parameter is set first so every false return leaves it null.
            recordedDescriptor = null;
            Element targetElement = command.Element;

            // Typing inside a window is not turned into a window action, so the command is left
            // for other translators.
            if (command.BrowserCommandType == BrowserCommandType.SetText)
            {
                return false;
            }

            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                // The checks are substring matches on the raw class text. A button with class
                // "k-icon k-close" matches, but "k-close k-icon" would not, because the words must
                // appear in this order with one space.
                string cssClass = targetElement.CssClassAttributeValue;
                if (cssClass.Contains("k-icon k-close"))
                {
                    // The action targets translatorLocatorElement, the window itself, not the
                    // clicked icon element.
                    recordedDescriptor = new KendoWindowCloseAction(translatorLocatorElement);
                    return true;
                }
                else if (cssClass.Contains("k-icon k-maximize"))
                {
                    recordedDescriptor = new KendoWindowMaximizeAction(translatorLocatorElement);
                    return true;
                }
                else if (cssClass.Contains("k-icon k-minimize"))
                {
                    recordedDescriptor = new KendoWindowMinimizeAction(translatorLocatorElement);
                    return true;
                }
                else if (cssClass.Contains("k-icon k-restore"))
                {
                    recordedDescriptor = new KendoWindowRestoreAction(translatorLocatorElement);
                    return true;
                }
            }

            // Clicks on any other part of the window and any other command types are not
            // translated.
            return false;
        }

        /// <see cref="ArtOfTest.Common.Design.Extensibility.VerificationProvider.GetVerifications"/>
        public Type[] GetVerifications()
        {
            // Four window verification types are offered: maximized, title, modal and minimized.
            return new Type[] 
            { 
                typeof(KendoUIWindowMaximizedVerificationDescriptor), 
                typeof(KendoUIWindowTitleVerificationDescriptor),
                typeof(KendoUIWindowModalVerificationDescriptor),
                typeof(KendoUIWindowMinimizedVerificationDescriptor)
            };
        }
    }
}
