/*
 * Wraps an element's native selection pattern. It reports whether multiple or required selection
 * applies and lists the selected items. The lists are built from one lazy enumeration of the
 * current native selection array, which every query reads again.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ArtOfTest.WebAii.DesktopAutomation.Patterns
{
    public class DesktopSelectionPattern : DesktopPattern
    {
        Interop.UIAutomationClient.IUIAutomationSelectionPattern selectionPattern;

        public DesktopSelectionPattern(DesktopElement element) : base(element)
        {
            selectionPattern = GetNativePattern<Interop.UIAutomationClient.IUIAutomationSelectionPattern>(
                (int)Interop.UIAutomationClient.UIA_PatternIds.UIA_SelectionPatternId);
        }

        public bool CanSelectMultiple => selectionPattern.CurrentCanSelectMultiple != 0;

        public bool IsSelectionRequired => selectionPattern.CurrentIsSelectionRequired != 0;

        public string Selection
        {
            get
            {
                // Each item becomes a line like "Colors" list, joined by Environment.NewLine; an
                // empty selection gives an empty string.
                var items = EnumSelectedItems().Select(itm => $"\"{itm.Name}\" {itm.LocalizedControlType}");
                return String.Join(Environment.NewLine, items);
            }
        }

        /// <summary>
        /// Lazy: the native selection is fetched when enumeration starts, and a null array yields
        /// no items.
        /// </summary>
        internal IEnumerable<DesktopElement> EnumSelectedItems()
        {
            var nativeSelection = selectionPattern?.GetCurrentSelection();
            if (nativeSelection != null)
            {
                for (int i = 0; i < nativeSelection.Length; i++)
                {
                    var nsi = nativeSelection.GetElement(i);
                    yield return new DesktopElement(nsi, element.Host);
                }
            }
        }

        /// <summary>
        /// Null when nothing is selected.
        /// </summary>
        public DesktopElement FirstSelectedItem()
        {
            return EnumSelectedItems().FirstOrDefault();
        }

        public DesktopElement[] AllSelectedItems()
        {
            return EnumSelectedItems().ToArray();
        }
    }
}
