using System.Configuration;

namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// Definition for Settings for web
    /// </summary>
    public class WebSettingsConfigSectionHandler : ConfigurationSection
    {
        ///<summary>
        /// If set to true, Browsers are attempted to be reused rather than spawned.
        /// This means that a browser in the recycle pool will be used when a new
        /// starts. When an application closes a browser, it will go back into the
        /// pool. If this setting is turned off, browsers are still going to be added
        /// to the recycle pool. But when a new Application is started, TestStudio will
        /// always spawn a new browser.
        /// </summary>
        [ConfigurationProperty("recycleBrowser", IsRequired = false, DefaultValue = false)]
        public bool RecycleBrowser
        {
            // Absent attributes fall back to DefaultValue, so an empty configuration section
            // yields false here.
            get { return (bool)this["recycleBrowser"]; }
            set { this["recycleBrowser"] = value; }
        }


        ///<summary>
        /// If set to true, Browser Process is killed once the application is closed.
        /// This flag is ignore when recycling is enabled, since the browser will be reused
        /// and therefore will never get closed.
        /// Note that this flag overrides the instance value set by Browser.Close().  So if 
        /// User passes false to Browser.Close(), but this flag is true, browser will be 
        /// killed.  1.4.9 Build 1161.
        /// </summary>
        [ConfigurationProperty("killBrowserProcessOnClose", IsRequired = false, DefaultValue = false)]
        public bool KillBrowserProcessOnClose
        {
            // Defaults to false when the attribute is absent from the section.
            get { return (bool)this["killBrowserProcessOnClose"]; }
            set { this["killBrowserProcessOnClose"] = value; }
        }



        ///<summary>
        /// If set to true, All Browser processes belonging to any browser that does
        /// not implement the supported autcomation interface will be killed prior to
        /// launching.  This most applies to IE7.  Note: It does not kill native browser
        /// processes eg. IE.exe.  This is intended to be used ONLY as a process clean up since
        /// Art of Test's architecture will have to kill all old Mozilla/Netscape/Yahoo
        /// processes since they can conflict with leftover ones. Also if any customers do use
        /// internet controls, they will have the same problem with those leftover processes.
        /// In any case, make sure you close all browsers during your tests.
        /// </summary>
        [ConfigurationProperty("killBrowsersBeforeStart", IsRequired = false, DefaultValue = false)]
        public bool KillBrowsersBeforeStart
        {
            // Defaults to false; the cast throws only if a non-bool value was assigned through the
            // indexer.
            get { return (bool)this["killBrowsersBeforeStart"]; }
            set { this["killBrowsersBeforeStart"] = value; }
        }

        /// <summary>
        /// Specifies the default browser to launch when using Browser.Launch().
        /// </summary>
        [ConfigurationProperty("defaultBrowser", IsRequired = false, DefaultValue = BrowserType.InternetExplorer)]
        public BrowserType DefaultBrowser
        {
            get { return (BrowserType)this["defaultBrowser"]; }
            set { this["defaultBrowser"] = value; }
        }

        /// <summary>
        /// When this option is set to true, Art of Test framework will log all
        /// JSs that it had to execute. This includes any JS that Web AII injects
        /// inside the page in order to automate it. This is option is mostly used
        /// for debugging / Art of Test support since it allows support to see what actual
        /// JS is causing the problem if any.
        /// Default = false
        /// </summary>
        [ConfigurationProperty("enableScriptLogging", IsRequired = false, DefaultValue = false)]
        public bool EnableScriptLogging
        {
            get { return (bool)this["enableScriptLogging"]; }
            set { this["enableScriptLogging"] = value; }
        }

        /// <summary>
        /// defines the amount of time Web AII will wait for SL to talk to our server.
        /// </summary>        
        [ConfigurationProperty("silverlightConnectTimeout", IsRequired = false, DefaultValue = 60000)]
        public int SilverlightConnectTimeout
        {
            get { return (int)this["silverlightConnectTimeout"]; }
            set { this["silverlightConnectTimeout"] = value; }
        }

        /// <summary>
        /// defines the path of the silverlight application.
        /// </summary>        
        [ConfigurationProperty("silverlightApplicationPath", IsRequired = false, DefaultValue = "")]
        public string SilverlightApplicationPath
        {
            get { return (string)this["silverlightApplicationPath"]; }
            set { this["silverlightApplicationPath"] = value; }
        }


        /// <summary>
        /// Web AII has a built-in web server, which is essential for Web AII
        /// to function. But the internal web server mechanism can be changed.
        /// This setting allows users to chose how the local embedded web server
        /// is setup, or to turn their own web server. Web AII can also use IIS as
        /// the local web server.
        /// </summary>
        [ConfigurationProperty("localWebServer", IsRequired = false, DefaultValue = LocalWebServerType.None)]
        public LocalWebServerType LocalWebServer
        {
            get { return (LocalWebServerType)this["localWebServer"]; }
            set { this["localWebServer"] = value; }
        }

        /// <summary>
        /// when IIS is selected the LocalWebServer, users has to specify
        /// in the virutal root.  FeatureX Build 2.0
        /// </summary>
        [ConfigurationProperty("webAppPhysicalPath", IsRequired = false, DefaultValue = "")]
        public string WebAppPhysicalPath
        {
            get { return (string)this["webAppPhysicalPath"]; }
            set { this["webAppPhysicalPath"] = value; }
        }

        /// <summary>
        /// when ASP.Net Dev Server is used, this property is used to set the port upon which the
        /// app is servive. FeatureX Build 2.0
        /// </summary>
        [ConfigurationProperty("aspNetDevServerPort", IsRequired = false, DefaultValue = -1)]
        public int AspNetDevServerPort
        {
            get { return (int)this["aspNetDevServerPort"]; }
            set { this["aspNetDevServerPort"] = value; }
        }

        /// <summary>
        /// Normally Web AII hides browser UI such that tests run UI-less.
        /// This setting brings the UI into view. New with Build 1.4.7
        /// </summary>
        [ConfigurationProperty("enableUILessRequestViewing", IsRequired = false, DefaultValue = false)]
        public bool EnableUILessRequestViewing
        {
            get { return (bool)this["enableUILessRequestViewing"]; }
            set { this["enableUILessRequestViewing"] = value; }
        }

        /// <summary>
        /// Defines the base URL that will be used whenever browser.Navigate
        /// function is used. If the supplied Url in the Navigate function is
        /// a relative address, then the Base URL will be prepended to it, thus
        /// eliminating the need to always specify the whole url.
        /// For example:
        /// If you specify 'http://server.example/supportsite' as the base url, then
        /// when ever Navigate is used; sample usage: ( Browser.Navigate("Patches.aspx") ) ;
        /// The full url 'http://server.example/supportsite/Patches.aspx' will be used.
        /// This setting is super useful to load test against multiple machines (i.e. IP addresses
        /// without having to change your code. 
        /// It only has to be set once in your machine at your App.Config file.
        /// 
        /// Default value any BaseUrl will be discarded and the full URL given to 
        /// browser.Navigate() will be used.
        /// 
        /// </summary>
        [ConfigurationProperty("baseUrl", IsRequired = false, DefaultValue = "")]
        public string BaseUrl
        {
            get { return (string)this["baseUrl"]; }
            set { this["baseUrl"] = value; }
        }


        /// <summary>
        /// indicates whether or not to use an http proxy between our server and IE
        /// </summary>        
        [ConfigurationProperty("useHttpProxy", IsRequired = false, DefaultValue = false)]
        public bool UseHttpProxy
        {
            get { return (bool)this["useHttpProxy"]; }
            set { this["useHttpProxy"] = value; }
        }

        /// <summary>
        /// indicates whether or not to enable silverlight apis
        /// </summary>        
        [ConfigurationProperty("enableSilverlight", IsRequired = false, DefaultValue = false)]
        public bool EnableSilverlight
        {
            get { return (bool)this["enableSilverlight"]; }
            set { this["enableSilverlight"] = value; }
        }

        /// <summary>
        /// indicates whether or not to make the http proxy verbose when it outputs the log file
        /// </summary>        
        [ConfigurationProperty("verboseHttpProxy", IsRequired = false, DefaultValue = false)]
        public bool VerboseHttpProxy
        {
            get { return (bool)this["verboseHttpProxy"]; }
            set { this["verboseHttpProxy"] = value; }
        }

        /// <summary>
        /// indicates whether or not to enable web components embedding.
        /// </summary>        
        [ConfigurationProperty("webComponents", IsRequired = false, DefaultValue = true)]
        public bool WebComponents
        {
            get { return (bool)this["webComponents"]; }
            set { this["webComponents"] = value; }
        }

        /// <summary>
        /// indicates whether or not to use the browser extension to communicate with TestStudio. 
        /// This property is exclusively used for extension testing of the BrowserExtensionComm.cs
        /// </summary>        
        [ConfigurationProperty("useBrowserExtension", IsRequired = false, DefaultValue = true)]
        public bool UseBrowserExtension
        {
            get { return (bool)this["useBrowserExtension"]; }
            set { this["useBrowserExtension"] = value; }
        }
    }
}
