/*
 * Event data pairing a System.Drawing rectangle with a hash-code string, both fixed by the
 * constructor and exposed read-only.
 */
using System;
using System.Drawing;

namespace ArtOfTest.WebAii.Design.EventArguments
{
    class SilverlightMouseMovedEventArgs : EventArgs
    {
        Rectangle _rectangle;
        String _hashCode;
        public SilverlightMouseMovedEventArgs(Rectangle rectangle, String hashCode)
        {
            _rectangle = rectangle;
            _hashCode = hashCode;
        }

        /// <summary>
        /// Rectangle is a struct, so callers receive a copy and cannot alter the stored value.
        /// </summary>
        public Rectangle Rectangle
        {
            get
            {
                return _rectangle;
            }
        }

        public String HashCode
        {
            get
            {
                return _hashCode;
            }
        }
    }
}
