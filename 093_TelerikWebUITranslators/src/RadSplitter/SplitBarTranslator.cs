/*
 * Turns recorded browser commands on a splitter's split bar into split bar actions and supplies
 * the locator that finds split bars. A click on a span whose class contains collapseBarCollapse or
 * collapseBarExpand records a collapse or an expand. Otherwise a drag records a resize that
 * carries the splitter orientation and the sizes of both neighbouring panes. It offers no built-in
 * verifications.
 */
namespace Telerik.Web.UI.Translators.RadSplitter
{
    using System;
    using System.Linq;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Extensibility;
    using ArtOfTest.Common.UnitTesting;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Translation;
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design.Exceptions;

    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;

    public class SplitBarTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        #region Translation

        public bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Cleared first so that every false return leaves the out value null.
            recordedDescriptor = null;

            Element element = command.Element;

            ElementType elementType = element.ElementType;
            string className = element.GetAttributeValueOrEmpty(HtmlNames.Class);

            // The class checks use Contains, so a class attribute that lists several names still
            // matches.
            if (command.CommandType.BrowserCommandType == BrowserCommandType.Click && elementType == ElementType.Span && className.Contains("collapseBarCollapse"))
            {
                recordedDescriptor = new SplitBarAction(translatorLocatorElement, SplitBarActionType.Collapse);
                return true;
            }
            else if (command.CommandType.BrowserCommandType == BrowserCommandType.Click && elementType == ElementType.Span && className.Contains("collapseBarExpand"))
            {
                recordedDescriptor = new SplitBarAction(translatorLocatorElement, SplitBarActionType.Expand);
                return true;
            }

            // Pane sizes are read before the drag check, so they reflect the bar as it is when the
            // command is translated.
            RadSplitBarHtmlControl splitBar = translatorLocatorElement.As<RadSplitBarHtmlControl>();

            var splitter = splitBar.Parent<RadSplitterHtmlControl>();

            var orientation = splitter.Orientation;

            // For a vertical splitter the sizes are widths, otherwise heights; the variables keep
            // the width names in both cases.
            var previousPaneWidth = orientation == SplitterOrientation.Vertical ? splitBar.PreviousPaneWidth : splitBar.PreviousPaneHeight;
            var nextPaneWidth = orientation == SplitterOrientation.Vertical ? splitBar.NextPaneWidth : splitBar.NextPaneHeight;

            // Any other command, such as a click elsewhere on the bar, returns false with no
            // descriptor.
            if (command.CommandType.DesktopCommandType == DesktopCommandType.Drag)
            {
                recordedDescriptor = new SplitBarAction(translatorLocatorElement, SplitBarActionType.Resize, orientation, previousPaneWidth, nextPaneWidth);
                return true;
            }

            return false;
        }
        #endregion



        #region Verification


        /// <summary>
        /// Returns all built-in verification descriptors used by this translator.
        /// </summary>
        /// <returns></returns>
        public Type[] GetVerifications()
        {
            // Returns an empty array, so no verification types are registered.
            return new Type[] { };
        }

        #endregion

        #region Locating
        FindParam[] findParams;

        public override FindParam[] Locators
        {
            get
            {
                // The locators are built once, on the first read, and then cached in findParams.
                if (findParams == null)
                    CreateLocatorParams();

                return findParams;
            }
        }

        void CreateLocatorParams()
        {
            // A new control is created only to take its default Locator.
            RadSplitBarHtmlControl splitBar = new RadSplitBarHtmlControl();
            findParams = new FindParam[] { splitBar.Locator };
        }

        #endregion
    }
}
