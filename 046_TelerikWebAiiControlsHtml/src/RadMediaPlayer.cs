/*
 * Wraps a media player on a page under test. AssignElement must run first: it reads the client id
 * from a descendant div and looks up the toolbar icon spans, which the button properties expose
 * and the action methods click. The state properties instead query the client object through
 * CallMethod on each read, so they reflect the player at that moment, while the stored spans
 * reflect the DOM at assignment. RenderMode maps the client's numeric render mode onto the
 * RenderMode enum and falls back to Classic.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Exceptions;

namespace Telerik.WebAii.Controls.Html
{

    public class RadMediaPlayer : HtmlContainerControl
    {
        private HtmlFindExpression mediaPlayerLocator;
        /// <summary>
        /// Id from the descendant div whose class contains RadMediaPlayer; it is null until
        /// AssignElement, and ClientSideLocator and ClientId use it.
        /// </summary>
        private string mediaPlayerId;
        #region "Fields"
        /// <summary>
        /// Each span below is looked up once by icon class in AssignElement and stays null until
        /// then; the action methods check for null before clicking.
        /// </summary>
        private HtmlSpan openPlayListButton;
        private HtmlSpan closePlayListButton;
        private HtmlSpan playButton;
        private HtmlSpan volumeButton;
        private HtmlSpan muteButton;
        private HtmlSpan pauseButton;
        private HtmlSpan hdButton;
        private HtmlSpan exithdButton;
        private HtmlSpan fsButton;
        private HtmlSpan exitFSButton;
        private HtmlSpan subtitlesButton;
        private HtmlSpan socialShareButton;
        #endregion
        #region "Constructor"
        public RadMediaPlayer()
        {
            InitializeMediaPlayerLocator();
        }

        public RadMediaPlayer(Element element)
            : base(element)
        {
            InitializeMediaPlayerLocator();
        }
        #endregion
        #region "Properties"
        public override string ClientSideLocator
        {
            get
            {
                // Builds $find('id') from the id captured in AssignElement, so it has no
                // meaningful value before assignment.
                return string.Format("$find('{0}')", this.mediaPlayerId);
            }
        }

        /// <summary>
        /// Each state property runs script against the client object on every read, so its value
        /// can change between reads while media plays.
        /// </summary>
        public bool isPlaying
        {
            get
            {
                return CallMethod<bool>("isPlaying()");
            }
        }

        public bool isMuted
        {
            get
            {
                return CallMethod<bool>("isMuted()");
            }
        }

        public bool isPaused
        {
            get
            {
                return CallMethod<bool>("isPaused");
            }
        }

        public bool isEnded
        {
            get
            {
                return CallMethod<bool>("isEnded");
            }
        }

        public bool isHDActive
        {
            get
            {
                return CallMethod<bool>("get_hdActive()");
            }
        }

        public bool isFSActive
        {
            get
            {
                return CallMethod<bool>("get_fsActive()");
            }
        }

        public bool isDocked
        {
            get
            {
                return CallMethod<bool>("get_toolbarDocked()");
            }
        }

        /// <summary>
        /// Volume and CurrentTime are read as ints from the client getters.
        /// </summary>
        public int Volume
        {
            get
            {
                return CallMethod<int>("get_volume()");
            }
        }

        public int CurrentTime
        {
            get
            {
                return CallMethod<int>("get_currentTime()");
            }
        }

        public string Source
        {
            get
            {
                return CallMethod<string>("get_source()");
            }
        }

        /// <summary>
        /// True whenever the client _mediaPlayerSubtitles value reads back as a non-empty string.
        /// </summary>
        public bool areSubtitlesEnabled
        {
            get
            {
                if (CallMethod<string>("_mediaPlayerSubtitles").ToString() != "")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Holds the span found by the rmpClosePlaylistIcon class, while ClosePlayListButton holds
        /// the one found by rmpOpenPlaylistIcon; see AssignElement.
        /// </summary>
        public HtmlSpan OpenPlayListButton
        {
            get
            {
                return this.openPlayListButton;
            }
        }

        public HtmlSpan ClosePlayListButton
        {
            get
            {
                return this.closePlayListButton;
            }
        }

        public HtmlSpan PlayButton
        {
            get
            {
                return this.playButton;
            }
        }

        public HtmlSpan VolumeButton
        {
            get
            {
                return this.volumeButton;
            }
        }

        public HtmlSpan MuteButton
        {
            get
            {
                return this.muteButton;
            }
        }

        public HtmlSpan PauseButton
        {
            get
            {
                return this.pauseButton;
            }
        }

        public HtmlSpan HDButton
        {
            get
            {
                return this.hdButton;
            }
        }

        public HtmlSpan exitHDButton
        {
            get
            {
                return this.exithdButton;
            }
        }

        public HtmlSpan FSButton
        {
            get
            {
                return this.fsButton;
            }
        }

        public HtmlSpan ExitFSButton
        {
            get
            {
                return this.exitFSButton;
            }
        }

        public HtmlSpan SubtitlesButton
        {
            get
            {
                return this.subtitlesButton;
            }
        }

        public HtmlSpan SocialShareButton
        {
            get
            {
                return this.socialShareButton;
            }
        }

        public override IFindExpression LocatorExpression
        {
            get
            {
                return this.mediaPlayerLocator;
            }
        }

        public string ClientId { get { return this.mediaPlayerId; } }
        #endregion
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            try
            {
                // The lookups run only for a validated element; otherwise the id and every span
                // stay null, and the action methods throw.
                if (ValidateControl())
                {
                    // Find searches under the assigned element, and each =~ lookup only needs the
                    // class attribute to contain the given text.
                    this.mediaPlayerId = Find.ByAttributes<HtmlDiv>("class=~RadMediaPlayer").ID;
                    this.openPlayListButton = Find.ByAttributes<HtmlSpan>("class=~rmpIcon rmpClosePlaylistIcon");
                    this.closePlayListButton = Find.ByAttributes<HtmlSpan>("class=~rmpIcon rmpOpenPlaylistIcon");
                    this.playButton = Find.ByAttributes<HtmlSpan>("class=~rmpIcon rmpPlayIcon");
                    this.volumeButton = Find.ByAttributes<HtmlSpan>("class=~rmpIcon rmpVolumeIcon");
                    this.muteButton = Find.ByAttributes<HtmlSpan>("class=~rmpIcon rmpMuteIcon");
                    this.pauseButton = Find.ByAttributes<HtmlSpan>("class=~rmpIcon rmpPauseIcon");
                    this.hdButton = Find.ByAttributes<HtmlSpan>("class=~rmpIcon rmpHDIcon");
                    this.exithdButton = Find.ByAttributes<HtmlSpan>("class=~rmpIcon rmpHDActiveIcon");
                    this.fsButton = Find.ByAttributes<HtmlSpan>("class=~rmpIcon rmpFullScrIcon");
                    this.exitFSButton = Find.ByAttributes<HtmlSpan>("class=~rmpIcon rmpExtFullScrIcon");
                    this.subtitlesButton = Find.ByAttributes<HtmlSpan>("class=~rmpIcon rmpSubtitlesIcon");
                    this.socialShareButton = Find.ByAttributes<HtmlSpan>("class=~rmpIcon rmpShareIcon");
                }
            }
            catch (Exception ex)
            {
                // AssignFailed receives the exception before it is rethrown, so the caller still
                // sees the failure.
                AssignFailed(ex);
                throw;
            }
        }
        #region "Methods"

        /// <summary>
        /// Every action method follows this pattern: it throws InvalidOperationException if its
        /// span from AssignElement is null, and otherwise clicks it.
        /// </summary>
        public void Play()
        {
            if (this.playButton == null)
            {
                throw new InvalidOperationException("Play button is missing!");
            }

            playButton.Click();
        }

        public void Open()
        {
            if (this.openPlayListButton == null)
            {
                throw new InvalidOperationException("Open playlist button is missing!");
            }
            openPlayListButton.Click();
        }

        public void Close()
        {
            if (this.closePlayListButton == null)
            {
                throw new InvalidOperationException("Close playlist button is missing!");
            }
            closePlayListButton.Click();
        }

        /// <summary>
        /// Mute clicks the span with the volume icon class, while UnMute clicks the span with the
        /// mute icon class.
        /// </summary>
        public void Mute()
        {
            if (this.volumeButton == null)
            {
                throw new InvalidOperationException("Volume button is missing!");
            }
            volumeButton.Click();
        }

        public void UnMute()
        {
            if (this.muteButton == null)
            {
                throw new InvalidOperationException("Mute button is missing!");
            }
            muteButton.Click();
        }

        public void Pause()
        {
            if (this.pauseButton == null)
            {
                throw new InvalidOperationException("Pause button is missing!");
            }
            pauseButton.Click();
        }

        public void HDActive()
        {
            if (this.hdButton == null)
            {
                throw new InvalidOperationException("HD button is missing!");
            }
            hdButton.Click();
        }

        public void exitHDActive()
        {
            if (this.exithdButton == null)
            {
                throw new InvalidOperationException("exit HD button is missing!");
            }
            exithdButton.Click();
        }

        public void FSActive()
        {
            if (this.fsButton == null)
            {
                throw new InvalidOperationException("FS button is missing!");
            }
            fsButton.Click();
        }

        public void ExitFSActive()
        {
            if (this.exitFSButton == null)
            {
                throw new InvalidOperationException("Exit FS button is missing!");
            }
            exitFSButton.Click();
        }     

        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        /// <summary>
        /// Reads get_renderMode() as an int and maps 1 to 4 onto Classic, Lightweight, Native and
        /// Mobile; 0 and any other value give Classic. For example, 2 gives Lightweight and 0 gives
        /// Classic.
        /// </summary>
        public RenderMode RenderMode
        {
            get
            {
                try
                {
                    /*  Possible render mode values
                        Auto: 0        
                        Classic: 1
                        Lightweight: 2
                        Native: 3
                        Mobile: 4
                     */
                       int mode = CallMethod<int>("get_renderMode()");

                        switch (mode){
                            case 1: return Telerik.WebAii.Controls.Html.RenderMode.Classic;
                            case 2: return Telerik.WebAii.Controls.Html.RenderMode.Lightweight;
                            case 3: return Telerik.WebAii.Controls.Html.RenderMode.Native;
                            case 4: return Telerik.WebAii.Controls.Html.RenderMode.Mobile;
                            default: return Telerik.WebAii.Controls.Html.RenderMode.Classic;
                            }
                    }

                    catch (System.Exception ex)
                        {
                        // Only an ExecuteCommandException from the client call becomes Classic;
                        // the exact type is compared, so subclasses and all other exceptions are
                        // rethrown.
                        if (ex.GetType().Equals(typeof(ExecuteCommandException)))
                            {
                            return Telerik.WebAii.Controls.Html.RenderMode.Classic;
                        }
                        
                        throw ex;
                    }
                }
            }
        #endregion
        private void InitializeMediaPlayerLocator()
        {
            // Matches any div whose class attribute contains RadMediaPlayer.
            this.mediaPlayerLocator = new HtmlFindExpression("class=~RadMediaPlayer", "tagname=div");
        }
    }
}
