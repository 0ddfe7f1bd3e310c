using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml;
using System.Collections.Generic;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents a RadContextMenu in the automation infrastructure.
    /// </summary>
    public class RadContextMenu : RadMenuBase, IRadContextMenu
    {
        #region Ctor
        public RadContextMenu()
        {
        }
        #endregion Ctor

        #region Methods
        /// <summary>
        /// Selects a loaded element with a specific index.
        /// </summary>
        /// <param name="itemIndex">The Index of the Menu Item that should be selected.</param>
        public void Select(int itemIndex)
        {
            // Only items already loaded into ItemElements can be picked; an index outside that
            // list throws instead of clicking anything.
            ItemElements[itemIndex].User.Click();
        }

        /// <summary>
        /// Assigns the provided Reference to this object
        /// </summary>
        /// <param name="reference"></param>
        public override void AssignReference(AutomationReference reference)
        {
            // The base call has to come first so that the next read of the item lists searches
            // under the new reference.
            base.AssignReference(reference);

            // Clear the items
            items = null;
            itemElements = null;
        }
        #endregion Methods

        /// <summary>
        /// The list is filled on the first read and kept until AssignReference clears it, so items
        /// added later are not seen until then.
        /// </summary>
        public IList<IRadMenuItem> ItemElements
        {
            get
            {
                if (itemElements == null)
                {
                    itemElements = new List<IRadMenuItem>();

                    // Only the first child of the first ItemsPresenter found is searched, and it
                    // is cast to a StackPanel.
                    ItemsPresenter presenter = this.Find.ByType<ItemsPresenter>();
                    // If there is no presenter or it has no children, the result is an empty list
                    // rather than null.
                    if (presenter != null && presenter.Children.Count > 0)
                    {
                        var stackPanel = presenter.Children[0].As<StackPanel>();
                        foreach (var item in stackPanel.Children)
                        {
                            // The tag is lower-cased before the check, so any casing of the menu
                            // item tag matches, and other children such as separators are skipped.
                            if ("radmenuitem".Equals(item.XamlTagBase.ToLower()))
                            {
                                itemElements.Add(item.CastAs<RadMenuItem>());
                            }
                        }
                    }
                }

                return itemElements;
            }
        }

        /// <summary>
        /// This property builds its own list apart from ItemElements, so the two caches can differ
        /// until the next AssignReference.
        /// </summary>
        [System.Obsolete("The property is deprecated. Please use .ItemElements instead.")]
        public IList<RadMenuItem> Items
        {
            get
            {
                if (items == null)
                {
                    items = new List<RadMenuItem>();

                    ItemsPresenter presenter = this.Find.ByType<ItemsPresenter>();
                    if (presenter != null && presenter.Children.Count > 0)
                    {
                        var stackPanel = presenter.Children[0].As<StackPanel>();
                        foreach (var item in stackPanel.Children)
                        {
                            if ("radmenuitem".Equals(item.XamlTagBase.ToLower()))
                            {
                                items.Add(item.CastAs<RadMenuItem>());
                            }
                        }
                    }
                }

                return items;
            }
        }

        /// <summary>
        /// The point at which the ContextMenu was opened.
        /// </summary>
        public Point MousePosition
        {
            get
            {
                return (Point)GetProperty(mousePositionProperty);
            }
        }

        /// <summary>
        /// The point at which the ContextMenu was opened. Horizontal.
        /// </summary>
        public int XMousePosition
        {
            get
            {
                // The casts to int drop the fraction, so a position of 12.9 becomes 12.
                return (int)this.MousePosition.X;
            }
        }

        /// <summary>
        /// The point at which the ContextMenu was opened. Vertical.
        /// </summary>
        public int YMousePosition
        {
            get
            {
                return (int)this.MousePosition.Y;
            }
        }

        /// <summary>
        /// Gets/sets the RoutedEvent name that is currently set as property value.
        /// </summary>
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

        /// <summary>
        /// The horizontal offset to use.
        /// </summary>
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

        /// <summary>
        /// The vertical offset to use.
        /// </summary>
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

        /// <summary>
        /// Gets or sets a value that determines whether this RadContextMenu is opened.
        /// </summary>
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

        /// <summary>
        /// Gets or sets a value that determines whether this RadContextMenu should remain open after a command is executed.
        /// </summary>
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
                // The item tag is read from Mappings and not from a hard-coded literal.
                return Mappings.Get("radmenuitem");
            }
        }

        private static AutomationProperty mousePositionProperty = new AutomationProperty("MousePosition", typeof(Point));
        private static AutomationProperty eventNameProperty = new AutomationProperty("EventName", typeof(string));
        private static AutomationProperty horizontalOffsetProperty = new AutomationProperty("HorizontalOffset", typeof(double));
        private static AutomationProperty verticalOffsetProperty = new AutomationProperty("VerticalOffset", typeof(double));
        private static AutomationProperty isOpenProperty = new AutomationProperty("IsOpen", typeof(bool));
        private static AutomationProperty staysOpenProperty = new AutomationProperty("StaysOpen", typeof(bool));
        private IList<RadMenuItem> items;
        private IList<IRadMenuItem> itemElements;

    }
}
