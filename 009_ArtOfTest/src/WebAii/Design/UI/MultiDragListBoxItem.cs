using System.Windows.Controls;
using System.Windows.Input;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// An item of a MultiDragListBox. A press on an item that is already selected, among others, keeps the selection,
    /// so that all the selected items can be dragged together; if the press ends as a click, the list's
    /// ClickOnSelectedItemAction says what it does.
    /// </summary>
    public class MultiDragListBoxItem : ListBoxItem
    {
        private bool _pressedOnSelected;

        public MultiDragListBox ParentListBox { get; set; }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (IsSelected && ParentListBox != null && ParentListBox.SelectedItems.Count > 1 && Keyboard.Modifiers == ModifierKeys.None)
            {
                _pressedOnSelected = true;
                e.Handled = true;
                return;
            }

            base.OnMouseLeftButtonDown(e);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            if (_pressedOnSelected)
            {
                _pressedOnSelected = false;
                if (ParentListBox.ClickOnSelectedItemAction == ClickAction.OverrideSelection)
                {
                    ParentListBox.SelectedItems.Clear();
                    IsSelected = true;
                }
            }

            base.OnMouseLeftButtonUp(e);
        }
    }
}
