/*
 * Wraps an HTML video element with the same script-expression approach as HtmlAudio. Each member
 * hands a JavaScript expression to the inherited GetValue; getters convert the result, while
 * setters, Load, Pause and Play discard it. Beyond the audio members it adds Poster, Height and
 * Width, and the size getters fall back to the element's rectangle when the page reports zero.
 * Error must consult InError before reading error.code.
 */
using ArtOfTest.WebAii.Core;
using System.Collections.Generic;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    public class HtmlVideo : HtmlContainerControl
    {
        #region Constructors
        public HtmlVideo(Element element) : base(element) { }
        public HtmlVideo() : base() { }
        /// <summary>
        /// The tag check runs after the base has stored the element, so it inspects the new
        /// element; only video passes.
        /// </summary>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            ValidateTag("video");
        }
        #endregion

        #region Common attributes
        public bool Autoplay
        {
            get
            {
                return GetValue<bool>("getAttribute('autoplay')");
            }
            set
            {
                // true writes the attribute as 'True', the text of bool.ToString; false removes
                // it, because presence alone switches autoplay on.
                GetValue<string>(value ? string.Format("setAttribute('autoplay', '{0}')", value.ToString()) : "removeAttribute('autoplay')");
            }
        }
        public bool Controls
        {
            get
            {
                return GetValue<bool>("controls");
            }
            set
            {
                GetValue<string>(string.Format("controls={0}", value ? "true" : "false"));
            }
        }
        public int Height
        {
            get
            {
                // A height of 0, as for a video with no height set, is treated as unknown, and the
                // height of the rectangle from GetRectangle is returned instead. A video shown 240
                // pixels tall with no height set therefore yields 240.
                int height = GetValue<int>("height");
                if(height == 0)
                {
                    return GetRectangle().Height;
                }
                return height;
            }
            set
            {
                // The number is written unquoted, and setAttribute stores it as text, so 360
                // becomes height="360".
                GetValue<string>(string.Format("setAttribute('height', {0})", value));
            }
        }
        /// <summary>
        /// Same boolean-attribute behaviour as Autoplay: setting false removes the attribute.
        /// </summary>
        public bool Loop
        {
            get
            {
                return GetValue<bool>("getAttribute('loop')");
            }
            set
            {
                GetValue<string>(value ? string.Format("setAttribute('loop', '{0}')", value.ToString()) : "removeAttribute('loop')");
            }
        }
        public string Poster
        {
            get
            {
                return GetValue<string>("getAttribute('poster')");
            }
            set
            {
                GetValue<string>(string.Format("setAttribute('poster', '{0}')", value));
            }
        }
        public string Src
        {
            get
            {
                return GetValue<string>("getAttribute('src')");
            }
            set
            {
                GetValue<string>(string.Format("setAttribute('src', '{0}')", value));
            }
        }
        public IList<HtmlSource> Sources
        {
            get
            {
                // Looks the source elements up through Find on every read, so added or removed
                // sources show up without re-creating the wrapper.
                return Find.AllByTagName<HtmlSource>("source");
            }
        }
        public int Width
        {
            get
            {
                // Same zero fallback as Height, using the rectangle's width.
                int width = GetValue<int>("width");
                if(width == 0)
                {
                    return GetRectangle().Width;
                }
                return width;
            }
            set
            {
                GetValue<string>(string.Format("setAttribute('width', {0})", value));
            }
        }
        #endregion

        public double CurrentTime
        {
            get { return GetValue<double>("currentTime"); }
        }
        public double Duration
        {
            get { return GetValue<double>("duration"); }
        }
        public double InitialTime
        {
            get { return GetValue<double>("initialTime"); }
        }
        public void Load()
        {
            GetValue<string>("load()");
        }
        public void Pause()
        {
            GetValue<string>("pause()");
        }
        public bool Paused
        {
            get { return GetValue<bool>("paused"); }
        }
        public void Play()
        {
            GetValue<string>("play()");
        }
        public bool Ended
        {
            get { return GetValue<bool>("ended"); }
        }
        public bool InError
        {
            get { return GetValue<bool>("error != null"); }
        }
        public HtmlMediaError Error
        {
            get
            {
                // InError gates the read of error.code, which would throw in script when error is
                // null; otherwise the numeric code is cast directly to HtmlMediaError.
                if (InError)
                    return (HtmlMediaError)GetValue<int>("error.code");
                else
                    return HtmlMediaError.None;
            }
        }        
    }
}
