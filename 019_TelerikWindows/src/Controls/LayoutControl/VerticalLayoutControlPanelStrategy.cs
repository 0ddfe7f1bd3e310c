/*
 * Stacks children in one vertical column, grouped by their VerticalAlignment. Measure must run
 * first: it measures each visible child, wraps its desired height in a
 * LayoutControlPanelChildTuple, and sorts it into the lists that Arrange reads. Arrange stacks top
 * children down from the top and bottom children up from the bottom, divides the gap between them
 * among stretch children, then places center and stretch children in one run, numbering each
 * arranged child through LayoutControlPanel.SetArrangeIndex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Telerik.Windows.Controls.LayoutControl
{
    internal class VerticalLayoutControlPanelStrategy : LayoutControlPanelStrategy
    {
        private List<LayoutControlPanelChildTuple> topChildren;
        private List<LayoutControlPanelChildTuple> bottomChildren;
        private List<LayoutControlPanelChildTuple> stretchChildren;
        /// <summary>
        /// Center and stretch children in measured order. Stretch entries are the same tuple
        /// objects held in stretchChildren, so the heights computed there apply when this list is
        /// arranged.
        /// </summary>
        private List<LayoutControlPanelChildTuple> centerAndStretchChildren;

        private Size desiredSize;
        /// <summary>
        /// Sums the desired heights of center-aligned children only; stretch heights are excluded
        /// because stretch children divide whatever space remains.
        /// </summary>
        private double centerChildrenDesiredLength;

        /// <summary>
        /// Every call rebuilds the lists and totals, so hiding a child or changing its alignment
        /// takes effect at the next measure.
        /// </summary>
        internal override Size Measure(System.Collections.Generic.IEnumerable<FrameworkElement> children, Size availableSize)
        {
            this.topChildren = new List<LayoutControlPanelChildTuple>();
            this.bottomChildren = new List<LayoutControlPanelChildTuple>();
            this.stretchChildren = new List<LayoutControlPanelChildTuple>();
            this.centerAndStretchChildren = new List<LayoutControlPanelChildTuple>();
            this.desiredSize = new Size(0, 0);
            this.centerChildrenDesiredLength = 0;

            foreach (FrameworkElement child in children)
            {
                if (child.Visibility != Visibility.Collapsed)
                {
                    // Each child is offered the full width but only the height that earlier
                    // children left, clamped at zero. For example, with 120 available after
                    // children of 80 and 60, the third child is measured with height 0.
                    Size lcSize = new Size(availableSize.Width, Math.Max(0, availableSize.Height - this.desiredSize.Height));
                    child.Measure(lcSize);

                    // Desired height is the sum of the children's heights; desired width is the
                    // widest child's width.
                    this.desiredSize.Height += child.DesiredSize.Height;
                    this.desiredSize.Width = Math.Max(this.desiredSize.Width, child.DesiredSize.Width);

                    LayoutControlPanelChildTuple childInfo = new LayoutControlPanelChildTuple(child, child.DesiredSize.Height);
                    // Arrange length starts at the desired height and changes later only for
                    // stretch children.
                    childInfo.ArrangeLength = childInfo.DesiredLength;

                    switch (child.VerticalAlignment)
                    {
                        case VerticalAlignment.Top:
                            this.topChildren.Add(childInfo);
                            break;

                        case VerticalAlignment.Bottom:
                            this.bottomChildren.Add(childInfo);
                            break;

                        case VerticalAlignment.Center:
                            this.centerAndStretchChildren.Add(childInfo);
                            this.centerChildrenDesiredLength += childInfo.DesiredLength;
                            break;

                        case VerticalAlignment.Stretch:
                            this.stretchChildren.Add(childInfo);
                            this.centerAndStretchChildren.Add(childInfo);
                            break;
                    }
                }
            }

            // sort to make the stretched elements will align properly
            this.stretchChildren = new List<LayoutControlPanelChildTuple>(this.stretchChildren.OrderByDescending(c => c.DesiredLength));
            // Bottom children are placed from the bottom edge upward, so reversing keeps measured
            // order top to bottom. For bottom children A then B, B sits at the bottom and A sits
            // above it.
            this.bottomChildren.Reverse();

            return this.desiredSize;
        }

        /// <summary>
        /// Works from the lists built by the last Measure call; collapsed children are not arranged
        /// or indexed here. Every arranged child spans the full final width, and the method returns
        /// finalSize as given.
        /// </summary>
        internal override Size Arrange(Size finalSize)
        {
            double arrangedOffsetFromTop = 0;
            int arrangedIndex = 0;

            foreach (LayoutControlPanelChildTuple childInfo in this.topChildren)
            {
                childInfo.Child.Arrange(new System.Windows.Rect(0, arrangedOffsetFromTop, finalSize.Width, childInfo.ArrangeLength));
                arrangedOffsetFromTop += childInfo.ArrangeLength;

                LayoutControlPanel.SetArrangeIndex(childInfo.Child, arrangedIndex);
                arrangedIndex++;
            }

            // The bottom edge is the larger of the final and desired heights, so when the panel is
            // given less height than it asked for, bottom children are positioned from the desired
            // height.
            double arrangedOffsetFromBottom = Math.Max(finalSize.Height, this.desiredSize.Height);
            foreach (LayoutControlPanelChildTuple childInfo in this.bottomChildren)
            {
                arrangedOffsetFromBottom -= childInfo.ArrangeLength;
                childInfo.Child.Arrange(new System.Windows.Rect(0, arrangedOffsetFromBottom, finalSize.Width, childInfo.ArrangeLength));

                // Indices follow arrange order: top children, then bottom children from the lowest
                // upward, then center and stretch children.
                LayoutControlPanel.SetArrangeIndex(childInfo.Child, arrangedIndex);
                arrangedIndex++;
            }

            if (this.stretchChildren.Count != 0)
            {
                // With stretch children present, the free space goes to them, and the
                // center-and-stretch run begins right below the top children.
                this.PrepareStretchedChildrenForArrange(arrangedOffsetFromTop, arrangedOffsetFromBottom);
            }
            else
            {
                // If there are no stretched elements, arrangedOffsetFromTop only takes into account the top-aligned elements.
                // Add bottom-aligned elements to the top-aligned elements count. As a result arrangedOffsetFromTop will have
                // a value indicating the total length of all top/bottom-aligned elements. Calculate the difference from the
                // available space to the updated arrangedOffsetFromTop value and split it between them.
                arrangedOffsetFromTop += (arrangedOffsetFromBottom - arrangedOffsetFromTop - this.centerChildrenDesiredLength) / 2;
            }

            // With no stretch children, the run is centered. For example, height 400 with 100 on
            // top, 60 at the bottom and 80 of center children gives 100 + (340 - 100 - 80) / 2 =
            // 180, so the run spans 180 to 260.
            foreach (LayoutControlPanelChildTuple childInfo in this.centerAndStretchChildren)
            {
                childInfo.Child.Arrange(new System.Windows.Rect(0, arrangedOffsetFromTop, finalSize.Width, childInfo.ArrangeLength));
                arrangedOffsetFromTop += childInfo.ArrangeLength;

                LayoutControlPanel.SetArrangeIndex(childInfo.Child, arrangedIndex);
                arrangedIndex++;
            }

            return finalSize;
        }

        /// <summary>
        /// Sets ArrangeLength for each stretch child from the space between the top and bottom
        /// groups, minus the center children's heights.
        /// </summary>
        private void PrepareStretchedChildrenForArrange(double top, double bottom)
        {
            double availableSpace = Math.Max(0, bottom - top - this.centerChildrenDesiredLength);

            // Stretch children are ordered from longest to shortest so that their lengths will calculate properly the arrange lengths
            int maxIndex = this.stretchChildren.Count;
            for (int i = 0; i < maxIndex; i++)
            {
                LayoutControlPanelChildTuple childInfo = this.stretchChildren[i];

                // Each child gets an equal share of the remaining space among itself and the
                // children after it, but never less than its desired height. For example, 200 free
                // with desired heights 120 and 30 gives 120 (share 100), then 80.
                double proportionalLength = availableSpace / (maxIndex - i);
                childInfo.ArrangeLength = Math.Max(proportionalLength, childInfo.Child.DesiredSize.Height);

                // After the space runs out, the clamp keeps it at zero, so any later child falls
                // back to its desired height.
                availableSpace = Math.Max(0, availableSpace - childInfo.ArrangeLength);
            }
        }
    }
}
