/*
 * Keeps three lists of elements for container reuse: displayed, recycled (still visible) and fully
 * recycled (collapsed). Recycle and RecycleAll move elements from displayed to recycled, and
 * FullyRecycleElements collapses the recycled ones and moves them to the third list.
 * GetRecycledElement hands out recycled elements first, then collapsed ones made visible again,
 * and returns null when both lists are empty, so the caller must create a new element.
 */
using System.Collections.Generic;
using System.Windows;

namespace Telerik.Windows.Controls
{
    internal class DisplayData<T> where T : UIElement
    {
        private List<T> recycledElements = new List<T>();
        private List<T> fullyRecycledElements = new List<T>();
        private List<T> displayedElements = new List<T>();
        
        /// <summary>
        /// Takes from the front of each list, so elements are reused in the order they were
        /// recycled.
        /// </summary>
        internal T GetRecycledElement()
        {
            if (this.recycledElements.Count > 0)
            {
                T container = this.recycledElements[0];
                this.recycledElements.RemoveAt(0);
                return container;
            }

            if (this.fullyRecycledElements.Count > 0)
            {
                var container = this.fullyRecycledElements[0];
                this.fullyRecycledElements.RemoveAt(0);
                container.Visibility = Visibility.Visible;
                return container;
            }

            return null;
        }

        internal void FullyRecycleElements()
        {
            foreach (T container in this.recycledElements)
            {
                container.Visibility = Visibility.Collapsed;
                this.fullyRecycledElements.Add(container);
            }

            this.recycledElements.Clear();
        }

        internal void Recycle(T element)
        {
            this.recycledElements.Add(element);
            // If the element was not in the displayed list, Remove changes nothing, but it is
            // still added to the recycled list.
            this.displayedElements.Remove(element);
        }

        internal void DisplayedElement(T container)
        {
            this.displayedElements.Add(container);
        }

        /// <summary>
        /// Returns the live internal list, so changes made by callers alter this object's state.
        /// </summary>
        internal List<T> GetDisplayedElements()
        {
            return this.displayedElements;
        }

        internal List<T> GetRecycledElements()
        {
            return this.recycledElements;
        }

        internal List<T> GetFullyRecycledElements()
        {
            return this.fullyRecycledElements;
        }

        internal void RecycleAll()
        {
            foreach (T element in this.displayedElements)
            {
                this.recycledElements.Add(element);
            }

            this.displayedElements.Clear();
        }
    }
}
