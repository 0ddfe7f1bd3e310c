/*
 * A modal dialog content shows a captured image and lets the user either verify the whole image or
 * mark a rectangle on it, and set a numeric difference tolerance. Initialize loads the image,
 * creates a band selector over the grid and can restore an earlier selection. The selector's
 * SelectionChanged event copies its coordinates into four text boxes, and edits in those boxes
 * push values back into the selector. The _fireValueChanged flag stops that loop, so text written
 * by the code is not parsed again. Callers read SelectionArea, Tolerance and BaseImage after the
 * dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.Common.Design;

namespace ArtOfTest.WebAii.Design.UI.MenuApplications
{
    /// <summary>
    /// Interaction logic
    /// </summary>
    internal partial class ImageSelectionUI : UserControl, IModalUIContent
    {
        /// <summary>
        /// Created only in Initialize, so every handler that touches it needs Initialize to have
        /// run first.
        /// </summary>
        BandSelectionElement selector;
        private BitmapSource _image;
        /// <summary>
        /// Cleared while selector_LocationUpdated writes the text boxes, so the ValueChanged
        /// handlers ignore those writes instead of feeding them back into the selector.
        /// </summary>
        private bool _fireValueChanged = true;
        /// <summary>
        /// Last accepted tolerance; it is written back into the text box when an entry fails
        /// validation.
        /// </summary>
        private int _tolerance = 1;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageSelectionUI"/> class.
        /// </summary>
        public ImageSelectionUI()
        {
            this.InitializeComponent();

            // The selection controls start disabled and the drag help starts hidden, which is the
            // same state ToggleSelection(true) produces.
            this.RefineImageArea.IsEnabled = false;

            this.ClearLink.IsEnabled = this.GridContainer.IsEnabled = false;

            this.DragHelp.Visibility = Visibility.Hidden;

        }

        #region IModalUIContent Members

        public bool OnPrePrompt(System.Windows.Forms.DialogResult prompt)
        {
            return false;
        }

        public void OnPostPrompt(System.Windows.Forms.DialogResult prompt, bool closeCancelled)
        {
        }

        public string Title
        {
            get { return "Image Verification"; }
        }

        public bool CanResize
        {
            get { return true; }
        }

        public System.Windows.Forms.DialogResult[] GetButtons()
        {
            return null;
        }

        public string OverrideButtonText(System.Windows.Forms.DialogResult button)
        {
            return string.Empty;
        }

        public event ButtonStateChangedEventHandler ButtonStateChanged;

        public void InitializeButtonStates()
        {
        }

        #endregion

        /// <summary>
        /// Initializes the specified image.
        /// </summary>
        /// <param name="image">The image.</param>
        public void Initialize(BitmapSource image)
        {
            // An empty rectangle means no area is restored, so the selection controls keep the
            // disabled state set by the constructor.
            Initialize(image, System.Drawing.Rectangle.Empty, 1);
        }

        /// <summary>
        /// Initializes the specified image.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <param name="selection">The selection.</param>
        /// <param name="tolerance">The tolerance.</param>
        public void Initialize(BitmapSource image, System.Drawing.Rectangle selection, int tolerance)
        {
            _image = image;
            this.ImageContainer.Source = image;
            // A new selector is built and added to GridContainer on every call, and the grid is
            // passed in as its container.
            selector = new BandSelectionElement(GridContainer);
            selector.SelectionChanged += new EventHandler(selector_LocationUpdated);
            GridContainer.Children.Add(selector);

            // A stored selection first switches to region mode and only then positions the band,
            // because ToggleSelection(false) clears the selector; the other order would wipe the
            // restored rectangle.
            if (selection != System.Drawing.Rectangle.Empty)
            {
                ToggleSelection(false);
                selector.UpdatePosition(new Point(selection.X, selection.Y), selection.Width, selection.Height);
            }

            _tolerance = tolerance;
            this.DiffToleranceValue.Text = tolerance.ToString();
        }

        /// <summary>
        /// Handles the LocationUpdated event of the selector control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void selector_LocationUpdated(object sender, EventArgs e)
        {
            // Example: a band dragged to (40, 25) and sized 100x60 writes "40", "25", "100" and
            // "60"; with the flag false, none of the four ValueChanged handlers calls
            // UpdatePosition again.
            _fireValueChanged = false;
            this.xValue.Text = selector.X.ToString();
            this.yValue.Text = selector.Y.ToString();
            this.wValue.Text = selector.BandWidth.ToString();
            this.hValue.Text = selector.BandHeight.ToString();
            _fireValueChanged = true;
        }

        private void Clear_Click(object sender, RoutedEventArgs e)
        {
            selector.Clear();
        }

        private void Grid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                selector.Clear();
            }
        }

        /// <summary>
        /// Each coordinate handler takes the other three values from the selector's current
        /// Rectangle and replaces only its own.
        /// </summary>
        private void xValue_ValueChanged(object sender, EventArgs e)
        {
            if (!_fireValueChanged)
                return;

            var rect = selector.Rectangle;

            double x = 0;
            // An entry is valid if it is empty, which gives 0, or lies strictly between 0 and
            // 10000. Example: "250" moves the band to x=250, while "-5" or "abc" puts the
            // selector's X back in the box.
            if (ValidateEntry(this.xValue.Text, 10000, out x))
            {
                selector.UpdatePosition(new Point(x, rect.Y), rect.Width, rect.Height);
            }
            else
            {
                this.xValue.Text = selector.X.ToString();
            }
        }

        private void yValue_ValueChanged(object sender, EventArgs e)
        {
            if (!_fireValueChanged)
                return;

            var rect = selector.Rectangle;

            double y = 0;
            if (ValidateEntry(this.yValue.Text, 10000, out y))
            {
                selector.UpdatePosition(new Point(rect.X, y), rect.Width, rect.Height);
            }
            else
            {
                this.yValue.Text = selector.Y.ToString();
            }
        }

        private void wValue_ValueChanged(object sender, EventArgs e)
        {
            if (!_fireValueChanged)
                return;

            var rect = selector.Rectangle;

            double w = 0;
            if (ValidateEntry(this.wValue.Text, 10000, out w))
            {
                selector.UpdatePosition(rect.Location, w, rect.Height);
            }
            else
            {
                this.wValue.Text = selector.Width.ToString();
            }
        }

        private void hValue_ValueChanged(object sender, EventArgs e)
        {
            if (!_fireValueChanged)
                return;

            var rect = selector.Rectangle;

            double h = 0;
            if (ValidateEntry(this.hValue.Text, 10000, out h))
            {
                selector.UpdatePosition(rect.Location, rect.Width, h);
            }
            else
            {
                this.hValue.Text = selector.Height.ToString();
            }
        }

        /// <summary>
        /// Null or empty text returns true with value 0. Any other text must parse as a double in
        /// the current culture and lie strictly above 0 and strictly below max, so a typed "0" and
        /// max itself both fail. If parsing fails, value is 0 and the result is false.
        /// </summary>
        private bool ValidateEntry(string text, double max, out double value)
        {
            if (string.IsNullOrEmpty(text))
            {
                value = 0;
                return true;
            }

            bool ok = double.TryParse(text, out value);
            if (ok)
                ok = value > 0 && value < max;

            return ok;
        }

        private void GroupBox_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Releasing the mouse over the group box removes the current band.
            this.selector.Clear();
        }

        private void DiffToleranceValue_ValueChanged(object sender, System.EventArgs e)
        {
            double tolerance = (double)_tolerance;
            // The range is (0, 100). Example: "12.7" passes, is written back as 12.7 and stored as
            // 12 because the cast truncates, while "150" restores the previous tolerance text. An
            // empty box passes as 0 and sets _tolerance to 0 without changing the text.
            bool ok = ValidateEntry(this.DiffToleranceValue.Text, 100, out tolerance);
            if (ok)
            {
                if (!string.IsNullOrEmpty(DiffToleranceValue.Text))
                {
                    this.DiffToleranceValue.Text = tolerance.ToString();
                }
                _tolerance = (int)tolerance;
            }
            else
            {
                this.DiffToleranceValue.Text = _tolerance.ToString();
            }
        }

        private void VerifyAllCheckBox_Click(object sender, RoutedEventArgs e)
        {
            ToggleSelection(this.IsVerifyAllEnabled);
        }

        /// <summary>
        /// With verifyAll true, the refine area, clear link and grid are disabled and the drag help
        /// is hidden. With false, they are enabled, any existing band is cleared and the drag help
        /// is shown.
        /// </summary>
        private void ToggleSelection(bool verifyAll)
        {
            RefineImageArea.IsEnabled = !verifyAll;
            ClearLink.IsEnabled = GridContainer.IsEnabled = RefineImageArea.IsEnabled;

            if (!verifyAll)
            {
                selector.Clear();
                this.DragHelp.Visibility = Visibility.Visible;
            }
            else
            {
                this.DragHelp.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Gets the selection area.
        /// </summary>
        /// <value>The selection area.</value>
        public System.Drawing.Rectangle SelectionArea
        {
            get
            {
                // Verify-all mode reports Rectangle.Empty, which ImageVerificationApp treats as
                // the whole image.
                if (this.IsVerifyAllEnabled)
                    return System.Drawing.Rectangle.Empty;

                // The double coordinates are truncated to int, so an X of 12.8 becomes 12.
                return new System.Drawing.Rectangle((int)selector.X, (int)selector.Y, (int)selector.BandWidth, (int)selector.BandHeight);
            }
        }

        /// <summary>
        /// Gets the tolerance.
        /// </summary>
        /// <value>The tolerance.</value>
        public int Tolerance
        {
            get { return _tolerance; }
        }

        /// <summary>
        /// Gets the _image.
        /// </summary>
        /// <value>The _image.</value>
        public BitmapSource BaseImage
        {
            get { return _image; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is verify all enabled.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is verify all enabled; otherwise, <c>false</c>.
        /// </value>
        private bool IsVerifyAllEnabled
        {
            get
            {
                // An indeterminate (null) check state counts as unchecked.
                return this.VerifyAllCheckBox.IsChecked.GetValueOrDefault();
            }
        }
    }
}
