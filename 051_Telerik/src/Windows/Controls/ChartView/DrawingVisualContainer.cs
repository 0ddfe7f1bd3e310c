using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents a UI element that wraps a <see cref="DrawingVisual"/> element.
    /// </summary>
    public class DrawingVisualContainer: UIElement 
    {
        /// <summary>
        /// Owned by this element, so added visuals become its visual children.
        /// </summary>
        private readonly VisualCollection children;

        public DrawingVisualContainer()
        {
            children = new VisualCollection(this);
        }

        protected override int VisualChildrenCount
        {
            get { return children.Count; }
        }

        /// <summary>
        /// Adds a visual child to the collection of children. 
        /// </summary>
        public void AddChild(Visual child)
        {
            children.Add(child);
        }

        /// <summary>
        /// Removes a visual child from the collection of children. 
        /// </summary>
        public void RemoveChild(Visual child)
        {
            children.Remove(child);
        }

        /// <summary>
        /// Index must be in [0, Count); anything else throws ArgumentOutOfRangeException.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            if (index < 0 || index >= children.Count)
                throw new ArgumentOutOfRangeException();

            return children[index];
        }
    }  
}
