using System.Windows.Forms;

namespace ArtOfTest.Common.Win32
{
    /// <summary>
    /// Mouse Event Args for when we want to send moust events to a peer form
    /// </summary>
    public class TunnelingMouseEventArgs : MouseEventArgs
    {
        /// <summary>
        /// Starts false, so a new instance tunnels to the peer form until a handler sets
        /// StopTunneling.
        /// </summary>
        private bool _stopTunneling;

        /// <summary>
        /// Constructor for TunnelingMouseEventArgs
        /// </summary>
        /// <param name="button"></param>
        /// <param name="clicks"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="delta"></param>
        public TunnelingMouseEventArgs(MouseButtons button, int clicks, int x, int y, int delta):base( button,  clicks,  x,  y,  delta)
        {
        }

        /// <summary>
        /// Property to tell the mouse args whether to "Tunnel" to peer form or not, default is false
        /// </summary>
        public bool StopTunneling
        {
            get { return _stopTunneling; }
            set { _stopTunneling = value; }
        }
    }
}
