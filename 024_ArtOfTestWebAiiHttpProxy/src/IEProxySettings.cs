/*
 * Holds one set of proxy settings as seven plain read-write properties, with no checks and no
 * defaults beyond the field defaults. In this code only Flags and ProxyServerString are read, both
 * by AOTHttpProxy.SetNextHopProxy.
 */
using System;
using ArtOfTest.WebAii.Win32;

namespace ArtOfTest.WebAii.HttpProxy
{
    class IEProxySettings
    {
        #region Fields (7) 
        private Int32 _autoconfigReloadDelayMins;
        private string _autoconfigSecondaryURLString;
        private string _autoconfigURLString;
        private Int32 _autodiscoveryFlags;
        /// <summary>
        /// SetNextHopProxy tests the bit with value 2 and ignores these settings when that bit is
        /// clear.
        /// </summary>
        private Int32 _flags;
        private string _proxyBypassString;
        /// <summary>
        /// Holds entries such as "http=host:port", separated by commas or semicolons. It must be
        /// non-null whenever bit 2 of Flags is set, or SetNextHopProxy throws on Split.
        /// </summary>
        private string _proxyServerString;
        #endregion Fields 

        #region Properties (7) 

        public Int32 AutoconfigReloadDelayMins
        {
            get { return _autoconfigReloadDelayMins; }
            set { _autoconfigReloadDelayMins = value; }
        }

        public string AutoconfigSecondaryURLString
        {
            get { return _autoconfigSecondaryURLString; }
            set { _autoconfigSecondaryURLString = value; }
        }

        public string AutoconfigURLString
        {
            get { return _autoconfigURLString; }
            set { _autoconfigURLString = value; }
        }

        public Int32 AutodiscoveryFlags
        {
            get { return _autodiscoveryFlags; }
            set { _autodiscoveryFlags = value; }
        }

        public Int32 Flags
        {
            get { return _flags; }
            set { _flags = value; }
        }

        public string ProxyBypassString
        {
            get { return _proxyBypassString; }
            set { _proxyBypassString = value; }
        }

        public string ProxyServerString
        {
            get { return _proxyServerString; }
            set { _proxyServerString = value; }
        }

        #endregion Properties 



    }
}
