using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telerik.Windows.Controls.RadialMenu
{
    /// <summary>
    /// A point in polar coordinates around the menu's centre: its distance and its angle in degrees
    /// (counterclockwise from the positive x axis).
    /// </summary>
    public struct RadPolarPoint
    {
        public RadPolarPoint(double radius, double angle)
            : this()
        {
            this.Radius = radius;
            this.Angle = angle;
        }

        public double Radius { get; private set; }

        public double Angle { get; private set; }
    }

    /// <summary>
    /// A part of the menu that tells which segment lies under a point.
    /// </summary>
    internal interface IHitTestArea
    {
        bool HitTestVisible { get; }

        RadialSegment HitTest(RadPolarPoint point);
    }

    /// <summary>
    /// The place of a segment: the angle it starts at, the angle it spans (degrees, counterclockwise), and the
    /// radii it lies between.
    /// </summary>
    public class RadialLayoutSlot
    {
        public double StartAngle { get; set; }

        public double SweepAngle { get; set; }

        public double InnerRadius { get; set; }

        public double OuterRadius { get; set; }

        internal bool Contains(RadPolarPoint point)
        {
            if (point.Radius < this.InnerRadius || point.Radius > this.OuterRadius)
            {
                return false;
            }

            double offset = (point.Angle - this.StartAngle) % 360;
            if (offset < 0)
            {
                offset += 360;
            }

            return offset < this.SweepAngle;
        }
    }

    /// <summary>
    /// A segment of a ring, showing a menu item.
    /// </summary>
    public class RadialSegment
    {
        public RadialSegment()
        {
            this.LayoutSlot = new RadialLayoutSlot();
        }

        public RadialLayoutSlot LayoutSlot { get; private set; }

        public RadRadialMenuItem TargetItem { get; internal set; }
    }

    /// <summary>
    /// A segment of the outer ring: the button that leads to the next level of its item.
    /// </summary>
    public class RadialNavigateItem : RadialSegment
    {
    }

    /// <summary>
    /// How the segments of a ring are laid out around the centre.
    /// </summary>
    public abstract class Layout
    {
        public double StartAngle { get; set; }

        internal abstract double GetSweepAngle(int count);

        internal double GetStartAngle(int index, int count)
        {
            return (this.StartAngle + (index * this.GetSweepAngle(count))) % 360;
        }
    }

    /// <summary>
    /// Eight segments of 45 degrees each, whatever the number of items.
    /// </summary>
    public class FixedSegmentLayout : Layout
    {
        internal const int SegmentCount = 8;

        internal override double GetSweepAngle(int count)
        {
            return 360d / SegmentCount;
        }
    }

    /// <summary>
    /// A ring of segments, one for each item of the shown level, and the layer that draws them.
    /// </summary>
    internal class RingModel : RingModelBase
    {
        public RingModel(Layout layout, LayerBase layer)
            : base(layout)
        {
            this.Layer = layer;
            this.Segments = new List<RadialSegment>();
            layer.Model = this;
        }

        public LayerBase Layer { get; private set; }

        public IEnumerable<RadialSegment> Segments { get; protected set; }

        public override RadialSegment HitTest(RadPolarPoint point)
        {
            if (!this.IsVisible || point.Radius < this.InnerRadius || point.Radius > this.OuterRadius)
            {
                return null;
            }

            return this.Segments.FirstOrDefault(s => s.LayoutSlot.Contains(point));
        }

        internal void Build(IEnumerable<RadRadialMenuItem> menuItems)
        {
            this.BuildSegments(menuItems.Take(FixedSegmentLayout.SegmentCount).ToList());
            this.UpdateSlots();
        }

        /// <summary>
        /// Places the segments around the ring from the layout's start angle.
        /// </summary>
        internal void UpdateSlots()
        {
            int index = 0;
            int count = this.Segments.Count();
            foreach (RadialSegment segment in this.Segments)
            {
                segment.LayoutSlot.StartAngle = this.Layout.GetStartAngle(index++, count);
                segment.LayoutSlot.SweepAngle = this.Layout.GetSweepAngle(count);
                segment.LayoutSlot.InnerRadius = this.InnerRadius;
                segment.LayoutSlot.OuterRadius = this.OuterRadius;
            }

            this.Layer.Update();
        }

        internal void SetVisible(bool isVisible)
        {
            this.IsVisible = isVisible;
            this.Layer.SetVisible(isVisible);
        }

        protected virtual void BuildSegments(IEnumerable<RadRadialMenuItem> menuItems)
        {
            this.Segments = menuItems.Select(item =>
            {
                var segment = new RadialSegment() { TargetItem = item };
                item.Segment = segment;
                return segment;
            }).ToList();
        }
    }

    /// <summary>
    /// What the menu shows now: the items entered (the top one is the shown level) and the start angle of each level.
    /// </summary>
    internal class RadialMenuViewState
    {
        public RadialMenuViewState()
        {
            this.MenuLevels = new Stack<RadRadialMenuItem>();
            this.StartAngleLevels = new List<double>();
        }

        public Stack<RadRadialMenuItem> MenuLevels { get; private set; }

        public List<double> StartAngleLevels { get; private set; }
    }

    /// <summary>
    /// The model of a radial menu: its items, the content ring (the items of the shown level, between the inner
    /// radius and the navigation radius) and the navigation ring (a button outside each item that has child items),
    /// and the levels the user has entered.
    /// </summary>
    internal class RadialMenuModel
    {
        private readonly RadRadialMenu owner;

        public RadialMenuModel(RadRadialMenu owner)
        {
            this.owner = owner;
            this.Layout = new FixedSegmentLayout() { StartAngle = (double)RadRadialMenu.StartAngleProperty.DefaultMetadata.DefaultValue };
            this.ViewState = new RadialMenuViewState();
            this.MenuItems = new ObservableCollection<RadRadialMenuItem>();
            this.MenuItems.CollectionChanged += this.OnMenuItemsChanged;
            this.ContentRing = new RingModel(this.Layout, new ItemsLayer());
            this.NavigateRing = new NavigateItemRingModel(this.Layout);
        }

        public ObservableCollection<RadRadialMenuItem> MenuItems { get; private set; }

        public Layout Layout { get; private set; }

        public RadialMenuViewState ViewState { get; private set; }

        public RingModel ContentRing { get; private set; }

        public RingModel NavigateRing { get; private set; }

        public bool LayersInitialized { get; set; }

        /// <summary>
        /// The items of the shown level.
        /// </summary>
        private IEnumerable<RadRadialMenuItem> CurrentItems
        {
            get
            {
                RadRadialMenuItem level = this.ViewState.MenuLevels.FirstOrDefault();
                return level != null ? (IEnumerable<RadRadialMenuItem>)level.ChildItems : this.MenuItems;
            }
        }

        public void InitializeLayers()
        {
            if (this.LayersInitialized)
            {
                return;
            }

            foreach (RingModel ring in new[] { this.ContentRing, this.NavigateRing })
            {
                this.owner.InitializeLayer(ring.Layer);
                this.owner.HitTestService.UnregisterArea(ring);
                this.owner.HitTestService.RegisterArea(ring);
                ring.SetVisible(this.owner.IsOpen);
            }

            this.LayersInitialized = true;
            this.UpdateRingsVisualPanel();
            this.BuildRings();
        }

        public void UpdateItemsSelection(IEnumerable<RadRadialMenuItem> items)
        {
            foreach (RadRadialMenuItem item in items)
            {
                this.owner.VisualstateService.UpdateItemSelectionState(item);
            }
        }

        /// <summary>
        /// The items (and their child items) ask their commands again whether they can run.
        /// </summary>
        public void InvalidateRequerySuggested(IEnumerable<RadRadialMenuItem> items)
        {
            foreach (RadRadialMenuItem item in items)
            {
                item.UpdateCanExecute();
                this.InvalidateRequerySuggested(item.ChildItems);
            }
        }

        public void ShowView()
        {
            this.BuildRings();
            this.ContentRing.SetVisible(true);
            this.NavigateRing.SetVisible(true);
        }

        public void HideView()
        {
            this.ContentRing.SetVisible(false);
            this.NavigateRing.SetVisible(false);
        }

        public void ResetViewState()
        {
            this.ViewState.MenuLevels.Clear();
            this.ViewState.StartAngleLevels.Clear();
            this.Layout.StartAngle = this.owner.StartAngleCache;
            if (this.owner.MenuButton != null)
            {
                this.owner.MenuButton.TransformToNormal();
            }

            this.BuildRings();
        }

        /// <summary>
        /// Shows the level of the context's target (the first level for none). Going forward the target is entered
        /// as a new level; going back the caller has already left the level.
        /// </summary>
        public void NavigateToView(NavigateContext context, bool isBackButtonPressed)
        {
            if (!isBackButtonPressed && context.MenuItemTarget != null)
            {
                this.ViewState.MenuLevels.Push(context.MenuItemTarget);
                this.ViewState.StartAngleLevels.Add(context.StartAngle);
            }

            this.Layout.StartAngle = context.MenuItemTarget == null ? this.owner.StartAngleCache : context.StartAngle;
            if (this.owner.MenuButton != null)
            {
                if (this.ViewState.MenuLevels.Count > 0)
                {
                    this.owner.MenuButton.TransformToBackButton();
                }
                else
                {
                    this.owner.MenuButton.TransformToNormal();
                }
            }

            this.BuildRings();
        }

        public void UpdateStartAngle(double startAngle)
        {
            if (this.ViewState.MenuLevels.Count == 0)
            {
                this.Layout.StartAngle = startAngle;
            }
        }

        /// <summary>
        /// Takes the ring radii from the menu's size and lays the segments out again.
        /// </summary>
        public void UpdateRingsRadius()
        {
            this.ContentRing.InnerRadius = this.owner.InnerRadiusCache;
            this.ContentRing.OuterRadius = this.owner.InnerNavigationRadiusCache;
            this.NavigateRing.InnerRadius = this.owner.InnerNavigationRadiusCache;
            this.NavigateRing.OuterRadius = this.owner.OuterRadiusCache;
            this.ContentRing.UpdateSlots();
            this.NavigateRing.UpdateSlots();
        }

        /// <summary>
        /// Gives the rings' backgrounds the menu's background styles.
        /// </summary>
        public void UpdateRingsVisualPanel()
        {
            this.ContentRing.Layer.ApplyBackgroundStyle(this.owner.ContentMenuBackgroundStyle);
            this.NavigateRing.Layer.ApplyBackgroundStyle(this.owner.NavigationMenuBackgroundStyle);
        }

        private void BuildRings()
        {
            List<RadRadialMenuItem> items = this.CurrentItems.ToList();
            this.ContentRing.Build(items);
            this.NavigateRing.Build(items);
        }

        private void OnMenuItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (RadRadialMenuItem item in e.OldItems)
                {
                    item.Menu = null;
                }
            }

            if (e.NewItems != null)
            {
                foreach (RadRadialMenuItem item in e.NewItems)
                {
                    item.Menu = this.owner;
                    item.ParentItem = null;
                }
            }

            if (this.ViewState.MenuLevels.Count == 0)
            {
                this.BuildRings();
            }
        }
    }
}
