/*
 * Carries a horizontal and a vertical scroll amount as event data. Both values are set once in the
 * constructor and exposed read-only through ScrollX and ScrollY.
 */
namespace ArtOfTest.WebAii.Design.EventArguments
{
    using System;

    internal class ScrollByEventArgs : EventArgs
    {
        private int _scrollX;
        private int _scrollY;

        public ScrollByEventArgs(int scrollX, int scrollY)
        {
            _scrollX = scrollX;
            _scrollY = scrollY;
        }

        public int ScrollX
        {
            get { return _scrollX; }
        }

        public int ScrollY
        {
            get { return _scrollY; }
        }
    }
}
