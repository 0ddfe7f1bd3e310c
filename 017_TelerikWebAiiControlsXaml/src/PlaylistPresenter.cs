/*
 * Models a media player playlist, exposing its media items and letting a test scroll the list or
 * play an item by index. Items are gathered lazily from the children of the first StackPanel
 * inside the element named ScrollContentPresenter, then cached until AssignReference clears them.
 * Scrolling goes through the vertical scroll bar's VerticalRoot grid to its small decrease and
 * small increase repeat buttons. PlayItem hands off to the chosen item's Play.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml
{
    public class PlaylistPresenter : ContentControl
    {
        #region Public
        public PlaylistPresenter() { }
        /// <summary>
        /// Each child is converted with As&lt;RadMediaItem&gt; in panel order, so list positions
        /// match the order of the panel's children, which PlayItem relies on for its index.
        /// </summary>
        public IList<RadMediaItem> MediaItems
        {
            get 
            {
                if (this.mediaItems == null)
                {
                    this.mediaItems = new List<RadMediaItem>();

                    StackPanel stackPanel = this.ContentPresenter.Find.ByType<StackPanel>();
                    foreach (FrameworkElement item in stackPanel.Children)
                    {
                        this.mediaItems.Add(item.As<RadMediaItem>());
                    }
                }

                return this.mediaItems; 
            }
        } 
         
        public override string XamlTag
        {
            get
            {
                return Mappings.Get("playlistpresenter");
            }
        }

        private ScrollBar VerticalScrollBar
        {
            get
            {
                return this.Find.ByName<ScrollBar>("VerticalScrollBar");
            }
        }

        private ScrollContentPresenter ContentPresenter
        {
            get
            {
                return this.Find.ByName<ScrollContentPresenter>("ScrollContentPresenter");
            }
        }

        private Grid VerticalRoot
        {
            get
            {
                return this.VerticalScrollBar.Find.ByName<Grid>("VerticalRoot");
            }
        }

        public override void InitializeMappings(MappingsCollection mappings)
        {
            mappings.Add("playlistpresenter", "playlistpresenter");
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            this.mediaItems = null;
        }

        public void ScrollUp()
        {
            RepeatButton scrollUp = this.VerticalRoot.Find.ByName<RepeatButton>("VerticalSmallDecrease");
            scrollUp.User.Click();
        }

        public void ScrollDown()
        {
            RepeatButton scrollDown = this.VerticalRoot.Find.ByName<RepeatButton>("VerticalSmallIncrease");
            scrollDown.User.Click();
        }

        /// <summary>
        /// The index is zero-based into MediaItems; an index outside the list throws from the list
        /// indexer.
        /// </summary>
        public void PlayItem(int itemIndex)
        {
            this.MediaItems[itemIndex].Play();
        }
        #endregion

        #region Private
        IList<RadMediaItem> mediaItems;
        #endregion
    }
}
