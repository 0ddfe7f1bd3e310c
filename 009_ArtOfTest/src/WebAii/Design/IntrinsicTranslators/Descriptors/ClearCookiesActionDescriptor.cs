/*
 * A recorded test step that clears browser data. Three independent flags choose whether cookies,
 * temporary files and history are cleared, and each defaults to true. Execute applies the flags to
 * a live Browser by calling ClearCache once per set flag. ToCode emits the same calls against
 * ActiveBrowser into the generated test method, after a comment carrying the step description.
 * Both paths check the flags in the same order (cookies, then temp files, then history), so
 * running the step and running its generated code clear the same things in the same sequence. The
 * step has no target element, so its element-wait settings are fixed off.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common;
using System.ComponentModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.CodeDom;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    [Serializable]
    [DataContract(Namespace = "http://designcanvas.example/schemas/WebAiiDesignCanvas/2.0.0")]
    internal class ClearCookiesActionDescriptor : HtmlActionDescriptor
    {
        /// <summary>
        /// The field initialisers set all three flags to true, matching the DefaultValue(true)
        /// attributes, so a newly constructed step clears everything.
        /// </summary>
        private bool _clearCookies = true;
        private bool _clearTempFiles = true;
        private bool _clearHistory = true;

        public ClearCookiesActionDescriptor() { }

        [Category("Behavior")]
        [Description("Whether to clear browser cookies.")]
        [DataMember(Name = "ClearCookies")]
        [PrimaryProperty]
        [DefaultValue(true)]
        public bool ClearCookies
        {
            get { return _clearCookies; }
            // Raising OnPropertyChanged after storing the value lets property grids and other
            // listeners refresh; the other two flags follow the same pattern.
            set { _clearCookies = value; OnPropertyChanged("ClearCookies"); }
        }

        [Category("Behavior")]
        [Description("Whether to clear browser temp files.")]
        [DataMember(Name = "ClearTempFiles")]
        [PrimaryProperty]
        [DefaultValue(true)]
        public bool ClearTempFiles
        {
            get { return _clearTempFiles; }
            set { _clearTempFiles = value; OnPropertyChanged("ClearTempFiles"); }
        }

        /// <summary>
        /// Hidden from the property grid and always False, because this step locates no element by
        /// image.
        /// </summary>
        [Browsable(false)]
        public SearchElementOrderType SearchByImageFirst
        {
            get { return SearchElementOrderType.False; }
        }

        [Category("Behavior")]
        [Description("Whether to clear browser history.")]
        [DataMember(Name = "ClearHistory")]
        [PrimaryProperty]
        [DefaultValue(true)]
        public bool ClearHistory
        {
            get { return _clearHistory; }
            set { _clearHistory = value; OnPropertyChanged("ClearHistory"); }
        }

        public override bool DontUseDomState
        {
            get
            {
                return true;
            }
        }
        public override string FriendlyDescription
        {
            get
            {
                return "Clear Browser Cache";
            }
        }

        /// <summary>
        /// The three wait overrides are fixed and hidden: there is no target element to wait on, so
        /// waiting is off and the timeout is 0.
        /// </summary>
        [Browsable(false)]
        public override bool WaitOnElements
        {
            get { return false; }
        }

        [Browsable(false)]
        public override int WaitOnElementsTimeout
        {
            get { return 0; }
        }

        [Browsable(false)]
        public override bool UseStepWaitOnElementsTimout
        {
            get { return false; }
        }

        /// <summary>
        /// Each set flag maps to one ClearCache call. With all flags false nothing happens; with
        /// all true the browser receives three calls, in the order cookies, temp files, history.
        /// </summary>
        public override void Execute(Core.Browser browser)
        {
            if (ClearCookies)
            {
                browser.ClearCache( ArtOfTest.WebAii.Core.BrowserCacheType.Cookies);
            }
            if (ClearTempFiles)
            {
                browser.ClearCache( ArtOfTest.WebAii.Core.BrowserCacheType.TempFilesCache );
            }
            if (ClearHistory)
            {
                browser.ClearCache( BrowserCacheType.History );
            }
        }

        /// <summary>
        /// Mirrors Execute. The description comment is emitted first, then one
        /// ActiveBrowser.ClearCache invocation per set flag, each passed the project language from
        /// GetProjectLanguage.
        /// </summary>
        public override void ToCode()
        {
            TestMethod.Statements.Add(new CodeCommentStatement(this.CustomOrFriendlyDescription));
            if (ClearCookies)
            {
                InvokeMethod("ActiveBrowser", "ClearCache", GetProjectLanguage(), BrowserCacheType.Cookies);
            }
            if (ClearTempFiles)
            {
                InvokeMethod("ActiveBrowser", "ClearCache", GetProjectLanguage(), BrowserCacheType.TempFilesCache);
            }
            if (ClearHistory)
            {
                InvokeMethod("ActiveBrowser", "ClearCache", GetProjectLanguage(), BrowserCacheType.History);
            }
        }
      
    }
}
