/*
 * Holds the Line shapes of a set of tree lines: a dictionary of level lines keyed by int, plus
 * four single connector lines (right, left, up, down). GetLines enumerates the level lines first
 * and then the four connectors. GetVisibleLines narrows that enumeration, and Clear drops every
 * reference.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Shapes;

namespace Telerik.Windows.Controls.TreeListView
{
    internal class LinesRepository
    {
        /// <summary>
        /// Replaced only through the private setter, so outside code can add or remove entries but
        /// not swap the dictionary.
        /// </summary>
        private Dictionary<int, Line> levelLines = new Dictionary<int, Line>();

        private Line upperLine;

        private Line leftLine;

        private Line rigtLine;

        private Line downLine;

        public Dictionary<int, Line> LevelLines
        {
            get { return this.levelLines; }
            private set { this.levelLines = value; }
        }

        public Line DownLine
        {
            get { return this.downLine; }
            set { this.downLine = value; }
        }

        public Line RigtLine
        {
            get { return this.rigtLine; }
            set { this.rigtLine = value; }
        }

        public Line LeftLine
        {
            get { return this.leftLine; }
            set { this.leftLine = value; }
        }

        public Line UpLine
        {
            get { return this.upperLine; }
            set { this.upperLine = value; }
        }

        /// <summary>
        /// Lazy and includes null for unset connectors. Adding or removing level lines while this
        /// is being enumerated throws InvalidOperationException.
        /// </summary>
        internal IEnumerable<Line> GetLines()
        {
            foreach (var i in this.levelLines.Keys)
            {
                yield return this.levelLines[i];
            }

            yield return this.RigtLine;
            yield return this.LeftLine;
            yield return this.UpLine;
            yield return this.DownLine;
        }

        internal IEnumerable<Line> GetVisibleLines()
        {
            // A line counts as visible only if it is non-null, its Visibility is Visible and its
            // Opacity is not zero.
            return this.GetLines().Where(l => l != null && l.Visibility == System.Windows.Visibility.Visible && l.Opacity != 0);
        }

        /// <summary>
        /// Only drops references. It does not change the Line shapes themselves or remove them from
        /// any parent.
        /// </summary>
        internal void Clear()
        {
            this.DownLine = null;
            this.UpLine = null;
            this.RigtLine = null;
            this.LeftLine = null;
            this.levelLines.Clear();
        }
    }
}
