/*
 * Lays out children in one horizontal row, grouped by their HorizontalAlignment. Measure must run
 * first: it measures each visible child, wraps its desired width in a
 * LayoutControlPanelChildTuple, and files it into the lists that Arrange reads. Arrange places
 * left children from the left edge and right children from the right edge, sizes stretch children
 * from the gap between them, then places center and stretch children in one run, numbering each
 * arranged child through LayoutControlPanel.SetArrangeIndex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Telerik.Windows.Controls.LayoutControl
{
    internal class HorizontalLayoutControlPanelStrategy : LayoutControlPanelStrategy
    {
        private List<LayoutControlPanelChildTuple> leftChildren;
        private List<LayoutControlPanelChildTuple> rightChildren;
        private List<LayoutControlPanelChildTuple> stretchChildren;
        /// <summary>
        /// Center and stretch children in measured order. A stretch child's tuple is the same
        /// object as its entry in stretchChildren, so the ArrangeLength set there is the one used
        /// here.
        /// </summary>
        private List<LayoutControlPanelChildTuple> centerAndStretchChildren;

        private Size desiredSize;
        /// <summary>
        /// Sums the desired widths of center-aligned children only; stretch widths are left out so
        /// the remaining space can be shared among the stretch children.
        /// </summary>
        private double centerChildrenDesiredLength;

        /// <summary>
        /// Every call rebuilds the lists and totals from scratch, so visibility and alignment
        /// changes take effect at the next measure.
        /// </summary>
        internal override Size Measure(System.Collections.Generic.IEnumerable<FrameworkElement> children, Size availableSize)
        {
            this.leftChildren = new List<LayoutControlPanelChildTuple>();
            this.rightChildren = new List<LayoutControlPanelChildTuple>();
            this.stretchChildren = new List<LayoutControlPanelChildTuple>();
            this.centerAndStretchChildren = new List<LayoutControlPanelChildTuple>();
            this.desiredSize = new Size(0, 0);
            this.centerChildrenDesiredLength = 0;

            foreach (FrameworkElement child in children)
            {
                if (child.Visibility != Visibility.Collapsed)
                {
                    // Each child is offered only the width that earlier children have not claimed,
                    // clamped at zero, plus the full height. For example, with 200 available and
                    // 150 already desired, the next child gets 50, and after that 0.
                    Size lcSize = new Size(Math.Max(0, availableSize.Width - this.desiredSize.Width), availableSize.Height);
                    child.Measure(lcSize);

                    // Desired width is the sum of the children's widths; desired height is the
                    // tallest child's height.
                    this.desiredSize.Width += child.DesiredSize.Width;
                    this.desiredSize.Height = Math.Max(this.desiredSize.Height, child.DesiredSize.Height);

                    LayoutControlPanelChildTuple childInfo = new LayoutControlPanelChildTuple(child, child.DesiredSize.Width);
                    // Arrange length starts at the desired width; only stretch children have it
                    // changed later.
                    childInfo.ArrangeLength = childInfo.DesiredLength;

                    switch (child.HorizontalAlignment)
                    {
                        case HorizontalAlignment.Left:
                            this.leftChildren.Add(childInfo);
                            break;

                        case HorizontalAlignment.Right:
                            this.rightChildren.Add(childInfo);
                            break;

                        case HorizontalAlignment.Center:
                            this.centerAndStretchChildren.Add(childInfo);
                            this.centerChildrenDesiredLength += childInfo.DesiredLength;
                            break;

                        case HorizontalAlignment.Stretch:
                            this.stretchChildren.Add(childInfo);
                            this.centerAndStretchChildren.Add(childInfo);
                            break;
                    }
                }
            }

            // sort to make the stretched elements will align properly
            this.stretchChildren = new List<LayoutControlPanelChildTuple>(this.stretchChildren.OrderByDescending(c => c.DesiredLength));
            // Arrange fills the right side from the edge inward, so reversing keeps measured order
            // on screen. For right children A then B, B goes against the edge first and A goes to
            // its left.
            this.rightChildren.Reverse();

            return this.desiredSize;
        }

        /// <summary>
        /// Depends on the lists from the last Measure call; collapsed children are in none of them,
        /// so they are neither arranged nor indexed here. Every arranged child gets the full final
        /// height, and finalSize is returned unchanged.
        /// </summary>
        internal override Size Arrange(Size finalSize)
        {
            double arrangedOffsetFromLeft = 0;
            int arrangedIndex = 0;

            foreach (LayoutControlPanelChildTuple childInfo in this.leftChildren)
            {
                childInfo.Child.Arrange(new System.Windows.Rect(arrangedOffsetFromLeft, 0, childInfo.ArrangeLength, finalSize.Height));
                arrangedOffsetFromLeft += childInfo.ArrangeLength;

                LayoutControlPanel.SetArrangeIndex(childInfo.Child, arrangedIndex);
                arrangedIndex++;
            }

            // The right edge is the larger of the final and desired widths, so when the panel gets
            // less width than it asked for, right children are positioned from the desired width.
            double arrangedOffsetFromRight = Math.Max(finalSize.Width, this.desiredSize.Width);
            foreach (LayoutControlPanelChildTuple childInfo in this.rightChildren)
            {
                arrangedOffsetFromRight -= childInfo.ArrangeLength;
                childInfo.Child.Arrange(new System.Windows.Rect(arrangedOffsetFromRight, 0, childInfo.ArrangeLength, finalSize.Height));

                // Indices follow arrange order: left children first, then right children from the
                // outermost inward, then center and stretch children.
                LayoutControlPanel.SetArrangeIndex(childInfo.Child, arrangedIndex);
                arrangedIndex++;
            }

            if(this.stretchChildren.Count != 0)
            {
                // When stretch children exist they take up the free space, so the
                // center-and-stretch run starts directly after the left children with no centering
                // offset.
                this.PrepareStretchedChildrenForArrange(arrangedOffsetFromLeft, arrangedOffsetFromRight);
            }
            else
            {
                // If there are no stretched elements, arrangedOffsetFromLeft only takes into account the left-aligned elements.
                // Add right-aligned elements to the left-aligned elements count. As a result arrangedOffsetFromLeft will have
                // a value indicating the total length of all left/right-aligned elements. Calculate the difference from the
                // available space to the updated arrangedOffsetFromLeft value and split it between them.
                arrangedOffsetFromLeft += (arrangedOffsetFromRight - arrangedOffsetFromLeft - this.centerChildrenDesiredLength) / 2;
            }

            // With no stretch children, the run is centered in the gap. For example, width 300
            // with 50 on each side and 100 of center children gives 50 + (200 - 100) / 2 = 100, so
            // the center children span 100 to 200.
            foreach (LayoutControlPanelChildTuple childInfo in this.centerAndStretchChildren)
            {
                childInfo.Child.Arrange(new System.Windows.Rect(arrangedOffsetFromLeft, 0, childInfo.ArrangeLength, finalSize.Height));
                arrangedOffsetFromLeft += childInfo.ArrangeLength;

                LayoutControlPanel.SetArrangeIndex(childInfo.Child, arrangedIndex);
                arrangedIndex++;
            }

            return finalSize;
        }

        /// <summary>
        /// Sets ArrangeLength for each stretch child from the space between the left and right
        /// groups, minus the center children's widths.
        /// </summary>
        private void PrepareStretchedChildrenForArrange(double left, double right)
        {
            double availableSpace = Math.Max(0, right - left - this.centerChildrenDesiredLength);

            // Stretch children are ordered from longest to shortest so that their lengths will calculate properly the arrange lengths
            int maxIndex = this.stretchChildren.Count;
            for (int i = 0; i < maxIndex; i++)
            {
                LayoutControlPanelChildTuple childInfo = this.stretchChildren[i];

                // Each child gets an equal share of what is left among itself and the children
                // after it, but never less than its own desired width. For example, 300 free with
                // desired widths 150, 50 and 40 gives 150 (share 100), then 75 and 75.
                double proportionalLength = availableSpace / (maxIndex - i);
                childInfo.ArrangeLength = Math.Max(proportionalLength, childInfo.Child.DesiredSize.Width);

                // Once wide children have used up the space, the clamp leaves zero, so later
                // children fall back to their desired widths.
                availableSpace = Math.Max(0, availableSpace - childInfo.ArrangeLength);
            }
        }
    }
}
