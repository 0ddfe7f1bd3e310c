/*
 * A selectable item: an IsSelected flag, Select and UnSelect methods, and a SelectionChanged event
 * carrying a bool.
 */
using ArtOfTest.Common;
using System;

namespace ArtOfTest.WebAii.Design.UI
{
    public interface ISelectStateChanged
    {
        bool IsSelected { get; set; }
        event EventHandler<GenericEventArgs<bool>> SelectionChanged;
        void Select();
        void UnSelect();
    }
}
