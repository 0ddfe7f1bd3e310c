/*
 * Wraps a book-style items control for UI automation. It reads and writes two dependency
 * properties through automation property descriptors, collects the book's page items, finds which
 * visible pages sit on the left and right edges of the items presenter, and turns pages with a
 * mouse drag from a corner of the control. The page list is built on first access and kept in a
 * field. AssignReference clears that field, so the next read walks the visual tree again. Both
 * edge lookups read the cached list and filter it by the pages' current visibility and screen
 * position.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf {
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using System.Collections.Generic;
    using System.Drawing;
    using Visibility = ArtOfTest.WebAii.Silverlight.UI.Visibility;
    
    
    /// <summary>
    /// Telerik RadBook control
    /// </summary>
    public class RadBook : ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsControl, IRadBook {
        
        /// <summary>
        /// Shared by all instances: the name and type tell GetProperty and SetProperty which
        /// dependency property to read or write and how to convert its value.
        /// </summary>
        private static AutomationProperty foldSizeProperty = new AutomationProperty("FoldSize", typeof(ArtOfTest.WebAii.Silverlight.UI.Size));
        
        /// <summary>
        /// Same pattern as the fold size descriptor, typed as bool so the getter's cast matches.
        /// </summary>
        private static AutomationProperty isKeyboardNavigationEnabledProperty = new AutomationProperty("IsKeyboardNavigationEnabled", typeof(bool));
        
        /// <summary>
        /// Cached page list. Null means it has not been built yet or was cleared by
        /// AssignReference.
        /// </summary>
        private IList<IRadBookItem> itemElements;
        
        /// <summary>
        /// Initializes a new instance of the RadBook class
        /// </summary>
        public RadBook() {
        }
        
        /// <summary>
        /// Gets or sets the value of 'IsKeyboardNavigationEnabled' dependency property from the bool type.
        /// </summary>
        public bool IsKeyboardNavigationEnabled {
            get {
                // GetProperty returns an object, which is unboxed to bool here.
                return ((bool)(this.GetProperty(isKeyboardNavigationEnabledProperty)));
            }
            set {
                this.SetProperty(isKeyboardNavigationEnabledProperty, value);
            }
        }
        
        /// <summary>
        /// Gets or sets the value of 'FoldSize' dependency property from the Size type.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Size FoldSize {
            get {
                // Unboxed to the automation Size type named in the descriptor.
                return ((ArtOfTest.WebAii.Silverlight.UI.Size)(this.GetProperty(foldSizeProperty)));
            }
            set {
                this.SetProperty(foldSizeProperty, value);
            }
        }
        
        public IList<IRadBookItem> BookItemElements {
            get {
                if ((this.itemElements == null)) {
                    this.itemElements = new List<IRadBookItem>();
                    // Starts at the first element of type RadBookItem and follows
                    // NextSibling<RadBookItem> until it returns null. Only that first match and
                    // its following siblings are collected, in visual order.
                    for (IRadBookItem item = this.Find.ByType("RadBookItem").CastAs<IRadBookItem>(); (item != null); item = item.CastAs<ArtOfTest.WebAii.Silverlight.FrameworkElement>().NextSibling<RadBookItem>()) {
                        this.itemElements.Add(item);
                    }
                }
                // Returns the cached list, even if pages were added or removed after it was built.
                return itemElements;
            }
        }
        
        /// <summary>
        /// Gets the visible page whose screen left edge exactly equals the items presenter's left
        /// edge. For example, if the presenter's Left is 100 and the visible pages start at 100 and
        /// 400, the page at 100 is returned. Returns null when no visible page matches.
        /// </summary>
        public IRadBookItem LeftPageItemElement {
            get {
                System.Drawing.Rectangle rectangle = this.Find.ByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsPresenter>().GetScreenRectangle();
                foreach (IRadBookItem page in this.BookItemElements) {
                    if ((page.ComputedVisibility == Visibility.Visible)) {
                        if ((page.CastAs<ArtOfTest.WebAii.Silverlight.FrameworkElement>().GetScreenRectangle().Left == rectangle.Left)) {
                            return page;
                        }
                    }
                }
                // Reached when every cached page is hidden or offset from the presenter's left
                // edge.
                return null;
            }
        }
        
        /// <summary>
        /// Mirror of LeftPageItemElement that compares right edges. It returns the first visible
        /// page whose Right equals the presenter's Right, or null.
        /// </summary>
        public IRadBookItem RightPageItemElement {
            get {
                System.Drawing.Rectangle rectangle = this.Find.ByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsPresenter>().GetScreenRectangle();
                foreach (IRadBookItem page in this.BookItemElements) {
                    if ((page.ComputedVisibility == Visibility.Visible)) {
                        if ((page.CastAs<ArtOfTest.WebAii.Silverlight.FrameworkElement>().GetScreenRectangle().Right == rectangle.Right)) {
                            return page;
                        }
                    }
                }
                return null;
            }
        }
        
        /// <summary>
        /// This method refreshes the cache for the associated child elements when searching
        /// </summary>
        /// <remarks>
        /// A searchable parent element will cache all its child elements the first time they are searched in the visual tree
        /// This method will clear the cache and the child elements will be searched in visual tree again.
        /// </remarks>
        /// <param name="reference">Automation reference of the parent element</param>
        public override void AssignReference(AutomationReference reference) {
            base.AssignReference(reference);
            // Runs after the base call so the next BookItemElements read rebuilds the list under
            // the new reference.
            this.itemElements = null;
        }
        
        public void TurnPage(TurnPagePosition position) {
            // Uses a default inward drag of 20 pixels on each axis.
            this.TurnPage(position, 20);
        }
        
        public void TurnPage(TurnPagePosition position, int offset) {
            // All coordinates are screen pixels taken from the control's own bounds, not from a
            // single page.
            System.Drawing.Rectangle screenRect = this.GetScreenRectangle();
            System.Drawing.Point start = default(System.Drawing.Point);
            System.Drawing.Point end = default(System.Drawing.Point);
            // Each case starts at the named corner and ends offset pixels inward on both axes. For
            // example, with bounds Left=100, Top=50, Right=700, Bottom=450, RightBottom and offset
            // 20 give a start of (700,450) and an end of (680,430). A value that matches no case
            // leaves both points at (0,0).
            switch (position) {
                case TurnPagePosition.LeftBottom:
                    start.X = screenRect.Left;
                    start.Y = screenRect.Bottom;
                    end.X = (screenRect.Left + offset);
                    end.Y = (screenRect.Bottom - offset);
                    break;
                case TurnPagePosition.LeftTop:
                    start.X = screenRect.Left;
                    start.Y = screenRect.Top;
                    end.X = (screenRect.Left + offset);
                    end.Y = (screenRect.Top + offset);
                    break;
                case TurnPagePosition.RightBottom:
                    start.X = screenRect.Right;
                    start.Y = screenRect.Bottom;
                    end.X = (screenRect.Right - offset);
                    end.Y = (screenRect.Bottom - offset);
                    break;
                case TurnPagePosition.RightTop:
                    start.X = screenRect.Right;
                    start.Y = screenRect.Top;
                    end.X = (screenRect.Right - offset);
                    end.Y = (screenRect.Top + offset);
                    break;
            }
            // The pointer first moves from the corner to the end point, then left-clicks where the
            // move ended.
            this.Application.Desktop.Mouse.Move(start, end);
            this.Application.Desktop.Mouse.Click(MouseClickType.LeftClick, end);
        }
    }
}
