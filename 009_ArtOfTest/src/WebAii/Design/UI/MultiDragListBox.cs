/*
 * Extends ListBox with a ClickOnSelectedItemAction dependency property, which defaults to
 * OverrideSelection. Each item container the list box generates is a MultiDragListBoxItem holding
 * a reference back to this list box, so the container can reach the list box and its settings.
 */
using System.Windows;
using System.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    public class MultiDragListBox : ListBox
    {
        public static readonly DependencyProperty ClickOnSelectedItemActionProperty
            = DependencyProperty.Register("ClickOnSelectedItemAction",
                                          typeof(ClickAction),
                                          typeof(MultiDragListBox),
                                          new PropertyMetadata(ClickAction.OverrideSelection));

        public ClickAction ClickOnSelectedItemAction
        {
            get { return (ClickAction) GetValue(ClickOnSelectedItemActionProperty); }
            set { SetValue(ClickOnSelectedItemActionProperty, value); }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            var item = new MultiDragListBoxItem();
            item.ParentListBox = this;
            // When ItemContainerStyle is null, the container's Style is left as it is.
            if (ItemContainerStyle != null) 
                item.Style = ItemContainerStyle;
            return item;
        }
    }
}
