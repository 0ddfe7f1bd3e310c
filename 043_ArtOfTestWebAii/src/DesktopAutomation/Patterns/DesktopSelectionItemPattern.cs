/*
 * Wraps an element's native selection-item pattern to report selection state and container, and to
 * select or deselect the item.
 */
using System.Linq;

namespace ArtOfTest.WebAii.DesktopAutomation.Patterns
{
    public class DesktopSelectionItemPattern : DesktopPattern
    {
        private Interop.UIAutomationClient.IUIAutomationSelectionItemPattern pattern;

        public DesktopSelectionItemPattern(DesktopElement element) : base(element)
        {
            pattern = this.GetNativePattern<Interop.UIAutomationClient.IUIAutomationSelectionItemPattern>(
                (int)Interop.UIAutomationClient.UIA_PatternIds.UIA_SelectionItemPatternId);
        } 

        /// <summary>
        /// The native flag is an integer; any nonzero value means selected.
        /// </summary>
        public bool IsSelected => pattern.CurrentIsSelected != 0;

        public DesktopElement SelectionContainer => new DesktopElement(pattern.CurrentSelectionContainer, element.Host);

        public string SelectionContainerText
        {
            get
            {
                // For a container named Colors of type list, this yields "Colors" list.
                var cnt = SelectionContainer;
                return $"\"{cnt.Name}\" {cnt.LocalizedControlType}";
            }
        }

        public void Select()
        {
            var containerPattern = pattern.CurrentSelectionContainer?.GetCurrentPattern(
                (int)Interop.UIAutomationClient.UIA_PatternIds.UIA_SelectionPatternId)
                as Interop.UIAutomationClient.IUIAutomationSelectionPattern;

            // A multi-select container keeps the other selected items, because this one is added
            // to them. A single-select container, a missing container or a container without a
            // selection pattern has its selection replaced.
            if (containerPattern != null && containerPattern.CurrentCanSelectMultiple != 0)
            {
                pattern.AddToSelection();
            }
            else
            {
                pattern.Select();
            }
        }

        public void Deselect()
        {
            pattern.RemoveFromSelection();
        }
    }
}
