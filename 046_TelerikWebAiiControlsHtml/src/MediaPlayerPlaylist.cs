/*
 * Wraps a media player's playlist div for browser tests. It locates the div by class, reads
 * playlist settings and the item count from the enclosing RadMediaPlayer's client object, and
 * clicks items or the previous and next arrows. AssignElement must run before Prev, Next or
 * ClientSideLocator give useful results, because it fills the id and both arrow spans by searching
 * inside the assigned element. Settings and the selection are read through script on each access,
 * so only the id and the two arrow spans are stored.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    using System;

    public class MediaPlayerPlaylist : HtmlDiv
    {
        /// <summary>
        /// Id of the descendant div whose class contains rmpPlaylist; it is null until
        /// AssignElement validates the element.
        /// </summary>
        private string mediaPlayerId;
        private HtmlSpan prevButton;
        private HtmlSpan nextButton;
        /// <summary>
        /// Built by each constructor and returned unchanged as LocatorExpression.
        /// </summary>
        private HtmlFindExpression playlistLocator;

        public MediaPlayerPlaylist()
        {
            InitializePlaylistLocator();
        }

        public MediaPlayerPlaylist(Element element)
            : base(element)
        {
            InitializePlaylistLocator();
        }

        public override IFindExpression LocatorExpression
        {
            get
            {
                return this.playlistLocator;
            }
        }

        public override string ClientSideLocator
        {
            get
            {
                // Renders as $find('id') using the id captured in AssignElement.
                return string.Format("$find('{0}')", this.mediaPlayerId);
            }
        }

        public PlayListPositionMode PositionMode
        {
            get
            {
                // The option string must match a PlayListPositionMode member name exactly, because
                // Enum.Parse here is case-sensitive and throws ArgumentException when nothing
                // matches.
                string mode = Parent<RadMediaPlayer>().CallMethod<string>("options.playlistPosition");
                return (PlayListPositionMode)Enum.Parse(typeof(PlayListPositionMode), mode.ToString());
            }
        }

        public int Number
        {
            get
            {
                // Counts the entries in the parent player's client mediaFiles array, not the
                // rendered list items.
                return Parent<RadMediaPlayer>().CallMethod<int>("mediaFiles.length");
            }
        }

        public PlayListButtonsTriggerType ButtonsTriggerType
        {
            get
            {
                string mode = Parent<RadMediaPlayer>().CallMethod<string>("options.playlistButtonsTrigger");
                return (PlayListButtonsTriggerType)Enum.Parse(typeof(PlayListButtonsTriggerType), mode.ToString());
            }
        }

        /// <summary>
        /// Clicks the item by script, not with the mouse. itemIndex is zero-based into the client
        /// playlist's _$listItems array, so SelectItem(2) clicks the third item. The player is
        /// addressed by the parent RadMediaPlayer's ID, not by mediaPlayerId.
        /// </summary>
        public void SelectItem(int itemIndex)
            {
            var methodResult = string.Format("$find('{0}').playlist._$listItems[{1}].click()", this.Parent<RadMediaPlayer>().ID, itemIndex);

            OwnerBrowser.Actions.InvokeScript(methodResult);
        }

        public int SelectedItemIndex
        {
            get
            {
                // Finds the element with class rmpActive and returns its zero-based position among
                // its siblings; jQuery's index returns -1 when no element has that class.
                var methodResult = string.Format("$telerik.$(\".rmpActive\").parent().children().index($telerik.$(\".rmpActive\"))");

                return OwnerBrowser.Actions.InvokeScript<int>(methodResult);
            }
        }

        public string ClientId
        {
            get { return this.mediaPlayerId; }
        }

        public HtmlSpan PrevButton
        {
            get
            {
                if (this.prevButton == null)
                {
                    return this.prevButton.Parent<HtmlSpan>();
                }
                else
                {
                    return this.prevButton;
                }
            }
        }

        public HtmlSpan NextButton
        {
            get
            {
                if (this.nextButton == null)
                {
                    return this.nextButton.Parent<HtmlSpan>();
                }
                else
                {
                    return this.nextButton;
                }
            }
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            // The lookups run only when ValidateControl accepts the element; otherwise all three
            // fields stay null.
            if (ValidateControl())
            {
                // Find searches inside the assigned element, so the id comes from the first
                // descendant div whose class contains rmpPlaylist.
                this.mediaPlayerId = Find.ByAttributes<HtmlDiv>("class=~rmpPlaylist").ID;
                prevButton = Find.ByAttributes<HtmlSpan>("class=~rmpIcon rmpPlaylistPrevIcon");
                nextButton = Find.ByAttributes<HtmlSpan>("class=~rmpIcon rmpPlaylistNextIcon");
            }
        }

        /// <summary>
        /// Clicks the arrow span stored by AssignElement and throws InvalidOperationException if it
        /// was never found; Next follows the same pattern.
        /// </summary>
        public void Prev()
        {
            if (this.prevButton == null)
            {
                throw new InvalidOperationException("Prev button is missing!");
            }

            prevButton.Click();
        }

        public void Next()
        {
            if (this.nextButton == null)
            {
                throw new InvalidOperationException("Next button is missing!");
            }

            nextButton.Click();
        }

        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        private void InitializePlaylistLocator()
        {
            // The =~ operator matches when the class attribute contains the text, so other classes
            // on the div do not prevent a match.
            this.playlistLocator = new HtmlFindExpression("class=~rmpPlaylist", "tagname=div");
        }
    }
}
