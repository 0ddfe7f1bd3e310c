using System;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Xaml;

namespace Telerik.TestStudio.Wpf
{
    /// <summary>
    /// A recorded mouse click at the recording window's coordinates (declared nowhere in the first commit;
    /// written from the WPF recording surface, after 009's RecordedSilverlightMouseArgs): the target element is
    /// resolved lazily on first request and cached.
    /// </summary>
    internal class RecordedXamlMouseEventArgs : EventArgs
    {
        FrameworkElement _element;
        int _x;
        int _y;
        RecordingWindow _app;
        bool _refreshedVisualTree;
        System.Windows.Forms.MouseButtons _button;
        System.Windows.Forms.Keys _modifierKeys;

        public RecordedXamlMouseEventArgs(RecordingWindow app, int x, int y, System.Windows.Forms.MouseButtons button)
        {
            _app = app;
            _x = x;
            _y = y;
            _button = button;
            _modifierKeys = System.Windows.Forms.Keys.None;
        }

        public RecordedXamlMouseEventArgs(RecordingWindow app, int x, int y, System.Windows.Forms.MouseButtons button, System.Windows.Forms.Keys modifierKeys)
            : this(app, x, y, button)
        {
            _modifierKeys = modifierKeys;
        }

        public FrameworkElement GetTarget()
        {
            // The lookup runs once; a null result is not cached, so a later call tries again.
            if (_element == null)
                _element = ElementFromCoords(_x, _y);

            return _element;
        }

        public int X { get { return _x; } }
        public int Y { get { return _y; } }
        public RecordingWindow App { get { return _app; } }

        internal bool RefreshedVisualTree { get { return _refreshedVisualTree; } }
        public System.Windows.Forms.MouseButtons Button
        {
            get { return _button; }
        }
        public System.Windows.Forms.Keys ModifierKeys
        {
            get { return _modifierKeys; }
        }

        private FrameworkElement ElementFromCoords(int x, int y)
        {
            // The hit element is looked up again by Uid so the returned element comes from the
            // window's Find, not straight from the point query.
            FrameworkElement el = _app.ElementFromPoint(x, y);
            if (el == null)
                return null;
            return ElementFromUid(el.Uid);
        }

        private FrameworkElement ElementFromUid(string uid)
        {
            // An element with no Uid maps to the visual tree root.
            if (string.IsNullOrEmpty(uid))
                return _app.VisualTree.Root;
            XamlFindExpression expr = new XamlFindExpression("Uid=" + uid);
            FrameworkElement el = _app.Find.ByExpression(expr);

            // A miss may mean a stale tree, so the state is refreshed once and the search retried;
            // RefreshedVisualTree records that this happened.
            if (el == null)
            {
                _app.EnsureStateIsCurrent();
                el = _app.Find.ByExpression(expr);
                _refreshedVisualTree = true;
            }
            return el;
        }
    }
}
