using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Telerik.TestStudio.BaseUI.UI
{
    /// <summary>
    /// The window ModalWindow shows a dialog's content in (the base UI's frame of ModalDialogContentBase, as
    /// ArtOfTest.Common.Design.UI.ModalWindowFrame is the older designer's frame of IModalUIContent): the content above
    /// the panel of its buttons, and over both the mark a tour's step draws around the element it points at.
    /// </summary>
    public class ModalWindowFrame : Window, IGuidanceDraw
    {
        private readonly DockPanel layout = new DockPanel();
        private readonly Canvas guidanceLayer = new Canvas { IsHitTestVisible = false };

        public ModalWindowFrame()
        {
            ButtonsPanel = new DockPanel { LastChildFill = false };
            DockPanel.SetDock(ButtonsPanel, Dock.Bottom);
            layout.Children.Add(ButtonsPanel);
            var root = new Grid();
            root.Children.Add(layout);
            root.Children.Add(guidanceLayer);
            base.Content = root;
        }

        /// <summary>
        /// The buttons of the dialog, the first rightmost.
        /// </summary>
        public DockPanel ButtonsPanel { get; private set; }

        /// <summary>
        /// The dialog's content, above the buttons.
        /// </summary>
        public UIElement DialogContent
        {
            get { return layout.Children.Count > 1 ? layout.Children[1] : null; }
            set
            {
                if (layout.Children.Count > 1)
                {
                    layout.Children.RemoveAt(1);
                }
                if (value != null)
                {
                    layout.Children.Add(value);
                }
            }
        }

        /// <summary>
        /// Marks the area (in the frame's coordinates) with a rectangle; a new mark replaces the last.
        /// </summary>
        public void Draw(Rect area)
        {
            guidanceLayer.Children.Clear();
            var mark = new Rectangle { Width = area.Width, Height = area.Height, Stroke = Brushes.OrangeRed, StrokeThickness = 2 };
            Canvas.SetLeft(mark, area.X);
            Canvas.SetTop(mark, area.Y);
            guidanceLayer.Children.Add(mark);
        }

        public void HideGuidance()
        {
            guidanceLayer.Children.Clear();
        }
    }
}
