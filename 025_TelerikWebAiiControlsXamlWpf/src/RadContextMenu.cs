/*
 * Wraps a context menu for UI automation. Item wrappers are built lazily from the first StackPanel
 * inside the menu's ItemsPresenter and kept in a field. AssignReference drops that field when the
 * wrapper is rebound to a new element, so the next read rebuilds the list. Popup state (IsOpen,
 * StaysOpen, the offsets, the triggering event name and the mouse position) is read, and mostly
 * written, on the live control through AutomationProperty descriptors. Select clicks an item by
 * its index in the cached list.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using System.Collections.Generic;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Controls.Xaml.Wpf;


namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadContextMenu : RadMenuBase, IRadContextMenu
    {
        /// <summary>
        /// Null means the list is not built yet; AssignReference sets it back to null.
        /// </summary>
        private IList<IRadMenuItem> itemElements;

        /// <summary>
        /// Static descriptors shared by all instances; each name must match a property on the live
        /// menu, and each declared type is what the matching getter casts to.
        /// </summary>
        private static AutomationProperty mousePositionProperty =
          new AutomationProperty("MousePosition", typeof(Point));
        private static AutomationProperty eventNameProperty =
           new AutomationProperty("EventName", typeof(string));
        private static AutomationProperty horizontalOffsetProperty =
           new AutomationProperty("HorizontalOffset", typeof(double));
        private static AutomationProperty verticalOffsetProperty =
           new AutomationProperty("VerticalOffset", typeof(double));
        private static AutomationProperty isOpenProperty =
           new AutomationProperty("IsOpen", typeof(bool));
        private static AutomationProperty staysOpenProperty =
           new AutomationProperty("StaysOpen", typeof(bool));
        #region Properties

        public IList<IRadMenuItem> ItemElements
        {
            get
            {
                if (this.itemElements == null)
                {
                    this.itemElements = new List<IRadMenuItem>();

                    // If no ItemsPresenter is found, or it has no children, the list stays empty
                    // rather than null and stays cached until the next AssignReference.
                    ItemsPresenter itemsPresenter = Find.ByType<ItemsPresenter>();
                    if (itemsPresenter != null && itemsPresenter.Children.Count > 0)
                    {
                        // Only the presenter's first child is examined, and it must be a
                        // StackPanel that holds the items directly.
                        StackPanel panel = itemsPresenter.Children[0].As<StackPanel>();

                        foreach (FrameworkElement item in panel.Children)
                        {
                            // Lower-casing the tag makes the match case-insensitive; children that
                            // are not menu items are skipped, so the list positions count menu
                            // items only.
                            if ("radmenuitem".Equals(item.XamlTagBase.ToLower()))
                            {
                                this.itemElements.Add(item.CastAs<RadMenuItem>());
                            }
                        }
                    }
                }

                return this.itemElements;
            }
        }

        public Point MousePosition
        {
            get
            {
                return (Point)GetProperty(mousePositionProperty);
            }
        }

        /// <summary>
        /// The cast truncates toward zero, so an X of 12.7 gives 12; YMousePosition does the same
        /// for Y.
        /// </summary>
        public int XMousePosition
        {
            get
            {
                return (int)this.MousePosition.X;
            }
        }

        public int YMousePosition
        {
            get
            {
                return (int)this.MousePosition.Y;
            }
        }

        public string EventName
        {
            get
            {
                return (string)GetProperty(eventNameProperty);
            }

            set
            {
                SetProperty(eventNameProperty, value);
            }
        }

        public double HorizontalOffset
        {
            get
            {
                return (double)GetProperty(horizontalOffsetProperty);
            }

            set
            {
                SetProperty(horizontalOffsetProperty, value);
            }
        }

        public double VerticalOffset
        {
            get
            {
                return (double)GetProperty(verticalOffsetProperty);
            }

            set
            {
                SetProperty(verticalOffsetProperty, value);
            }
        }

        public bool IsOpen
        {
            get
            {
                return (bool)GetProperty(isOpenProperty);
            }

            set
            {
                SetProperty(isOpenProperty, value);
            }
        }

        public bool StaysOpen
        {
            get
            {
                return (bool)GetProperty(staysOpenProperty);
            }

            set
            {
                SetProperty(staysOpenProperty, value);
            }
        }

        private string ItemXamlTag
        {
            get
            {
                return this.Mappings.Get("radmenuitem");
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Clearing the cache after rebinding makes ItemElements read the new element's items
        /// instead of the old element's.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            this.itemElements = null;
        }
        /// <summary>
        /// itemIndex is a position in ItemElements, which counts only menu items; an index outside
        /// that list fails before anything is clicked.
        /// </summary>
        public void Select(int itemIndex)
        {
            this.ItemElements[itemIndex].User.Click();
        }
        #endregion Methods
    }
}
