/*
 * Finds the element that stands for the dialog inside a Chromium-based main browser window, trying
 * three tree layouts in turn. It first walks a long fixed path down to the first list item of a
 * list inside a document. If that fails, it looks for a BrowserRootView child and takes its last
 * RootView child. Without a BrowserRootView, it takes the window's last Custom child instead. The
 * first layout that yields an element sets DialogElement and Success; when none does, both stay at
 * their defaults.
 */
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System;
using System.Windows.Automation;

namespace Telerik.TestStudio.DialogMatches.EdgeChromium
{
    internal class EdgeChromium92MainElementDialogMatch :
        IMainElementDialogMatch
    {
        public EdgeChromium92MainElementDialogMatch(AutomationElement mainBrowserElement)
        {
            if (mainBrowserElement == null) 
            {
                return;
            }


            var matchItem = GetDownloadListItemElement(mainBrowserElement);
            if (matchItem == null)
            {
                // The second and third layouts exclude each other: once a BrowserRootView exists,
                // a missing RootView ends the search without trying the Custom-child layout.
                var rootView = mainBrowserElement
                    .GetControlFirstChild(ch => ch.Current.ClassName == "BrowserRootView");
                if (rootView != null)
                {
                    matchItem = rootView
                        .GetControlLastChild(el => el.Current.ClassName == "RootView");
                    if (matchItem == null) 
                    {
                        return;
                    }
                }
                else
                {
                    // FindAll over direct children guards the Custom-child lookup, so a window
                    // with no Custom child at all returns before GetControlLastChild is called.
                    var childrenByType = mainBrowserElement
                        .FindAll(TreeScope.Children, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Custom));
                    if (childrenByType.Count < 1)
                    {
                        return;
                    }
                    matchItem = mainBrowserElement
                        .GetControlLastChild(el => el.Current.ControlType == ControlType.Custom);
                    if (matchItem == null) 
                    {
                        return;
                    }
                }
            }
            DialogElement = matchItem;
            Success = true;
        }


        public bool Success { get; private set; }

        public AutomationElement DialogElement { get; private set; }

        /// <summary>
        /// Walks a fixed chain and returns null at the first step that is missing or has the wrong
        /// control type. The chain is: a Pane child whose class starts with Chrome_WidgetWin_, its
        /// last RootView-prefixed child, two first-child Panes, a last-child Pane, another
        /// first-child Pane, a first-child Document, then the first List and the first ListItem in
        /// it.
        /// </summary>
        private AutomationElement GetDownloadListItemElement(AutomationElement browserRoot)
        {
            var mainWindowChrome = browserRoot.GetControlFirstChild(el => el.Current.ClassName.StartsWith("Chrome_WidgetWin_"));
            if (mainWindowChrome == null || mainWindowChrome.Current.ControlType != ControlType.Pane)
            {
                return null;
            }
            var rootView = mainWindowChrome.GetControlLastChild(el => el.Current.ClassName.StartsWith("RootView"));
            if (rootView == null)
            {
                return null;
            }
            var hostView = rootView.GetControlFirstChild();
            if (hostView == null || hostView.Current.ControlType != ControlType.Pane)
            {
                return null;
            }
            var productivityHost = hostView.GetControlFirstChild();
            if (productivityHost == null || productivityHost.Current.ControlType != ControlType.Pane)
            {
                return null;
            }
            // Unlike the steps around it, this step takes the last child of productivityHost
            // rather than the first.
            var downloadContainer = productivityHost.GetControlLastChild();
            if (downloadContainer == null || downloadContainer.Current.ControlType != ControlType.Pane)
            {
                return null;
            }
            var secHost = downloadContainer.GetControlFirstChild();
            if (secHost == null || secHost.Current.ControlType != ControlType.Pane)
            {
                return null;
            }
            var webviewContainer = secHost.GetControlFirstChild();
            if (webviewContainer == null || webviewContainer.Current.ControlType != ControlType.Document)
            {
                return null;
            }
            var downloadsList = webviewContainer.GetControlFirstChild(el => el.Current.ControlType == ControlType.List);
            if (downloadsList == null)
            {
                return null;
            }
            var listItem = downloadsList.GetControlFirstChild(el => el.Current.ControlType == ControlType.ListItem);
            if (listItem == null)
            {
                return null;
            }
            return listItem;
        }
    }
}
