/*
 * Wraps an HTML audio element for tests. Each member builds a JavaScript expression on the element
 * and passes it to the inherited GetValue. Getters convert the result to a bool, double, string or
 * int, while setters and the Load, Pause and Play methods discard the returned string. Autoplay,
 * Loop and Src go through getAttribute, setAttribute and removeAttribute, whereas Controls, the
 * time values and the state flags read DOM properties. Error relies on InError being checked
 * first.
 */
using ArtOfTest.WebAii.Core;
using System.Collections.Generic;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    public class HtmlAudio : HtmlContainerControl
    {
        #region Constructors
        public HtmlAudio(Element element) : base(element) { }
        public HtmlAudio() : base() { }
        /// <summary>
        /// The tag check runs after the base has taken the new element, so it inspects that
        /// element; any tag other than audio fails ValidateTag.
        /// </summary>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            ValidateTag("audio");
        }
        #endregion

        #region Common attributes

        /// <summary>
        /// Reads the attribute text, not the DOM property. The setter writes "True" or removes the
        /// attribute, since for a boolean attribute presence alone turns it on.
        /// </summary>
        public bool Autoplay
        {
            get
            {
                return GetValue<bool>("getAttribute('autoplay')");
            }
            set
            {
                // With true the expression becomes setAttribute('autoplay', 'True'), since
                // bool.ToString yields that capitalised text; with false no value is written, the
                // attribute is simply removed.
                GetValue<string>(value ? string.Format("setAttribute('autoplay', '{0}')", value.ToString()) : "removeAttribute('autoplay')");
            }
        }
        /// <summary>
        /// Unlike Autoplay and Loop, this uses the DOM property rather than the attribute.
        /// </summary>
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
        #endregion

        /// <summary>
        /// Calls Find each time the property is read, so the list reflects the page at that moment
        /// rather than a stored copy.
        /// </summary>
        public IList<HtmlSource> Sources
        {
            get
            {
                return Find.AllByTagName<HtmlSource>("source");
            }
        }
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
            // The null comparison happens in script, so the result is false until the element
            // reports a media error.
            get { return GetValue<bool>("error != null"); }
        }
        public HtmlMediaError Error
        {
            get
            {
                // InError is read first because reading error.code when error is null would throw
                // in script. A non-null error has its numeric code cast straight to
                // HtmlMediaError, so code 2 becomes whichever member has value 2.
                if (InError)
                    return (HtmlMediaError)GetValue<int>("error.code");
                else
                    return HtmlMediaError.None;
            }
        }
    }
}
