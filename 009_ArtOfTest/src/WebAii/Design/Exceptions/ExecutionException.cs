/*
 * Exceptions raised while a test runs that keep a snapshot of the browser's state from the moment
 * of failure. The base constructor captures that snapshot from the target browser in DOM-only
 * mode, and binary serialization carries it under the key "currentState"; the element-find
 * subclass adds its find parameters under "findParam". Each serialization constructor reads back
 * the same key that its GetObjectData writes, so renaming a key on one side breaks deserialization
 * of stored or remoted exceptions.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Design.Exceptions
{
    /// <summary>
    /// Execution Exception class
    /// </summary>
    [Serializable]
    public class ExecutionException : Exception
    {
        private BrowserState _currentBrowserState;

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="targetBrowser">Target browser to use to save state.</param>
        /// <param name="message">Message</param>
        /// <param name="innerException">Inner Exception.</param>
        public
        ExecutionException(Browser targetBrowser, string message, Exception innerException) :
            base(message, innerException)
        {
            // The snapshot is taken here, at construction, so it reflects the page when the
            // exception is created rather than when it is caught; the DOM-only mode and the false
            // flag go straight to BrowserState.FromBrowser.
            this._currentBrowserState = BrowserState.FromBrowser(
                targetBrowser, BrowserStateCaptureMode.DomOnly, false);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="targetBrowser">Target browser to use to save state.</param>
        /// <param name="message">Message</param>
        public
        ExecutionException(Browser targetBrowser, string message) :
            this(targetBrowser, message, null)
        {
        }
        #endregion

        #region Serialization

        /// <summary>
        /// Gets the data for serialization.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public
        override void GetObjectData(
            SerializationInfo info, StreamingContext context)
        {
            // Base data is written first so that the message and the inner exception are kept
            // alongside the browser state.
            base.GetObjectData(info, context);

            info.AddValue("currentState", this._currentBrowserState);
        }

        /// <summary>
        /// Constructor to use with serialization.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public
        ExecutionException(
            SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            // Reads the key that GetObjectData writes and casts the stored value back to
            // BrowserState.
            this._currentBrowserState =
                (BrowserState)info.GetValue("currentState", typeof(BrowserState));
        }

        #endregion

        #region Properties
        internal
        BrowserState BrowserState
        {
            get { return this._currentBrowserState; }
            set { this._currentBrowserState = value; }
        }

        public
        bool IsElementFindException
        {
            // A type test rather than a stored flag: true only when the runtime object is an
            // ElementFindException or derives from one.
            get { return (this as ElementFindException) != null; }
        }

        public
        bool IsVerificationException
        {
            get
            {
                // True only when this instance is a VerificationException or derives from one.
                return (this as VerificationException) != null;
            }
        }
        #endregion
    }

    /// <summary>
    /// Element find exception class.
    /// </summary>
    [Serializable]
    class ElementFindException : ExecutionException
    {
        private FindParamElement _findParam;

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Message</param>
        public
        ElementFindException(
            Browser browser, FindParamElement findParam, string message) :
            base(browser, message)
        {
            this._findParam = findParam;
        }

        #endregion

        #region Serialization
        /// <summary>
        /// Constructor to use with serialization.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public
        ElementFindException(
            SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            // Runs after the base serialization constructor has restored the message and browser
            // state, then restores the find parameters from the "findParam" key.
            this._findParam =
                (FindParamElement)info.GetValue("findParam",
                typeof(FindParamElement));
        }

        public
        override
        void GetObjectData(
            SerializationInfo info, StreamingContext context)
        {
            // Chains to the base first so that the browser state and message are written before
            // the find parameters.
            base.GetObjectData(info, context);

            info.AddValue("findParam", this._findParam);
        }
        #endregion

        #region Properties

        public
        ArtOfTest.WebAii.Design.ProjectModel.FindParamElement FindParam
        {
            get { return this._findParam; }
            set { this._findParam = value; }
        }
        #endregion
    }
}
