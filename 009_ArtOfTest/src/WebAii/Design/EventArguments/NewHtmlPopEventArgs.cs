/*
 * Event data carrying the URL of a new pop-up window, fixed by the constructor since PopUpUrl has
 * no setter.
 */
using System;

namespace ArtOfTest.WebAii.Design.EventArguments
{
    class NewHtmlPopEventArgs : EventArgs
    {
        String _url;
        public NewHtmlPopEventArgs(String url)
        {
            _url = url;
        }

        /// <summary>
        /// Url of the new pop-up window
        /// </summary>
        public string PopUpUrl
        {
            get
            {
                return _url;
            }
        }
    }
}
