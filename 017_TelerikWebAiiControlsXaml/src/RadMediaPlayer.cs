/*
 * Drives a media player control in tests. It reads playback state and full screen flags from
 * automation properties, finds the playlist, media element, sliders and time texts by name or by
 * position, and clicks the player's buttons. Most lookups run through a chain of private
 * properties: BottomPart, then its third child ControlPanel, then the first Grid inside that as
 * ButtonPanel and the StackPanel after it as TimePanel, each re-evaluated on every access.
 * Chapters are cached lazily and cleared by AssignReference. Every button action except
 * ToggleFullScreenMode calls Refresh after its click, so later reads work against a refreshed
 * element.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml
{
    public class RadMediaPlayer : ContentControl
    {
        #region Public
        public RadMediaPlayer() { }
        public MediaElementState CurrentState
        {
            get
            {
                return (MediaElementState)this.GetProperty(RadMediaPlayer.currentStateProperty);
            }
        }

        /// <summary>
        /// Play mode is inferred only from the playlist being collapsed; any other visibility
        /// counts as not being in play mode.
        /// </summary>
        public bool IsInPlayMode
        {
            get
            {
                return this.Playlist.Visibility == Visibility.Collapsed;
            }
        }

        public PlaylistPresenter Playlist
        {
            get
            {
                return this.Find.ByName<PlaylistPresenter>("Playlist");
            }
        }

        public MediaElement MediaElement
        {
            get
            {
                return this.Find.ByName<MediaElement>("MediaElement");
            }
        }

        /// <summary>
        /// Built from the children of the ChaptersPresenter grid inside the
        /// ChaptersPresenterContainer border, unlike RadMediaItem.Chapters, which reads from an
        /// ItemsPresenter.
        /// </summary>
        public IList<RadMediaChapter> Chapters
        {

            get
            {
                if (this.chapters == null)
                {
                    this.chapters = new List<RadMediaChapter>();
                    foreach (FrameworkElement item in this.ChaptersPresenter.Children)
                    {
                        this.chapters.Add(item.As<RadMediaChapter>());
                    }
                }

                return this.chapters;
            }
        }

        public bool IsFullScreen
        {
            get
            {
                return (bool)this.GetProperty(RadMediaPlayer.isFullScreenProperty);
            }
        }

        public Button FullScreenButton
        {
            get
            {
                return this.TimePanel.Find.ByName<Button>("FullscreenButton");
            }
        }

        public RadSlider TimeSlider
        {
            get
            {
                return this.BottomPart.Find.ByName<RadSlider>("TimeSlider");
            }
        }

        public string PlayingItemTitle
        {
            get
            {
                return Helper.GetFirstText(this.ControlPanel);
            }
        }

        public RadSlider VolumeSlider
        {
            get
            {
                return this.ButtonPanel.Find.ByName<RadSlider>("VolumeSlider");
            }
        }

        public string CurrentTime
        {
            get
            {
                return Helper.GetFirstText(this.TimePanel);
            }
        }

        /// <summary>
        /// Takes the third TextBlock in the time panel, while CurrentTime takes the first text
        /// found there.
        /// </summary>
        public string TotalTime
        {
            get
            {
                return this.TimePanel.Find.AllByType<TextBlock>()[2].Text;
            }
        }

        public override string XamlTag
        {
            get
            {
                return Mappings.Get("radmediaplayer");
            }
        }

        private Grid BottomPart
        {
            get
            {
                return this.Find.ByName<Grid>("BottomPart");
            }
        }

        /// <summary>
        /// Chosen by position as the third child of BottomPart, so a change in that order affects
        /// ButtonPanel, TimePanel and PlayingItemTitle.
        /// </summary>
        private Grid ControlPanel
        {
            get
            {
                return this.BottomPart.Children[2].As<Grid>();
            }
        }

        private Grid ButtonPanel
        {
            get
            {
                return this.ControlPanel.Find.ByType<Grid>();
            }
        }

        private StackPanel TimePanel
        {
            get
            {
                // The StackPanel that follows ButtonPanel among its siblings; FullScreenButton,
                // CurrentTime and TotalTime all depend on it.
                return ButtonPanel.NextSibling<StackPanel>();
            }
        }

        private Grid ChaptersPresenter
        {
            get
            {
                Border border = this.Find.ByName<Border>("ChaptersPresenterContainer");
                return border.Find.ByName<Grid>("ChaptersPresenter");
            }
        }


        public override void InitializeMappings(MappingsCollection mappings)
        {
            mappings.Add("radmediaplayer", "radmediaplayer");
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            this.chapters = null;
        }

        /// <summary>
        /// Delegates to the playlist, which clicks the play button of the item at that zero-based
        /// index, then refreshes the player.
        /// </summary>
        public void PlayItem(int itemIndex)
        {
            this.Playlist.PlayItem(itemIndex);
            this.Refresh();
        }

        public void LoadPlaylist()
        {
            this.ButtonPanel.Find.ByName<Button>("PlaylistButton").User.Click();
            this.Refresh();
        }

        public void StopPlaying()
        {
            this.ButtonPanel.Find.ByName<Button>("StopButton").User.Click();
            this.Refresh();
        }

        public void LoadPreviousChapter()
        {
            this.ButtonPanel.Find.ByName<Button>("PreviousChapterButton").User.Click();
            this.Refresh();
        }

        /// <summary>
        /// PlayButton and MuteButton are looked up as ToggleButton, so each call flips the current
        /// state rather than setting a fixed one.
        /// </summary>
        public void TogglePlaying()
        {
            this.ButtonPanel.Find.ByName<ToggleButton>("PlayButton").User.Click();
            this.Refresh();
        }

        public void LoadNextChapter()
        {
            this.ButtonPanel.Find.ByName<Button>("NextChapterButton").User.Click();
            this.Refresh();
        }

        public void ToggleMute()
        {
            this.ButtonPanel.Find.ByName<ToggleButton>("MuteButton").User.Click();
            this.Refresh();
        }

        /// <summary>
        /// Clicks only when the full screen button is visible, and otherwise throws
        /// InvalidOperationException; unlike the other actions, it does not refresh afterwards.
        /// </summary>
        public void ToggleFullScreenMode()
        {
            if (this.FullScreenButton.Visibility == Visibility.Visible)
            {
                this.FullScreenButton.User.Click();
            }
            else
            {
                throw new InvalidOperationException("The full screen button is not enabled!");
            }
        }

        #endregion 

        #region Private
        IList<RadMediaChapter> chapters;
        static AutomationProperty currentStateProperty = new AutomationProperty("CurrentState", typeof(MediaElementState));
        static AutomationProperty isFullScreenProperty = new AutomationProperty("IsFullScreen", typeof(bool));
        #endregion
    }
}
