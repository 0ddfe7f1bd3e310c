using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Silverlight
{
    /// <summary>
    /// Wraps access to the Silverlight app/plassmaHost settings. The
    /// host allows you to set certain settings on the Silverlight app
    /// such as background color for its window ...etc. 
    /// </summary>
    public class SilverlightAppSettings
    {
        #region Private Fields
        /// <summary>
        /// Prefix for reading the plug-in's settings object, e.g. "settings.windowless".
        /// </summary>
        private const string InvokeString = "settings.";
        private SilverlightApp _parentApp;
        #endregion

        #region Constructor
        internal SilverlightAppSettings(SilverlightApp parentApp)
        {
            _parentApp = parentApp;
        }
        #endregion

        #region Background
        /// <summary>
        /// Gets the background of the Silverlight app as a Color
        /// structure. To get the background as a string representation
        /// use the HtmlControls.Attributes["Background"]
        /// </summary>
        public System.Drawing.Color Background
        {
            get
            {
                string color = GetValue<string>("background");
                // Empty, null or non-color values all yield Color.Empty rather than throwing.
                if (!string.IsNullOrEmpty(color))
                {
                    // The value is wrapped as a "color" style only to reuse HtmlStyle's color
                    // parsing.
                    HtmlStyle temp = new HtmlStyle("color", color);
                    if (temp.IsColor())
                        return temp.ToColor();
                }

                return System.Drawing.Color.Empty;
            }
        }
        #endregion

        #region EnableFramerateCounter
        /// <summary>
        /// Gets whether or not the framerate counter is enabled.
        /// </summary>
        public bool EnableFramerateCounter
        {
            get { return GetValue<bool>("enableFramerateCounter"); }
        }
        #endregion

        #region EnableRedrawRegions
        /// <summary>
        /// Gets whether or not redraw regions are enabled.
        /// </summary>
        public bool EnableRedrawRegions
        {
            get { return GetValue<bool>("enableRedrawRegions"); }
        }
        #endregion

        #region EnableHtmlAccess
        /// <summary>
        /// Gets whether or not HTML access is enabled. This must be enabled
        /// for any advanced interactions with the host such as GetSource, SetSource
        /// </summary>
        public bool EnableHtmlAccess
        {
            get { return GetValue<bool>("enableHtmlAccess"); }
        }
        #endregion

        #region MaxFrameRate
        /// <summary>
        /// Gets the maximum frame rate. Silverlight (mainly build 3.0 and
        /// prior) has a threshold performance setting that it tries to achieve
        /// called MaxFrameRate.
        /// </summary>
        public int MaxFrameRate
        {
            get { return GetValue<int>("maxFrameRate"); }
        }
        #endregion

        #region Windowless
        /// <summary>
        /// Gets whether or not the plug-in is running in windowless mode.
        /// </summary>
        public bool Windowless
        {
            get { return GetValue<bool>("windowless"); }
        }
        #endregion

        #region Private methods
        private T GetValue<T>(string propertyName)
        {
            return _parentApp.Plugin.GetValue<T>(InvokeString + propertyName);
        }
        #endregion
    }

}
