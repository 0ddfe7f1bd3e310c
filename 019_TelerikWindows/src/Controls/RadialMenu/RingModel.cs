/*
 * Defines ring models for the radial menu: a base that holds the ring's radii, layout and hit-test
 * switch, and a ring that turns each menu item into a navigation segment.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Telerik.Windows.Controls.RadialMenu
{
    internal abstract class RingModelBase : IHitTestArea
    {
        public RingModelBase(Layout layout)
        {
            this.Layout = layout;
            // Rings start hit-testable; IsVisible stays false until a derived class sets it.
            this.HitTestVisible = true;
        }

        public virtual bool IsVisible { get; protected set; }
        public bool HitTestVisible { get; set; }
        internal double InnerRadius { get; set; }
        internal double OuterRadius { get; set; }
        protected virtual Layout Layout { get; private set; }

        public abstract RadialSegment HitTest(RadPolarPoint point);
    }

    internal class NavigateItemRingModel : RingModel
    {
        public NavigateItemRingModel(Layout layout)
            : base(layout, new NavigateItemLayer())
        {
        }

        protected override void BuildSegments(IEnumerable<RadRadialMenuItem> menuItems)
        {
            // Builds one RadialNavigateItem per menu item, in order, replacing any earlier segment
            // list.
            this.Segments = menuItems.Select(c => new RadialNavigateItem() { TargetItem = c }).ToList();
        }
    }
}
