using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Silverlight
{
    /// <summary>
    /// Represents the wrapping object used to wrap the Silverlight
    /// application.  The java script code that runs the host (which
    /// sets the source..) uses a wrapper SLHost to do its work.
    /// This class is the accessors to the wrapper.
    /// </summary>
    public class SilverlightAppContent
    {
        /// <summary>
        /// Prefix for reading properties from the plug-in's content object, e.g.
        /// "content.actualWidth".
        /// </summary>
        private const string InvokeString = "content.";
        private SilverlightApp _parentApp;

        internal SilverlightAppContent(SilverlightApp parentApp)
        {
            _parentApp = parentApp;
        }

        /// <summary>
        /// Gets the actual height of the host
        /// </summary>
        public Int32 ActualHeight
        {
            get { return GetValue<Int32>("actualHeight"); }
        }

        /// <summary>
        /// Gets the actual width of the host
        /// </summary>
        public Int32 ActualWidth
        {
            get { return GetValue<Int32>("actualWidth"); }
        }

        /// <summary>
        /// Gets whether or not the host is in full screen mode.
        /// </summary>
        public bool FullScreen
        {
            get { return GetValue<bool>("fullScreen"); }
        }
        
        public T GetValue<T>(string propertyName)
        {
            // In Firefox the content object is read through wrappedJSObject instead of directly.
            if (_parentApp.OwnerBrowser.BrowserType == BrowserType.FireFox)
            {
               return _parentApp.Plugin.GetValue<T>("wrappedJSObject.content." + propertyName); 
            }

            return _parentApp.Plugin.GetValue<T>(InvokeString + propertyName);
        }
    }
}
