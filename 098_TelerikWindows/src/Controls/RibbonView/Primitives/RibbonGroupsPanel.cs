/*
 * Lays RadRibbonGroup children out in a row and switches group variants to fit the width reported
 * by the parent RibbonScrollViewer. Measure records each group's width for its current variant.
 * Arrange compares the total width with the available width and changes at most one group's
 * variant per pass, then invalidates measure, so fitting happens over repeated layout passes. A
 * stack keeps each change so the most recent change can be undone when space frees up, and all
 * changes are undone when the panel unloads.
 */
namespace Telerik.Windows.Controls.RibbonView.Primitives
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    /// <summary>
    /// RibbonGroupsPanel class.
    /// </summary>
    public class RibbonGroupsPanel : RibbonPanelBase
    {
        /// <summary>
        /// Overrides the base default spacing of 3 for this panel; the change callback also
        /// remeasures.
        /// </summary>
        private const double DefaultSpacing = 2d;

        /// <summary>
        /// Initializes static members of the <see cref="RibbonGroupsPanel" /> class.
        /// </summary>
        static RibbonGroupsPanel()
        {
            ItemSpacingProperty.OverrideMetadata(typeof(RibbonGroupsPanel), new PropertyMetadata(DefaultSpacing, OnItemSpacingChanged));
        }

        /// <summary>
        /// Each entry is a group and the variant it had before a change; the top entry is the most
        /// recent change.
        /// </summary>
        private readonly Stack<KeyValuePair<RadRibbonGroup, RibbonGroupVariant>> variantStack = new Stack<KeyValuePair<RadRibbonGroup, RibbonGroupVariant>>();

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonGroupsPanel" /> class.
        /// </summary>
        public RibbonGroupsPanel()
        {
            this.Unloaded += this.RibbonGroupsPanel_Unloaded;
        }

        /// <summary>
        /// MeasureOverride.
        /// </summary>
        /// <param name="availableSize">The available size.</param>
        /// <returns>
        /// The resulting size.
        /// </returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            // At zero size the groups are not measured, so GroupSizePerVariant keeps its earlier
            // widths.
            if (availableSize.Height == 0 || availableSize.Width == 0)
            {
                return base.MeasureOverride(availableSize);
            }

            var groups = this.Children.OfType<RadRibbonGroup>();

            double height = 0;
            foreach (var group in groups)
            {
                group.Measure(availableSize);
                // Caching the width per variant lets Arrange estimate the cost of going back to an
                // earlier variant without measuring again.
                group.GroupSizePerVariant[group.Variant] = group.DesiredSize.Width;
                height = Math.Max(height, group.DesiredSize.Height);
            }         

            // Math.Max covers the empty case, where the sum is minus one ItemSpacing.
            return new Size(Math.Max(0, this.GetCurrentWidth(groups)), height);
        }

        /// <summary>
        /// ArrangeOverride.
        /// </summary>
        /// <param name="finalSize">The final size.</param>
        /// <returns>
        /// The resulting size.
        /// </returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            if (finalSize.Height == 0 || finalSize.Width == 0)
            {
                return base.ArrangeOverride(finalSize);
            }

            var groups = this.Children.OfType<RadRibbonGroup>();
            double requiredWidth = this.GetCurrentWidth(groups);

            double availableWidth = this.AvailableWidth;

            // A panel with no RibbonScrollViewer ancestor gets 0 and never changes variants.
            if (!double.IsInfinity(availableWidth) && this.AvailableWidth > 0)
            {
                if (availableWidth < requiredWidth)
                {
                    // Candidates come from visible groups, rightmost first, ordered by Priority
                    // descending, then Variant ascending. The sort is stable, so ties keep the
                    // right-to-left group order.
                    var availableVariants = from g in groups.Where(g => g.Visibility != Visibility.Collapsed).Reverse()
                                            from v in g.Variants
                                            orderby v.Priority descending, v.Variant
                                            select v;

                    var availableVariantsEnumerator = availableVariants.GetEnumerator();
                    while (this.AvailableWidth < requiredWidth && availableVariantsEnumerator.MoveNext())
                    {
                        var groupVariant = availableVariantsEnumerator.Current;
                        var group = groupVariant.Group;
                        // Takes the first candidate whose Variant is greater than the group's
                        // current value.
                        if (groupVariant.Variant > group.Variant)
                        {
                            this.SetVariant(group, groupVariant);
                            this.InvalidateMeasure();
                            // Only one change is made per pass. The next measure records the new
                            // width, and the next arrange repeats this until the row fits or no
                            // candidate is left; children are not arranged in this pass.
                            return finalSize;
                        }
                    }
                }
                else if (this.variantStack.Count > 0)
                {    
                    // Undoes only the most recent change, and only if the row would still fit.
                    // Example: available 500, required 450, group now 60 wide, earlier variant 100
                    // wide gives 490, which is under 500, so the earlier variant is restored.
                    var oldSize = this.variantStack.Peek();
                    var groupWithOldSize = oldSize.Key;
                    RibbonGroupVariant oldVariant = oldSize.Value;

                    double actual = groupWithOldSize.GroupSizePerVariant[groupWithOldSize.Variant];
                    double desired = groupWithOldSize.GroupSizePerVariant[oldVariant];
                    if (availableWidth > (requiredWidth + desired - actual))
                    {
                        this.variantStack.Pop();
                        groupWithOldSize.Variant = oldVariant;
                        this.InvalidateMeasure();
                        return finalSize;
                    }
                }
            }
            
            double currentLeft = 0;
            // Groups of zero width are placed but do not advance X or add spacing.
            foreach (var group in groups)
            {
                double groupWidth = group.DesiredSize.Width;
                group.Arrange(new Rect(currentLeft, 0, groupWidth, finalSize.Height));
                if (groupWidth > 0)
                {
                    currentLeft += groupWidth + this.ItemSpacing;
                }
            }

            return finalSize;
        }

        private static void OnItemSpacingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RibbonPanelBase)d).InvalidateMeasure();
        }

        private double GetCurrentWidth(IEnumerable<RadRibbonGroup> groups)
        {
            // Example: widths 100 and 80 with spacing 2 give 182 - 2 = 180.
            return groups.Sum(i => i.GroupSizePerVariant[i.Variant] + this.ItemSpacing) - this.ItemSpacing;
        }

        /// <summary>
        /// The previous variant is pushed before the change, so restoring undoes changes in reverse
        /// order.
        /// </summary>
        private void SetVariant(RadRibbonGroup group, GroupVariant groupVariant)
        {
            this.variantStack.Push(new KeyValuePair<RadRibbonGroup, RibbonGroupVariant>(group, group.Variant));
            group.Variant = groupVariant.Variant;
        }

        private void RibbonGroupsPanel_Unloaded(object sender, RoutedEventArgs e)
        {
            this.RestoreDefaultGroupVariants();
        }

        /// <summary>
        /// Pops every entry newest first, so a group that was changed twice ends at its first
        /// recorded variant.
        /// </summary>
        private void RestoreDefaultGroupVariants()
        {
            if (this.variantStack != null)
            {
                while (this.variantStack.Count > 0)
                {
                    var stackItem = this.variantStack.Pop();
                    var group = stackItem.Key;
                    var variantBeforeChange = stackItem.Value;

                    group.Variant = variantBeforeChange;
                }
            }
        }
    }
}
