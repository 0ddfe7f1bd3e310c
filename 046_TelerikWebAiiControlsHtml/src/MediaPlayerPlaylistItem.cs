/*
 * Represents one li entry of a media player playlist. The locator matches li elements tied to the
 * ul whose id contains Playlist_ItemsList. ItemIndex finds the entry's position by comparing it
 * with every li in that list under the enclosing RadMediaPlayer.
 */
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    public class MediaPlayerPlaylistItem : HtmlContainerControl
    {
        private HtmlFindExpression playlistItemLocator;

        public MediaPlayerPlaylistItem()
        {
            InitializePlayerPlaylistItemLocator();
        }

        public MediaPlayerPlaylistItem(Element element)
            : base(element)
        {
            InitializePlayerPlaylistItemLocator();
        }

        public override IFindExpression LocatorExpression
        {
            get
            {
                return this.playlistItemLocator;
            }
        }

        public int ItemIndex
        {
            get
            {
                // Collects every li under the playlist ul of the enclosing RadMediaPlayer, in
                // document order.
                var items = new List<HtmlListItem>(Parent<RadMediaPlayer>()
                    .Find
                    .ByAttributes<HtmlUnorderedList>("id=~Playlist_ItemsList")
                    .Find
                    .AllControls<HtmlListItem>());

                for (int i = 0; i < items.Count; i++)
                {
                    // Equal AbsoluteTagIndex values mean the same li in the page; for example, if
                    // this element is the third li, the loop returns 2.
                    if (this.BaseElement.AbsoluteTagIndex == items[i].BaseElement.AbsoluteTagIndex)
                    {
                        return i;
                    }
                }

                // This is also the result when no li matches, which is the same value as for the
                // first item.
                return 0;
            }
        }

       public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            base.ValidateControl();
        }

        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        private void InitializePlayerPlaylistItemLocator()
        {
            var unorderedList = new HtmlFindExpression("id=~Playlist_ItemsList", "tagname=ul");

            var listItem = new HtmlFindExpression("tagname=li");
            // Adds the ul expression to the li expression as a hierarchy constraint, so only li
            // elements related to that list match.
            listItem.AddHierarchyConstraint(new HierarchyConstraint(unorderedList, -1));

            this.playlistItemLocator = listItem;
        }
    }
}
