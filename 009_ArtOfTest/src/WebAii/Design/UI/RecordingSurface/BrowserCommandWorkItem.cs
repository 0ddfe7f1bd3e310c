/*
 * Pairs a browser command with the native browser and document it targets, plus a response slot
 * and an auto-reset event. One thread waits through WaitUntilComplete while another runs the
 * command, stores the result in Response and then calls SetCompleted to release the waiter.
 */
using System.Threading;
using ArtOfTest.InternetExplorer;
using ArtOfTest.ShDocVw;
using ArtOfTest.WebAii.Messaging.Process;
using mshtml;

namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    internal class BrowserCommandWorkItem
    {
        private BrowserCommand _command;
        private BrowserCommand _response;
        private AutoResetEvent _waitHandle;
        private WebBrowserClass _nativeBrowserObject;
        private IHTMLDocument2 _targetDocument;

        public BrowserCommandWorkItem(BrowserCommand command, WebBrowserClass nativeBrowser, IHTMLDocument2 targetDocument)
        {
            _command = command;
            _nativeBrowserObject = nativeBrowser;
            _targetDocument = targetDocument;
            // Starts unsignaled, so a wait blocks until SetCompleted. Each Set releases one waiter
            // and then resets. A Set made before anyone waits stays pending until one wait
            // consumes it.
            _waitHandle = new AutoResetEvent(false);
        }

        public BrowserCommand Command
        {
            get { return _command; }
        }

        public BrowserCommand Response
        {
            get
            {
                return _response;
            }
            set
            {
                _response = value;
            }
        }

        public WebBrowserClass Browser
        {
            get
            {
                return _nativeBrowserObject;
            }
        }

        public IHTMLDocument2 Document
        {
            get
            {
                return _targetDocument;
            }
        }

        public bool WaitUntilComplete()
        {
            return _waitHandle.WaitOne();
        }

        public bool WaitUntilComplete(int timeout)
        {
            // Returns false if timeout milliseconds pass with no signal; -1 waits forever.
            return _waitHandle.WaitOne(timeout);
        }

        public void SetCompleted()
        {
            // Assign Response before this call, because the waiter reads it as soon as it is
            // released.
            _waitHandle.Set();
        }
    }
}
