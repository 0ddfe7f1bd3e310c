/*
 * Locates the element that holds the active browser dialog, starting from the main browser window
 * element. The constructor first tries a fixed path down to the first entry of a downloads list.
 * If that fails, it looks for a BrowserRootView child and takes that child's last RootView child.
 * When there is no BrowserRootView, it takes the last Custom child of the main element. Whichever
 * branch succeeds sets DialogElement and Success together; a null input or a failed branch leaves
 * both at their defaults.
 */
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;

namespace Telerik.TestStudio.DialogMatches.EdgeChromium
{
    internal class EdgeChromium91MainElementDialogMatch :
        IMainElementDialogMatch
    {
        #region Constructors

        /// <summary>
        /// Initializes
        /// </summary>
        /// <param name="mainBrowserElement">The main browser element</param>
        public EdgeChromium91MainElementDialogMatch(AutomationElement mainBrowserElement)
        {
            if (mainBrowserElement == null)
            {
                return;
            }
            // The download list item takes priority. When it is found, the alert, prompt and
            // confirm branches below are skipped.
            AutomationElement dialogElement = GetDownloadListItemElement(mainBrowserElement);
            if(dialogElement == null)
            {
                //Alert/Prompt/Confirm dialogs
                //EdgeChromium 92+
                var rootView = mainBrowserElement.GetControlFirstChild(
                    el => el.Current.ClassName == "BrowserRootView");
                // When a BrowserRootView is present, the Custom-child branch is never tried, even
                // if no RootView child is found under it.
                if(rootView != null)
                {
                    //BrowserRootView - Element between the Main Window and the dialog elements in automation hierarchy
                    dialogElement = rootView.GetControlLastChild(
                        el => el.Current.ClassName == "RootView");
                    if(dialogElement == null)
                    {
                        return;
                    }
                }
                else
                {
                    //EdgeChromium 91
                    var dialogElementCount = mainBrowserElement.FindAll(TreeScope.Children,
                        new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Custom)).Count;
                    // The count only guards the lookup below: with zero Custom children, the match
                    // ends before GetControlLastChild is called.
                    if (dialogElementCount < 1)
                    {
                        return;
                    }
                    dialogElement = mainBrowserElement.GetControlLastChild(el => el.Current.ControlType == ControlType.Custom);
                   
                     if(dialogElement == null)
                    {
                        return;
                    }
                }
            }
            
            DialogElement = dialogElement;
            Success = true;
        }
        #endregion

        #region IMainElementDialogMatch  Implementation

        /// <summary>
        /// Whether the match succeeded
        /// </summary>
        public bool Success
        {
            get;
            private set;
        }
        /// <summary>
        /// Dialog element
        /// </summary>
        public AutomationElement DialogElement { get;  private set; }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Helper method to get the Download List Item Element
        /// </summary>
        /// <param name="browserRoot">The Browser Root</param>
        /// <returns>The Download List Item Element</returns>
        private AutomationElement GetDownloadListItemElement(AutomationElement browserRoot)
        {

            // Walks a fixed eight-step path from the browser root and returns null at the first
            // step whose element is missing or has the wrong control type. The path is: the first
            // child whose class name starts with Chrome_WidgetWin_ (a Pane), then its last child
            // whose class name starts with RootView (a Pane). Next comes that element's first
            // child (a Pane), its last child (a Pane), its first child (a Pane) and its first
            // child (a Document). The path ends at the first List child and that list's first
            // ListItem child.
            var firstLevel = browserRoot.GetControlFirstChild(el => el.Current.ClassName.StartsWith("Chrome_WidgetWin_"));
            if (firstLevel == null || firstLevel.Current.ControlType != ControlType.Pane)
            {
                return null;
            }

            var secondLevel = firstLevel.GetControlLastChild(el => el.Current.ClassName.StartsWith("RootView"));
            if (secondLevel == null || secondLevel.Current.ControlType != ControlType.Pane)
            {
                return null;
            }

            var thirdLevel = secondLevel.GetControlFirstChild();

            // This pane must have exactly two children; one with one or three children returns
            // null.
            if (thirdLevel == null || thirdLevel.Current.ControlType != ControlType.Pane || thirdLevel.GetControlChildrenCount() != 2)
            {
                return null;
            }

            var fourthLevel = thirdLevel.GetControlLastChild();
            if (fourthLevel == null || fourthLevel.Current.ControlType != ControlType.Pane)
            {
                return null;
            }

            var fifthLevel = fourthLevel.GetControlFirstChild();
            if (fifthLevel == null || fifthLevel.Current.ControlType != ControlType.Pane)
            {
                return null;
            }

            var sixthLevel = fifthLevel.GetControlFirstChild();
            if (sixthLevel == null || sixthLevel.Current.ControlType != ControlType.Document)
            {
                return null;
            }

            var listOfDownloadsElement = sixthLevel.GetControlFirstChild(el => el.Current.ControlType == ControlType.List);
            if (listOfDownloadsElement == null)
            {
                return null;
            }

            var downloadListItemElement = listOfDownloadsElement.GetControlFirstChild(el => el.Current.ControlType == ControlType.ListItem);
            if (downloadListItemElement == null)
            {
                return null;
            }
            return downloadListItemElement;
        }
        #endregion
    }
}
