/*
 * Subclasses a native window so each incoming Windows message is first raised through the
 * IncomingMessage event, then passed to default handling unless filtering is on and the message
 * number is in the filter list. The event argument holds a copy of the message struct, so changing
 * it does not alter the message being processed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    class CustomNativeWindow : NativeWindow
    {
        public event EventHandler<NativeWindowMessageEventArg> IncomingMessage;
        /// <summary>
        /// While false, every message reaches base.WndProc whatever the filter list holds.
        /// </summary>
        public bool _enableFiltering;
        List<int> _filter;

        public CustomNativeWindow() : base()
        {
            _enableFiltering = false;
            _filter = new List<int>();
        }

        #region Properties

        public bool EnableFiltering
        {
            get { return _enableFiltering; }
            set { _enableFiltering = value; }
        }

        /// <summary>
        /// Setting this replaces the list WndProc checks; messages whose Msg it contains are
        /// dropped while filtering is on.
        /// </summary>
        public List<int> FilterList
        {
            get { return _filter; }
            set { _filter = value; }
        }
        #endregion

        // Listen for operating system messages.
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Let the form know.

            OnIncomingMessage(ref m);

            // Let the usual events fire.
            if (_enableFiltering == false || (_enableFiltering == true && !_filter.Contains(m.Msg)))
                base.WndProc(ref m);
        }

        private void OnIncomingMessage(ref System.Windows.Forms.Message m)
        {
            if (IncomingMessage != null)
            {
                IncomingMessage(this, new NativeWindowMessageEventArg(ref m));
            }
        }        
    }

    class NativeWindowMessageEventArg : System.EventArgs
    {
        Message _m;
        public NativeWindowMessageEventArg(ref Message m)
        {
            _m = m;
        }

        public Message Message
        {
            get { return _m; }
            set { _m = value; }
        }
    }


}
