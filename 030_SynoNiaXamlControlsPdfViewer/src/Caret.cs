/*
 * Shows a blinking text caret: a ContentControl whose content is a Rectangle 1 unit wide, placed
 * on a parent Canvas through its attached Left and Top values. A DispatcherTimer toggles the
 * rectangle between Visible and Collapsed every 500 ms. Show makes the rectangle visible and
 * restarts the timer, and Hide collapses it and stops the timer. UpdateUI moves the caret to a
 * TextPosition and sizes it to that character's height. Changes to fill, visibility and height are
 * ignored until OnApplyTemplate has run.
 */
using System;
using System.Collections.Generic;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Shapes;
using SynoNia.Xaml.Controls.PdfViewer.Layers;
using Telerik.Windows.Documents.Fixed.Model;
using Telerik.Windows.Documents.Fixed.Model.Editing.Flow;
using Telerik.Windows.Documents.Fixed.Model.Fonts;
using Telerik.Windows.Documents.Fixed.Text;
using Windows.Foundation;
using Windows.UI.Core;

namespace SynoNia.Xaml.Controls.PdfViewer
{
    internal class Caret : ContentControl
    {
        /// <summary>
        /// The default brush is opaque black.
        /// </summary>
        public static readonly DependencyProperty CaretBrushProperty = DependencyProperty.Register(
            nameof(CaretBrush), typeof(Brush), typeof(Caret), new PropertyMetadata(new SolidColorBrush(global::Windows.UI.Color.FromArgb(255, 0, 0, 0))));

        private readonly Rectangle caretVisual;
        private readonly DispatcherTimer blinkTimer;
        /// <summary>
        /// This value is applied to FontSize in the constructor; the caret's height is set
        /// separately, through SetStyle.
        /// </summary>
        private readonly double DEFAULT_FONT_SIZE = 50;
        /// <summary>
        /// The interval is in milliseconds, and each tick flips visibility once, so a full on/off
        /// cycle takes 1000 ms.
        /// </summary>
        private readonly int DEFAULT_BLINK_INTERVAL = 500;
        /// <summary>
        /// This flag is set in OnApplyTemplate. Until then, ShowCaretVisual, HideCaretVisual,
        /// SetStyle and the fill update in the brush setter return without touching caretVisual.
        /// </summary>
        private bool hasAppliedTemplate;

        public Caret()
        {
            this.FontSize = this.DEFAULT_FONT_SIZE;
            this.IsTabStop = false;

            this.blinkTimer = new DispatcherTimer();
            this.blinkTimer.Interval = TimeSpan.FromMilliseconds(this.DEFAULT_BLINK_INTERVAL);
            this.blinkTimer.Tick += this.BlinkTimer_Tick;

            this.caretVisual = new Rectangle
            {
                Width = 1,
                Height = 10,
            };
            this.caretVisual.Fill = new SolidColorBrush(global::Windows.UI.Color.FromArgb(255, 0, 0, 0));
            this.caretVisual.StrokeThickness = 0;

            this.Content = this.caretVisual;
        }

        public IEnumerable<IUILayer> UILayers { get; set; }

        public Brush CaretBrush
        {
            get
            {
                return (Brush)this.GetValue(CaretBrushProperty);
            }
            set
            {
                this.SetValue(CaretBrushProperty, value);

                // Before the template is applied, only the dependency property changes.
                // OnApplyTemplate then assigns its own black brush through this setter, which
                // replaces any earlier value.
                if (this.hasAppliedTemplate)
                {
                    this.caretVisual.Fill = value;
                }
            }
        }

        private void ShowCaretVisual()
        {
            if (!this.hasAppliedTemplate)
            {
                return;
            }

            this.caretVisual.Visibility = Visibility.Visible;
        }

        private void HideCaretVisual()
        {
            if (!this.hasAppliedTemplate)
            {
                return;
            }

            this.caretVisual.Visibility = Visibility.Collapsed;
        }

        private void SetStyle(double height)
        {
            if (!this.hasAppliedTemplate)
            {
                return;
            }

            this.caretVisual.Height = height;
        }

        private void SetPosition(Point position)
        {
            // Canvas.Left and Canvas.Top take effect only when the caret's parent is a Canvas.
            Canvas.SetLeft(this, position.X);
            Canvas.SetTop(this, position.Y);
        }

        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.hasAppliedTemplate = true;

            // This assignment goes through the setter, and hasAppliedTemplate is already true, so
            // the rectangle's fill updates as well.
            this.CaretBrush = new SolidColorBrush(global::Windows.UI.Color.FromArgb(255, 0, 0, 0));

            // The caret starts collapsed and appears only after Show or a blink tick.
            this.HideCaretVisual();

            this.SetStyle(12);
        }

        public void Show()
        {
            this.ShowCaretVisual();
            // Stopping before starting restarts the interval, so after every Show the caret stays
            // visible a full 500 ms before the first toggle.
            this.blinkTimer.Stop();
            this.blinkTimer.Start();
        }

        public void Hide()
        {
            this.HideCaretVisual();

            if (this.blinkTimer.IsEnabled)
            {
                this.blinkTimer.Stop();
            }
        }

        public void UpdateUI(TextPosition position)
        {
            // The caret's top-left corner goes to the position's Location, in the coordinates of
            // the containing Canvas.
            this.SetPosition(new Point(position.Location.X, position.Location.Y));
            Character associatedCharacter = position.GetAssociatedCharacter();

            // With no associated character, the previous height is kept; a character 14 units tall
            // makes the rectangle 14 tall.
            if (associatedCharacter != null)
            {
                this.SetStyle(associatedCharacter.Height);
            }
        }

        private void BlinkTimer_Tick(object sender, object e)
        {
            if (this.caretVisual.Visibility == Visibility.Visible)
            {
                this.HideCaretVisual();
            }
            else
            {
                this.ShowCaretVisual();
            }
        }
    }
}
