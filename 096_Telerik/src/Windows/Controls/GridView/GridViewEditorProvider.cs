using System;
using System.Windows;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// Names the class that edits a control when it serves as a grid cell's editor. The class
    /// implements <see cref="IGridViewEditor"/> and takes the control in its constructor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class GridViewEditorProviderAttribute : Attribute
    {
        public GridViewEditorProviderAttribute(Type editorType)
        {
            this.EditorType = editorType;
        }

        public Type EditorType { get; private set; }
    }

    /// <summary>
    /// What a grid cell asks of the control that edits it.
    /// </summary>
    public interface IGridViewEditor
    {
        void FocusEditor();

        void SelectAll();

        void SetText(string text);

        void MoveCaretToEnd();

        void SetCaretToPoint(Point point);
    }
}
