/*
 * Locates the element holding a modal dialog inside a container by stepping down through unnamed
 * Group or Custom elements. The path runs as follows. First comes the first unnamed Group or
 * Custom child, then an unnamed Custom child, or failing that the first child of an unnamed Custom
 * sibling. After that comes one more unnamed Custom child, and finally that element's next unnamed
 * Custom sibling, which becomes DialogElement. A missing step at any level returns with Success
 * false.
 */
using ArtOfTest.Common.Extensions;


using System.Windows.Automation;


using AWin32 = ArtOfTest.WebAii.Win32;

namespace Telerik.TestStudio.DialogMatches.Firefox
{
    internal class FirefoxMainElementDialogMatch : AWin32.Dialogs.DialogMatchDialogTypeContracts.IMainElementDialogMatch
    {
        public FirefoxMainElementDialogMatch(AutomationElement containerElement)
        {
            // A null container is treated as no match rather than as an error.
            if (containerElement == null)
            {
                return;
            }

            var firstChild = containerElement.GetControlFirstChild(child => (child.Current.ControlType == ControlType.Group 
                                                                             || child.Current.ControlType == ControlType.Custom) 
                                                                            && string.IsNullOrEmpty(child.Current.Name));
            if (firstChild == null)
            {
                return;
            }

            var child = firstChild.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Custom && string.IsNullOrEmpty(ch.Current.Name));

            // for Firefox 56: /TS-17381/
            if (child == null)
            {
                // This is the fallback when the first level has no unnamed Custom child. The code
                // looks at a following sibling and descends into it instead, so both tree shapes
                // reach the same depth.
                child = firstChild.GetControlNextSibling(ch => ch.Current.ControlType == ControlType.Custom && string.IsNullOrEmpty(ch.Current.Name));
                if (child == null)
                {
                    return;
                }

                child = child.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Custom && string.IsNullOrEmpty(ch.Current.Name));
                if (child == null)
                {
                    return;
                }
            }
            
            // move again
            child = child.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Custom && string.IsNullOrEmpty(ch.Current.Name));
            if(child == null)
            {
                return;
            }

            child = child.GetControlNextSibling(ch => ch.Current.ControlType == ControlType.Custom && string.IsNullOrEmpty(ch.Current.Name));
            if (child == null)
            {
                return;
            }


            // The result is a sibling, not a child, of the last element descended into.
            this.DialogElement = child;
            this.Success = true;
        }

        public bool Success
        {
            get;
            private set;
        }

        // Gets the modal popup dialog control
        public AutomationElement DialogElement
        {
            get;
            private set;
        }
    }
}
