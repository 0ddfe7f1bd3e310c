using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Input.Touch;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The size of a tile in placeholders: one, two side by side, or two by two.
    /// </summary>
    public enum TileType
    {
        Single,
        Double,
        Quadruple
    }

    /// <summary>
    /// Where the user may drag tiles to: nowhere (None, Disabled), within their group, or into other groups.
    /// </summary>
    public enum TileReorderMode
    {
        None,
        Disabled,
        InGroup,
        BetweenGroups
    }

    /// <summary>
    /// The mouse buttons that select tiles.
    /// </summary>
    [Flags]
    public enum SelectionMouseButton
    {
        Left = 1,
        Right = 2
    }

    /// <summary>
    /// Data of <see cref="RadTileList.AutoGeneratingTile"/>: the tile made for an item; Cancel leaves it out.
    /// </summary>
    public class AutoGeneratingTileEventArgs : CancelEventArgs
    {
        public AutoGeneratingTileEventArgs(Tile tile)
        {
            this.Tile = tile;
        }

        public Tile Tile { get; private set; }
    }

    /// <summary>
    /// An item of a <see cref="RadTileList"/>: content of one, two or four placeholders, placed by
    /// the tile list at a row and column of its group; a tap selects it.
    /// </summary>
    public class Tile : ContentControl
    {
        public static readonly DependencyProperty TileTypeProperty =
            DependencyProperty.Register("TileType", typeof(TileType), typeof(Tile), new FrameworkPropertyMetadata(TileType.Single, FrameworkPropertyMetadataOptions.AffectsParentMeasure));

        public static readonly DependencyProperty DisplayIndexProperty =
            DependencyProperty.Register("DisplayIndex", typeof(int?), typeof(Tile), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsParentArrange));

        public static readonly DependencyProperty IsSelectedProperty =
            System.Windows.Controls.Primitives.Selector.IsSelectedProperty.AddOwner(typeof(Tile), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsSelectedChanged));

        public static readonly DependencyProperty GroupProperty =
            DependencyProperty.Register("Group", typeof(TileGroup), typeof(Tile), new PropertyMetadata(null));

        public Tile()
        {
            TouchManager.AddTapEventHandler(this, this.OnTap, false);
            Telerik.Windows.DragDrop.DragDropManager.SetAllowDrag(this, true);
        }

        public TileType TileType
        {
            get { return (TileType)this.GetValue(TileTypeProperty); }
            set { this.SetValue(TileTypeProperty, value); }
        }

        public int? DisplayIndex
        {
            get { return (int?)this.GetValue(DisplayIndexProperty); }
            set { this.SetValue(DisplayIndexProperty, value); }
        }

        public bool IsSelected
        {
            get { return (bool)this.GetValue(IsSelectedProperty); }
            set { this.SetValue(IsSelectedProperty, value); }
        }

        /// <summary>
        /// The group the tile is shown in.
        /// </summary>
        public TileGroup Group
        {
            get { return (TileGroup)this.GetValue(GroupProperty); }
            set { this.SetValue(GroupProperty, value); }
        }

        public RadTileList ParentTileList
        {
            get { return this.ParentOfType<RadTileList>(); }
        }

        internal int Row { get; set; }

        internal int Column { get; set; }

        /// <summary>
        /// The placement the tile moves to while tiles are reordered.
        /// </summary>
        internal int NewRow { get; set; }

        internal int NewColumn { get; set; }

        /// <summary>
        /// Where the tile was before a reordering moved it, for its move animation.
        /// </summary>
        internal Point OldLocation { get; set; }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new TileAutomationPeer(this);
        }

        /// <summary>
        /// A change of IsSelected made in code or by a binding goes to the tile list's selection;
        /// the list's own changes come back here inside its selection batch and are left alone there.
        /// </summary>
        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Tile tile = (Tile)d;
            RadTileList tileList = tile.ParentTileList;
            if (tileList != null)
            {
                tileList.HandledIsSelectedChanged(tile);
            }
        }

        private void OnTap(object sender, TapEventArgs e)
        {
            RadTileList tileList = this.ParentTileList;
            if (tileList != null && TouchManager.IsTouchInput(e.StylusDevice, this, e.OriginalSource as UIElement))
            {
                tileList.OnTileTap(this);
            }
        }
    }

    /// <summary>
    /// Shows the tiles of one group (its data context), laid out by a <see cref="TileListPanel"/>
    /// from column <see cref="FirstColumnIndex"/> of the tile list on.
    /// </summary>
    public class TileGroupContainer : ItemsControl
    {
        private static readonly ItemsPanelTemplate TilePanelTemplate = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(TileListPanel)));

        public TileGroupContainer()
        {
            this.ItemsPanel = TilePanelTemplate;
            this.SetBinding(ItemsSourceProperty, new Binding("Items"));
        }

        public TileGroup Group
        {
            get { return this.DataContext as TileGroup; }
        }

        internal int FirstColumnIndex { get; set; }

        /// <summary>
        /// The columns the group's visible tiles take: where they were placed, and at least what
        /// their placeholders need in bands two columns wide over the list's rows.
        /// </summary>
        internal int ColumnsCount
        {
            get
            {
                TileGroup group = this.Group;
                if (group == null)
                {
                    return 0;
                }

                var tiles = group.Items.Where(t => t.Visibility == Visibility.Visible).ToList();
                if (tiles.Count == 0)
                {
                    return 0;
                }

                RadTileList tileList = this.ParentOfType<RadTileList>();
                int rows = Math.Max(1, tileList != null ? tileList.RowsCount : 1);
                int slots = tiles.Sum(t => SpanOf(t) * (t.TileType == TileType.Quadruple ? 2 : 1));
                int byPlaceholders = 2 * (int)Math.Ceiling(slots / (2.0 * rows));
                int byPlacement = tiles.Max(t => t.Column + SpanOf(t)) - this.FirstColumnIndex;
                return Math.Max(byPlaceholders, byPlacement);
            }
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is Tile;
        }

        private static int SpanOf(Tile tile)
        {
            return tile.TileType == TileType.Single ? 1 : 2;
        }
    }

    /// <summary>
    /// Scrolls a drop target (while something is dragged over its edge).
    /// </summary>
    public interface IScrollingServiceCore
    {
        void ScrollHorizontal(double offsetX);

        void ScrollVertical(double offsetY);
    }

    /// <summary>
    /// The viewport of a scrollable drop target.
    /// </summary>
    public interface IScrollingInfo
    {
        double ExtentHeight { get; }

        double ExtentWidth { get; }

        double HorizontalOffset { get; }

        double VerticalOffset { get; }

        double ViewportWidth { get; }

        double ViewportHeight { get; }

        Point TransformFromDropTargetToViewPort(Point positionInDropTarget);
    }

    /// <summary>
    /// Renders an element to an image (a drag cue of a tile).
    /// </summary>
    internal static class FrameworkElementToImageConverter
    {
        internal static Image ToImage(FrameworkElement element)
        {
            int width = Math.Max(1, (int)Math.Ceiling(element.ActualWidth));
            int height = Math.Max(1, (int)Math.Ceiling(element.ActualHeight));
            var bitmap = new System.Windows.Media.Imaging.RenderTargetBitmap(width, height, 96, 96, System.Windows.Media.PixelFormats.Pbgra32);
            bitmap.Render(element);
            return new Image { Source = bitmap, Width = width, Height = height };
        }
    }

    internal static class ApplicationHelper
    {
        /// <summary>
        /// The main window of the application, if there is one.
        /// </summary>
        internal static UIElement RootVisual
        {
            get { return Application.Current != null ? Application.Current.MainWindow : null; }
        }

        private static bool? isFullTrust;

        /// <summary>
        /// Whether the application runs with full trust (unrestricted UI permission).
        /// </summary>
        internal static bool IsFullTrust
        {
            get
            {
                if (!isFullTrust.HasValue)
                {
                    try
                    {
                        new System.Security.Permissions.UIPermission(System.Security.Permissions.PermissionState.Unrestricted).Demand();
                        isFullTrust = true;
                    }
                    catch (System.Security.SecurityException)
                    {
                        isFullTrust = false;
                    }
                }

                return isFullTrust.Value;
            }
        }

        /// <summary>
        /// The screen location of the application's main window; the screen origin without one.
        /// </summary>
        internal static Point ApplicationLocation
        {
            get
            {
                Window mainWindow = Application.Current != null ? Application.Current.MainWindow : null;
                if (mainWindow == null || double.IsNaN(mainWindow.Left) || double.IsNaN(mainWindow.Top))
                {
                    return new Point();
                }

                return mainWindow.WindowState == WindowState.Maximized ? new Point() : new Point(mainWindow.Left, mainWindow.Top);
            }
        }
    }

    public static partial class ElementExtensions
    {
        /// <summary>
        /// The elements of type T under a point of the element (topmost first).
        /// </summary>
        public static System.Collections.Generic.IEnumerable<T> GetElementsInHostCoordinates<T>(this UIElement element, Point point) where T : DependencyObject
        {
            var found = new System.Collections.Generic.List<T>();
            System.Windows.Media.VisualTreeHelper.HitTest(
                element,
                null,
                result =>
                {
                    T match = result.VisualHit as T ?? result.VisualHit.ParentOfType<T>();
                    if (match != null && !found.Contains(match))
                    {
                        found.Add(match);
                    }
                    return System.Windows.Media.HitTestResultBehavior.Continue;
                },
                new System.Windows.Media.PointHitTestParameters(point));
            return found;
        }

        /// <summary>
        /// The elements of type T that a rectangle of the element touches.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<T> GetElementsInHostCoordinates<T>(this UIElement element, Rect rect) where T : DependencyObject
        {
            var found = new System.Collections.Generic.List<T>();
            System.Windows.Media.VisualTreeHelper.HitTest(
                element,
                null,
                result =>
                {
                    T match = result.VisualHit as T ?? result.VisualHit.ParentOfType<T>();
                    if (match != null && !found.Contains(match))
                    {
                        found.Add(match);
                    }
                    return System.Windows.Media.HitTestResultBehavior.Continue;
                },
                new System.Windows.Media.GeometryHitTestParameters(new System.Windows.Media.RectangleGeometry(rect)));
            return found;
        }
    }
}

namespace Telerik.Windows.Automation.Peers
{
    using System.Windows.Automation.Peers;
    using Telerik.Windows.Controls;

    public class RadTileListAutomationPeer : ItemsControlAutomationPeer
    {
        public RadTileListAutomationPeer(RadTileList owner)
            : base(owner)
        {
        }

        protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
        {
            return new RadListBoxItemAutomationPeer(item, this);
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.List;
        }

        protected override string GetClassNameCore()
        {
            return "RadTileList";
        }

        protected override string GetAutomationIdCore()
        {
            string id = ((RadTileList)this.Owner).CachedAutomationId;
            return string.IsNullOrEmpty(id) ? base.GetAutomationIdCore() : id;
        }
    }

    public class TileAutomationPeer : FrameworkElementAutomationPeer
    {
        public TileAutomationPeer(Tile owner)
            : base(owner)
        {
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.ListItem;
        }

        protected override string GetClassNameCore()
        {
            return "Tile";
        }
    }
}
