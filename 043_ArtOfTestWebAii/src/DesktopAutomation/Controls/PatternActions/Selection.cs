/*
 * Static helpers that read selection state through a DesktopSelectionPattern and treat a null
 * pattern as a control without selection support. For a null pattern both flags come back false
 * and the item enumeration is empty. FirstSelectedItem and AllSelectedItems are both built on
 * EnumSelectedItems, so they handle a null pattern the same way.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.DesktopAutomation.Patterns;
using ArtOfTest.WebAii.DesktopAutomation.Controls;

namespace ArtOfTest.WebAii.DesktopAutomation.Controls.PatternActions
{
    class Selection
    {
        /// <summary>
        /// Returns false rather than throwing when the control exposes no selection pattern.
        /// </summary>
        public static bool CanSelectMultiple(DesktopSelectionPattern selectionPattern)
        {
            if(selectionPattern == null)
            {
                return false;
            }
            return selectionPattern.CanSelectMultiple;
        }

        public static bool IsSelectionRequired(DesktopSelectionPattern selectionPattern)
        {
            if (selectionPattern == null)
            {
                return false;
            }
            return selectionPattern.IsSelectionRequired;
        }

        /// <summary>
        /// Enumerates the currently selected items
        /// </summary>
        /// <typeparam name="T">The DesktopControl type, usually ListItem or TreeItem</typeparam>
        public static IEnumerable<T> EnumSelectedItems<T>(DesktopSelectionPattern selectionPattern) where T : DesktopControl
        {
            if (selectionPattern == null)
            {
                return new T[] { };
            }
            // Each selected element is wrapped as T through As. The projection is lazy, so
            // elements are converted only as the caller enumerates them.
            return selectionPattern.EnumSelectedItems().Select((elm) => elm.As<T>());
        }

        /// <summary>
        /// Returns the first currently selected item
        /// </summary>
        /// <typeparam name="T">The DesktopControl type, usually ListItem or TreeItem</typeparam>
        public static T FirstSelectedItem<T>(DesktopSelectionPattern selectionPattern) where T : DesktopControl
        {
            // Null when nothing is selected or the pattern is null.
            return EnumSelectedItems<T>(selectionPattern).FirstOrDefault();
        }

        public static T[] AllSelectedItems<T>(DesktopSelectionPattern selectionPattern) where T : DesktopControl
        {
            // Forces the lazy enumeration, so every selected element is converted at this point.
            return EnumSelectedItems<T>(selectionPattern).ToArray();
        }
    }
}
