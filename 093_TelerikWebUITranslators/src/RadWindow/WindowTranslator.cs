/*
 * Turns recorded commands on a window's title bar buttons, and drags of the window, into window
 * actions; it also lists the built-in window verifications and supplies the locator that finds
 * windows. Clicks on input elements are matched by class name: the pin button by containment, the
 * others by exact match. For maximize and minimize, the window's current state decides between
 * that action and restore, and a drag records the window's left and top. It reports itself as a
 * container and gives its name as RadWindow.
 */
namespace Telerik.Web.UI.Translators.RadWindow
{
    using System;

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

    using System.ComponentModel.Design;
    using System.Windows.Forms.Design;
    using Telerik.Web.UI.Translators.Common;

    public class WindowTranslator : BaseLocator, IActionTranslator, IVerificationProvider
    {

        public override bool IdentifyAsContainer
        {
            get
            {
                // Always reports the located window as a container.
                return true;
            }
        }

        #region Translation

        public bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor)
        { 
            // The wrapped window supplies the state checks for maximize and minimize and the
            // position for a drag.
            var window = translatorLocatorElement.As<RadWindowHtmlControl>();

            // Cleared so that every false return leaves the out value null.
            recordedDescriptor = null;

            Element element = command.Element;

            ElementType elementType = element.ElementType;
            string className = element.GetAttributeValueOrEmpty(HtmlNames.Class);

            // Only this check uses Contains; the other buttons need the class to equal the name
            // exactly, so an extra class on one of them stops the match.
            if (command.CommandType.BrowserCommandType == BrowserCommandType.Click && elementType == ElementType.Input && className.Contains("pinbutton"))
            {
                recordedDescriptor = new WindowAction(translatorLocatorElement, RadWindowTypeCommand.TogglePin);
                return true;
            }
            else if (command.CommandType.BrowserCommandType == BrowserCommandType.Click && elementType == ElementType.Input && className.Equals("reloadbutton"))
            {
                recordedDescriptor = new WindowAction(translatorLocatorElement, RadWindowTypeCommand.Reload);
                return true;
            }
            else if (command.CommandType.BrowserCommandType == BrowserCommandType.Click && elementType == ElementType.Input && className.Equals("maximizebutton"))
            {
                // A click on the maximize button of a window that is already maximized is recorded
                // as restore.
                if (window.IsMaximized)
                {
                    recordedDescriptor = new WindowAction(translatorLocatorElement, RadWindowTypeCommand.Restore);
                }
                else
                {
                    recordedDescriptor = new WindowAction(translatorLocatorElement, RadWindowTypeCommand.Maximize);
                }
                return true;
            }
            else if (command.CommandType.BrowserCommandType == BrowserCommandType.Click && elementType == ElementType.Input && className.Equals("minimizebutton"))
            {
                // Likewise, a click on the minimize button of a window that is already minimized
                // is recorded as restore.
                if (window.IsMinimized)
                {
                    recordedDescriptor = new WindowAction(translatorLocatorElement, RadWindowTypeCommand.Restore);
                }
                else
                {
                    recordedDescriptor = new WindowAction(translatorLocatorElement, RadWindowTypeCommand.Minimize);
                }
                return true;
            }
            else if (command.CommandType.BrowserCommandType == BrowserCommandType.Click && elementType == ElementType.Input && className.Equals("closebutton"))
            {
                recordedDescriptor = new WindowAction(translatorLocatorElement, RadWindowTypeCommand.Close);
                return true;
            }

            // A drag records the window's position as read during translation, for example Left
            // 120 and Top 80.
            if (command.CommandType.DesktopCommandType == DesktopCommandType.Drag)
            {
                recordedDescriptor = new WindowAction(translatorLocatorElement, RadWindowTypeCommand.DragDrop, window.Left, window.Top);
                return true;
            }

            // Any command that matches none of the cases above returns false with a null
            // descriptor.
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
            // The nine verification types offered for windows.
            Type[] verificationDescriptors = new Type[] {
                typeof(IsClosedVerificationDescriptor),
                typeof(IsMaximizedVerificationDescriptor),
                typeof(IsMinimizedVerificationDescriptor),
                typeof(IsModalVerificationDescriptor),
                typeof(IsPinnedVerificationDescriptor),
                typeof(LeftVerificationDescriptor),
                typeof(StatusVerificationDescriptor),
                typeof(TopVerificationDescriptor),
                typeof(TitleVerificationDescriptor),
            };

            return verificationDescriptors;
        }

        #endregion

        #region Locating
        FindParam[] findParams;

        public override FindParam[] Locators
        {
            get
            {
                // The locators are built once, on the first read, and then cached.
                if (findParams == null)
                    CreateLocatorParams();

                return findParams;
            }
        }

        void CreateLocatorParams()
        {
            // A new control is created only to take its default Locator.
            RadWindowHtmlControl window = new RadWindowHtmlControl();
            findParams = new FindParam[] { window.Locator };
        }

        public override string Name
        {
            get
            {
                return "RadWindow";
            }
        }

        #endregion
    }
}
