/*
 * Drag visual shown while list box items are dragged; it registers its own type as the default
 * style key, both for WPF's theme lookup and through StyleManager once it is initialized.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Telerik.Windows.DragDrop
{
    public class ListBoxDragVisual : DragVisual
    {
        static ListBoxDragVisual()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ListBoxDragVisual), new FrameworkPropertyMetadata(typeof(ListBoxDragVisual)));
        }

        public ListBoxDragVisual()
        {
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(ListBoxDragVisual));
        }
    }
}
