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
    /// Translator for RadRibbonBarSplitButton
    /// </summary>
    public class RibbonBarSplitButtonTranslator : RadControlLocator, IVerificationProvider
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
                    // Matches anchors whose class contains rrbButtonOut. That alone can match
                    // other ribbon buttons, so the hierarchy constraint below narrows the match.
                    HtmlFindExpression find = new HtmlFindExpression(new string[] { "class=~rrbButtonOut", "tagname=a" });

                    // The exact span class "rrbButtonMid rrbSplitButton" is what separates a split
                    // button from the plain and toggle button locators, whose span class values
                    // differ.
                    HierarchyConstraint child = new HierarchyConstraint(new HtmlFindExpression(new string[] { "class=rrbButtonMid rrbSplitButton", "tagname=span" }), 1);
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
                // Split buttons are located only under a ribbon group.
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
                return typeof(RadRibbonBarSplitButton);
            }
        }

        /// <summary>
        /// Action types
        /// </summary>
        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[] { typeof(RibbonBarSplitButtonOpenActionDescriptor) };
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

            // command.Element is the element actually clicked, which can lie inside
            // translatorLocatorElement. Only its class is tested here, and only clicks on elements
            // whose class contains "rrb" are recorded.
            Element sourceElement = (Element)command.Element;
            string className = sourceElement.CssClassAttributeValue;
            
            // Now try to handle the captured command...
            if (command.BrowserCommandType == BrowserCommandType.Click && className.Contains("rrb"))
            {
                RadRibbonBarSplitButton button = translatorLocatorElement.As<RadRibbonBarSplitButton>();
                // A quick access button is recorded by its item index alone. Any other button also
                // gets its group and tab indices, so the step names tab, group and item.
                if (button.QuickAccessEnabled)
                {
                    recordedDescriptor = new RibbonBarSplitButtonOpenActionDescriptor(translatorLocatorElement, button.ItemIndex);
                }
                else
                {
                    // ParentGroup and ParentTab are read only on this path, so a quick access
                    // button never needs them.
                    recordedDescriptor = new RibbonBarSplitButtonOpenActionDescriptor(translatorLocatorElement, button.ItemIndex , button.ParentGroup.GroupIndex, button.ParentTab.TabIndex);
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
            // The checks offered for a split button are text, image URL, enabled state, opened
            // state, drop-down item count and selected index.
            return new Type[] { typeof(RibbonBarItemTextVerificationDescriptor),
                                typeof(RibbonBarItemImageUrlVerificationDescriptor),
                                typeof(ItemEnabledVerificationDescriptor),
                                typeof(SplitButtonOpenedVerificationDescriptor),
                                typeof(SplitButtonItemsCountVerificationDescriptor),
                                typeof(SplitButtonSelectedIndexVerificationDescriptor)};
        }

        #endregion
    }
}
