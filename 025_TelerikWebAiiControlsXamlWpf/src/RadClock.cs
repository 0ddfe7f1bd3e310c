/*
 * Automation wrapper for a clock items control that reads its title and SelectedTime, lists its
 * items and clicks one chosen by its text. ItemElements builds the item list once from the
 * children of the RadUniformGrid inside the clock and caches it in a field. AssignReference clears
 * that cache, so an element bound to a new reference rebuilds the list on its next read.
 * SelectTime finds its target through GetItemByText, which scans the cached list.
 */
using System;
using System.Collections.Generic;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadClock : ItemsControl, IRadClock
    {
        /// <summary>
        /// Reads the clock's SelectedTime through automation, typed as the WebAii Wpf TimeSpan
        /// rather than System.TimeSpan.
        /// </summary>
        private static AutomationProperty selectedTimeProperty = new AutomationProperty("SelectedTime", typeof(ArtOfTest.WebAii.Controls.Xaml.Wpf.TimeSpan));
        private IList<IRadClockItem> itemElements;

        public RadClock()
            : base()
        { }

        public string Title
        {
            get
            {
                // Uses the ContentPresenter that Find.ByType returns under the clock; when the
                // search gives null the title is an empty string rather than an exception.
                ContentPresenter title = Find.ByType<ContentPresenter>();
                if (title == null)
                {
                    return string.Empty;
                }
                return title.Text;

            }
        }

        public ArtOfTest.WebAii.Controls.Xaml.Wpf.TimeSpan SelectedTime
        {
            get
            {
                return (ArtOfTest.WebAii.Controls.Xaml.Wpf.TimeSpan)this.GetProperty(selectedTimeProperty);
            }
        }

        public IList<IRadClockItem> ItemElements
        {
            get
            {
                // Built lazily on first read and kept until AssignReference resets it; if no
                // uniform grid is found, the empty list is cached and later reads stay empty until
                // that reset.
                if (itemElements == null)
                {
                    itemElements = new List<IRadClockItem>();
                    FrameworkElement itemsHolder = UniformGrid;
                    if (itemsHolder != null)
                    {
                        foreach (FrameworkElement item in itemsHolder.Children)
                        {
                            // Each grid child is cast to RadClockItem, so the list keeps the
                            // grid's child order.
                            itemElements.Add(item.CastAs<RadClockItem>());
                        }
                    }
                }
                return itemElements;
            }
        }

        private RadUniformGrid UniformGrid
        {
            get
            {
        		return Find.ByType<RadUniformGrid>();
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Dropping the cached items makes ItemElements rebuild from the newly referenced
            // visual tree.
            this.itemElements = null;
        }

        public void SelectTime(string itemText)
        {
            GetItemByText(itemText).User.Click();
        }

        /// <summary>
        /// Returns the first item, in grid order, whose text equals itemText by case-sensitive
        /// string.Equals; when nothing matches, it throws ArgumentException naming the text.
        /// </summary>
        public IRadClockItem GetItemByText(string itemText)
        {
            foreach (RadClockItem item in ItemElements)
            {
                if (itemText.Equals(item.Text))
                {
                    return item;
                }
            }
            throw new ArgumentException("Clock item with text '" + itemText + "' is not found!");
        }
    }
}
