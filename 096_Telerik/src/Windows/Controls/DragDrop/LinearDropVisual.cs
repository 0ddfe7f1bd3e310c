/*
 * Control drawn as the line that marks where a dragged list box item will drop; it uses its own
 * default style and switches visual states by orientation.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.DragDrop
{
    public class LinearDropVisual : Control
    {
        static LinearDropVisual()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LinearDropVisual), new FrameworkPropertyMetadata(typeof(LinearDropVisual)));
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(LinearDropVisual));
        }

        internal void UpdateOrientationState(Orientation orientation)
        {
            // Goes to the visual state named after the orientation, "Horizontal" or "Vertical",
            // with transitions.
            VisualStateManager.GoToState(this, orientation.ToString(), true);
        }
    }
}
