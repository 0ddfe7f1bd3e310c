/*
 * Automates a book control: reads and writes its keyboard navigation flag and fold size through
 * automation properties, lists its pages, finds which visible page sits at the left or right edge,
 * and turns pages by dragging the mouse from a corner. Each page list is built once by walking
 * sibling items from the first one found. It stays cached until AssignReference clears it, so the
 * edge lookups reuse that cache. Each obsolete member mirrors a newer one but works with the
 * concrete RadBookItem type instead of the interface.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml;

using ArtOfTest.WebAii.Core;
using Size = ArtOfTest.WebAii.Silverlight.UI.Size;
using Rectangle = System.Drawing.Rectangle;
using Point = System.Drawing.Point;

namespace Telerik.WebAii.Controls.Xaml
{
    public class RadBook : ItemsControl, IRadBook
    {
        private IList<RadBookItem> items;
        private IList<IRadBookItem> itemElements;

        public RadBook()
            : base()
        {
        }

        public bool IsKeyboardNavigationEnabled
        {
            get
            {
                return (bool)GetProperty(isKeyboardNavigationEnabledProperty);
            }
            set
            {
                SetProperty(isKeyboardNavigationEnabledProperty, value);
            }
        }

        public Size FoldSize
        {
            get
            {
                return (Size)GetProperty(foldSizeProperty);
            }
            set
            {
                SetProperty(foldSizeProperty, value);
            }
        }


        /// <summary>
        /// Built lazily: finds the first item, then follows NextSibling of type RadBookItem until
        /// it yields null, so only items that are siblings of the first one are listed; when the
        /// first search yields null the list stays empty.
        /// </summary>
        public IList<IRadBookItem> BookItemElements
        {
            get
            {
                if (itemElements == null)
                {
                    itemElements = new List<IRadBookItem>();
                    
                    IRadBookItem item = Find.ByType<RadBookItem>();

                    while (null != item)
                    {
                        itemElements.Add(item);

                        // The interface is cast back to a framework element because NextSibling is
                        // called on that type.
                        item = item.CastAs<FrameworkElement>().NextSibling<RadBookItem>();
                    }
                }

                return itemElements;
            }
        }

        [Obsolete("The property is deprecated. Please use BookItemElements instead.")]
        public IList<RadBookItem> BookItems
        {
            get
            {
                if (items == null)
                {
                    items = new List<RadBookItem>();

                    RadBookItem item = Find.ByType<RadBookItem>();

                    while (null != item)
                    {
                        items.Add(item);

                        item = item.NextSibling<RadBookItem>();
                    }
                }

                return items;
            }
        }

        /// <summary>
        /// A page counts as left when it is visible and its screen left edge equals exactly that of
        /// the items presenter; the first match in list order wins, and null means no visible page
        /// touches that edge.
        /// </summary>
        public IRadBookItem LeftPageItemElement
        {
            get
            {
                Rectangle listBoxRectangle = Find.ByType<ItemsPresenter>().GetScreenRectangle();
                
                foreach (IRadBookItem item in BookItemElements)
                {
                    if (item.ComputedVisibility == Visibility.Visible && 
                        item.CastAs<FrameworkElement>().GetScreenRectangle().Left == listBoxRectangle.Left)
                    {
                        return item;
                    }
                }
                return null;
            }
        }


        [Obsolete("The property is deprecated. Please use LeftPageItemElement instead.")]
        public RadBookItem LeftPageItem
        {
            get
            {
                Rectangle listBoxRectangle = Find.ByType<ItemsPresenter>().GetScreenRectangle();

                foreach (RadBookItem item in BookItems)
                {
                    if (item.ComputedVisibility == Visibility.Visible &&
                        item.GetScreenRectangle().Left == listBoxRectangle.Left)
                    {
                        return item;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Same test as the left page but on right edges, so a single visible page spanning the
        /// whole presenter can be returned by both lookups.
        /// </summary>
        public IRadBookItem RightPageItemElement
        {
            get
            {
                Rectangle listBoxRectangle = Find.ByType<ItemsPresenter>().GetScreenRectangle();

                foreach (IRadBookItem item in BookItemElements)
                {
                    if (item.ComputedVisibility == Visibility.Visible &&
                        item.CastAs<FrameworkElement>().GetScreenRectangle().Right == listBoxRectangle.Right)
                    {
                        return item;
                    }
                }
                return null;
            }
        }

        [Obsolete("The property is deprecated. Please use RightPageItemElement instead.")]
        public RadBookItem RightPageItem
        {
            get
            {
                Rectangle listBoxRectangle = Find.ByType<ItemsPresenter>().GetScreenRectangle();

                foreach (RadBookItem item in BookItems)
                {
                    if (item.ComputedVisibility == Visibility.Visible &&
                        item.GetScreenRectangle().Right == listBoxRectangle.Right)
                    {
                        return item;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Clears both cached page lists so they are rebuilt against the element that the new
        /// reference points to.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            items = null;
            itemElements = null;
        }

        /// <summary>
        /// Uses a 20 pixel drag.
        /// </summary>
        public void TurnPage(TurnPagePosition position)
        {
            TurnPage(position, 20);
        }

        /// <summary>
        /// Drags from the chosen corner of the book's screen bounds inward by offset on both axes,
        /// then left-clicks at the end point. For example, with bounds whose Right is 800 and
        /// Bottom is 600, RightBottom with offset 20 moves from (800,600) to (780,580). A position
        /// outside the four cases leaves both points at (0,0).
        /// </summary>
        public void TurnPage(TurnPagePosition position, int offset)
        {
            Rectangle bound = this.GetScreenRectangle();
            Point from = new Point();
            Point to = new Point();
            switch (position)
            {
                case TurnPagePosition.LeftBottom:
                    from.X = bound.Left;
                    from.Y = bound.Bottom;
                    to.X = bound.Left + offset;
                    to.Y = bound.Bottom - offset;
                    break;
                case TurnPagePosition.LeftTop:
                    from.X = bound.Left;
                    from.Y = bound.Top;
                    to.X = bound.Left + offset;
                    to.Y = bound.Top + offset;
                    break;
                case TurnPagePosition.RightBottom:
                    from.X = bound.Right;
                    from.Y = bound.Bottom;
                    to.X = bound.Right - offset;
                    to.Y = bound.Bottom - offset;
                    break;
                case TurnPagePosition.RightTop:
                    from.X = bound.Right;
                    from.Y = bound.Top;
                    to.X = bound.Right - offset;
                    to.Y = bound.Top + offset;
                    break;
            }

            Application.Desktop.Mouse.Move(from, to);
            Application.Desktop.Mouse.Click(MouseClickType.LeftClick, to);
        }

        /// <summary>
        /// Name the automation properties read and written by FoldSize and
        /// IsKeyboardNavigationEnabled.
        /// </summary>
        static AutomationProperty foldSizeProperty = new AutomationProperty("FoldSize", typeof(Size));
        static AutomationProperty isKeyboardNavigationEnabledProperty = new AutomationProperty("IsKeyboardNavigationEnabled", typeof(bool));
    }
}
