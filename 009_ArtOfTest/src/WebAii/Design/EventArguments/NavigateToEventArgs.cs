using System;

namespace ArtOfTest.WebAii.Design.EventArguments
{
    /// <summary>
    /// An address the browser is asked to go to (from the recorder's address bar), is going to or has loaded.
    /// </summary>
    public class NavigateToEventArgs : EventArgs
    {
        String _url;
        bool _navigate;

        public NavigateToEventArgs(String url)
            : this(url, true)
        {
        }

        /// <summary>
        /// navigate is false when the browser goes there by itself (an address typed into its own bar), so the
        /// address is only to be recorded.
        /// </summary>
        public NavigateToEventArgs(String url, bool navigate)
        {
            _url = url;
            _navigate = navigate;
        }

        public string Url
        {
            get { return _url; }
        }

        /// <summary>
        /// The address as an absolute URI (a file path gives a file URI); null when it is none.
        /// </summary>
        public Uri Uri
        {
            get
            {
                Uri uri;
                return Uri.TryCreate(_url, UriKind.Absolute, out uri) ? uri : null;
            }
        }

        public bool Navigate
        {
            get { return _navigate; }
        }
    }
}
