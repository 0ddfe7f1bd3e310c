using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.FileExplorer
{
    /// <summary>
    /// Translator for RadFileExplorerListItem class that provides record validations.
    /// </summary>
    public class RadFileExplorerListViewItemTranslator : RadControlLocator, IVerificationProvider, IActionTranslator
    {
        #region Fields

        //FindExpression to uniquely identify a RadFileExplorerListItem
        private IFindExpression[] findExpressions;

        /// <summary>
        /// Find Expressions to find the control uniquely in the DOM.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                // Built once on first use and cached; later calls return the same array.
                if (this.findExpressions == null)
                {
                    //initialize Find Expression only first time the control is translated.
                    HtmlFindExpression AnchorExpression = new HtmlFindExpression(new string[] { "class=~rfeLink", "TagName=a" });
                    // Matches an anchor whose class contains rfeLink (the "=~" form), so items
                    // that carry further classes still match.
                    this.findExpressions = new HtmlFindExpression[] { AnchorExpression };
                }
                return findExpressions;
            }
        }

        /// <summary>
        /// Returns the parent locators relevant to this controltype.
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                // List items are located only inside an element matched by
                // RadFileExplorerTranslator.
                return new Type[] { typeof(RadFileExplorerTranslator) };
            }
        }

        /// <summary>
        /// Returns the ControlType of RadFileExplorerListItem.
        /// </summary>
        public override Type ControlType
        {
            get
            {
                return typeof(RadFileExplorerListItem);
            }
        }

        /// <summary>
        /// Method invoked by WebAii Controls Translation Engine to translate Html control actions
        /// on the FileExplorer ListItem.
        /// </summary>
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Initialize out parmas
            recordedDescriptor = null;
            // The action is built from translatorLocatorElement, the matched anchor, and the item
            // name is read at record time.
            string listItemName = string.Empty;

            // get the dom element from the command
            Element element = (Element)command.Element;

            // check if a click command was performed on the ListItem
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {                
                // get the list item from the passed in dom element
                RadFileExplorerListItem listItem = translatorLocatorElement.As<RadFileExplorerListItem>();

                // get the list item name
                listItemName = listItem.ItemName;

                // create the list item click action and return
                recordedDescriptor = new FileExplorerListViewClickAction(translatorLocatorElement, listItemName);
                // True ends translation with the click action; any other command type returns
                // false so other translators can handle it.
                return true;
            }

            // return we did not translate anything and we need to keep going
            return false;
        }

        /// <summary>
        /// Array of verifications supported by WebAii.
        /// </summary>
        public Type[] GetVerifications()
        {
            // Only name and path checks here; the explorer mode check targets the RadFileExplorer
            // element itself.
            return new Type[] {
		                typeof(FileExplorerItemNameVerificationDescriptor),
                        typeof(FileExplorerItemPathVerificationDescriptor)};
        }

        /// <summary>
        /// Returns the ControlActionType.
        /// </summary>
        public override Type[] ControlActionTypes
        {
            get
            {
                // Must list every action type TranslateCommand can return; here that is only the
                // click action.
                return new Type[] { typeof(FileExplorerListViewClickAction) };
            }
        }

        #endregion Methods
    }
}
