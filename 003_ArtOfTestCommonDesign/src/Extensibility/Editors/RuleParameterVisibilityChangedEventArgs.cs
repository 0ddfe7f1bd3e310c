/*
 * Event argument carrying a visibility flag, fixed at construction and exposed read-only through
 * IsVisible.
 */
using System;

namespace ArtOfTest.Common.Design.Extensibility.Editors
{
    public class RuleParameterVisibilityChangedEventArgs : EventArgs
    {
        private bool _isVisible;

        public RuleParameterVisibilityChangedEventArgs(bool isVisible)
        {
            this._isVisible = isVisible;
        }

        public bool IsVisible
        {
            get { return _isVisible; }
        }
    }
}
