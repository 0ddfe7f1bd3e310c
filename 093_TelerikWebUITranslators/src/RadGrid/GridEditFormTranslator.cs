using System;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>  
    /// - Translates commands sent to the grid edit form.
    /// </summary>
    public class GridEditFormTranslator : RadControlLocator, IActionTranslator
    {
        private FindParam[] findParams;

        /// <summary>
        /// The locators used to find the grid edit form.
        /// </summary>
        public override FindParam[] Locators
        {
            get
            {
                // The locator array is built on first access and reused afterwards.
                if (findParams == null)
                {
                    // The "=~" match is partial, so any class containing "GridEditForm_"
                    // qualifies, whatever the suffix.
                    FindParam divLocator = new FindParam("class=~GridEditForm_");
                    divLocator.TagName = "div";

                    findParams = new FindParam[] { divLocator };
                }

                return findParams;
            }
        }

        /// <summary>  Only located as child of parent locator.  This is for performance reasons only.  The locator will still work if you fail to provide a true parent locator.  </summary>
        public override Type[] ParentLocators
        {
            // Restricting the search to table views only narrows it; a missing parent does not
            // stop the form from being found.
            get { return new Type[] { typeof(GridTableViewTranslator) }; }
        }

        /// <summary>
        /// Translates native browser events to WebAii DoTasks.
        /// </summary>
        public bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // The out value stays null whenever the command is not handled here.
            recordedDescriptor = null;

            // Get command element
            Element commandElement = command.Element;
            // This assumes the clicked element has an id attribute; an element without one would
            // leave nothing to match against.
            string id = commandElement.IdAttributeValue;

            //  Only test left click actions.  Most all actions we handle are left button clicks
            if (command.CommandType.BrowserCommandType == BrowserCommandType.Click)
            {
                // Ordinal comparison keeps the suffix match exact and independent of culture, so
                // only ids ending exactly in these suffixes are recorded.
                if (id.EndsWith("_UpdateButton", StringComparison.Ordinal) ||
                     id.EndsWith("_CancelButton", StringComparison.Ordinal))
                {
                    HtmlDiv hDiv = translatorLocatorElement.As<HtmlDiv>();
                    // The grid item index is the sibling position of the row holding the edit form
                    // minus one; for example, a form in the fourth row gives index 2.
                    int gridItemIndex = hDiv.Parent<HtmlTableRow>().BaseElement.AbsoluteSiblingTagIndex - 1;
                    recordedDescriptor = new ItemUpdateCancelAction(translatorLocatorElement, GridEditMode.InForms, id, gridItemIndex);
                    // Returning true claims the command so it is not recorded a second time.
                    return true;
                }
            }
            // Anything other than a click on the update or cancel button is left for other
            // translators.
            return false;
        }
    }
}
