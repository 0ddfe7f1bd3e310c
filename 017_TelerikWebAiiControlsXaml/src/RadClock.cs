using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System;
using TimeSpan = ArtOfTest.WebAii.Silverlight.UI.TimeSpan;

namespace Telerik.WebAii.Controls.Xaml
{
    #region IRadClock

    // left out: repeat of IRadClock.cs, the interface that the WPF clock (part 025) implements as well;
    // this copy adds SelectedTime and Items of Silverlight types, which the WPF clock cannot give
#if false
    /// <summary>
    /// Represents the RadClock element.
    /// </summary>
    public interface IRadClock : IControl
    {
        /// <summary>
        /// Gets the title of the clock.
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Gets the selected time.
        /// </summary>
        TimeSpan SelectedTime { get; }

        /// <summary>
        /// Gets collection of the clock's items.
        /// </summary>
        IList<IRadClockItem> ItemElements { get; }

        /// <summary>
        /// Gets the items of the RadClock. [Obsolete].
        /// </summary>
        [Obsolete("The property is deprecated. Please use .ItemElements instead.")]
        IList<RadClockItem> Items { get; }

        /// <summary>
        /// Selects the specified time by searching for clock item with specified content.
        /// </summary>
        /// <param name="itemText">Content to be searched. Uses property Content for search.</param>
        void SelectTime(string itemText);

        /// <summary>
        /// Gets clock item with specified content.
        /// </summary>
        /// <param name="itemText">Content to be searched. Uses property Content for search.</param>
        /// <returns>RadClockItem</returns>
        IRadClockItem GetItemByText(string itemText);
    }
#endif

    #endregion

    /// <summary>
    /// Represents the RadClock element.
    /// </summary>
    public class RadClock : ItemsControl, IRadClock
    {
        #region Fields

        private IList<RadClockItem> items;

        /// <summary>
        /// Read by the automation name "SelectedTime" as the WebAii TimeSpan, which is aliased
        /// above in place of System.TimeSpan.
        /// </summary>
        private static AutomationProperty selectedTimeProperty = new AutomationProperty(
            "SelectedTime",
            typeof(TimeSpan));

        #endregion

        #region Public Properties and Indexers

        /// <summary>
        /// Gets the title of the clock.
        /// </summary>
        public string Title
        {
            get
            {
                // The first ContentPresenter under the clock is taken as the title holder.
                ContentPresenter header = Find.ByType<ContentPresenter>();

                if (header == null)
                {
                    return string.Empty;
                }

                return header.Text;
            }
        }

        /// <summary>
        /// Gets the selected time.
        /// </summary>
        public TimeSpan SelectedTime
        {
            get
            {
                return (TimeSpan)GetProperty(selectedTimeProperty);
            }
        }

        /// <summary>
        /// Lazily built from the uniform grid's children on first read and cleared in
        /// AssignReference.
        /// </summary>
        private IList<IRadClockItem> itemElements;
        /// <summary>
        /// Gets collection of the clock's items.
        /// </summary>
        public IList<IRadClockItem> ItemElements
        {
            get
            {
                if (this.itemElements == null)
                {
                    this.itemElements = new List<IRadClockItem>();

                    var uniformGrid = this.UniformGrid;
                    // With no grid the list stays empty and cached, so GetItemByText then throws
                    // ArgumentException.
                    if (uniformGrid != null)
                    {
                        foreach (FrameworkElement item in uniformGrid.Children)
                        {
                            // Each child is cast to the concrete RadClockItem, which GetItemByText
                            // depends on when it iterates.
                            this.itemElements.Add(item.CastAs<RadClockItem>());
                        }
                    }
                }

                return this.itemElements;
            }
        }

        /// <summary>
        /// Gets the items of the RadClock. [Obsolete] use .ItemElements instead.
        /// </summary>
        [Obsolete("The property is deprecated. Please use .ItemElements instead.")]
        public IList<RadClockItem> Items
        {
            get
            {
                if (this.items == null)
                {
                    this.items = new List<RadClockItem>();

                    var uniformGrid = this.UniformGrid;
                    if (uniformGrid != null)
                    {
                        foreach (FrameworkElement item in uniformGrid.Children)
                        {
                            this.items.Add(item.CastAs<RadClockItem>());
                        }
                    }
                }

                return this.items;
            }
        }

        #endregion

        #region Properties

        private RadUniformGrid UniformGrid
        {
            get
            {
                return Find.ByType<RadUniformGrid>();
            }
        }

        #endregion

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Both caches are cleared so that the items of the new element are collected again.
            this.items = null;
            this.itemElements = null;
        }

        /// <summary>
        /// Selects the specified time by searching for clock item with specified content.
        /// </summary>
        /// <param name="itemText">Content to be searched. Uses property Content for search.</param>
        public void SelectTime(string itemText)
        {
            this.GetItemByText(itemText).User.Click();
        }

        /// <summary>
        /// Gets clock item with specified content.
        /// </summary>
        /// <param name="itemText">Content to be searched. Uses property Content for search.</param>
        /// <returns>IRadClockItem</returns>
        public IRadClockItem GetItemByText(string itemText)
        {
            // Takes the first item whose text matches exactly and case-sensitively, so duplicate
            // texts resolve to the earlier item. A null itemText throws.
            foreach (RadClockItem item in this.ItemElements)
            {
                if (itemText.Equals(item.Text))
                {
                    return item;
                }
            }

            throw new System.ArgumentException("Clock item with text '" + itemText + "' is not found!");
        }
    }
}
