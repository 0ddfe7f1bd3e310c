/*
 * One clickable segment of a TranslatorNub, standing for one ancestor highlight and showing that
 * match's identify icon, with the translator's name as its tooltip. It relies on its parent nub to
 * hide the chain's highlights, clear menu flags and reach the element menu. It implements INub so
 * the nub's chain walks can read and reset its menu flag. Its image and icon are raised in z-order
 * to show the segment and lowered to hide it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.UI.RecordingSurface;

namespace ArtOfTest.Common.Surface
{
    /// <summary>
    /// Interaction logic for TranslatorSegment.xaml
    /// </summary>
    internal partial class TranslatorSegment : UserControl, INub
    {
        private HighlightInfo _highlightInfo = null;
        private TranslatorNub _parentNub = null;
        private bool _isMenuShowing = false;
        System.Windows.Media.Animation.DoubleAnimation _lockAnimation;
        Storyboard _showSegmentAnimation;

        public TranslatorSegment(HighlightInfo highlightInfo, TranslatorNub parentNub)
        {
            InitializeComponent();
            this._highlightInfo = highlightInfo;
            this._parentNub = parentNub;

            // The icon is converted from the match's bitmap and made non-hit-testable, so mouse
            // events go to the elements behind it rather than to the icon.
            translatorIcon.Source = ImagingUtils.ToBitmapSource(
                new System.Drawing.Bitmap(highlightInfo.Match.GetIdentifyIcon()),true);

            translatorIcon.Width = 18;
            translatorIcon.Height = 18;

            translatorIcon.IsHitTestVisible = false;
            translatorIcon.Visibility = System.Windows.Visibility.Visible;

            this.ToolTip = highlightInfo.Match.Translator.Name;

            this._lockAnimation = new System.Windows.Media.Animation.DoubleAnimation(
               0.0, 1.0, new Duration(TimeSpan.FromSeconds(.75)));

            _lockAnimation.AutoReverse = true;
            _lockAnimation.RepeatBehavior = System.Windows.Media.Animation.RepeatBehavior.Forever;

            this._showSegmentAnimation = (Storyboard)this.FindResource("ShowSegment");
        }

        #region INub Members

        public void Show()
        {
            // Counter-rotates the icon by the nub's current angle before the ShowSegment
            // storyboard plays; the nub calls this when its own storyboard completes.
            this.IconAngle.Angle = _parentNub.Angle * -1;
            this.BeginStoryboard(this._showSegmentAnimation);
        }

        public void ShowNub()
        {
            // Z-index 1 brings the image and icon forward; HideNub sets -1 to push them back.
            subnub_hue02_png1.SetValue(Panel.ZIndexProperty, 1);
            translatorIcon.SetValue(Panel.ZIndexProperty, 1);
        }

        public void HideNub()
        {
            subnub_hue02_png1.SetValue(Panel.ZIndexProperty, -1);
            translatorIcon.SetValue(Panel.ZIndexProperty, -1);
        }

        private void subnub_hue02_png1_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            _parentNub.HideHighlights();
            _highlightInfo.Visual.Visibility = System.Windows.Visibility.Visible;
            ShowNub();
            _parentNub.ElementMenu.Surface.CurrentHighlightInfo = _highlightInfo;
        }

        private void subnub_hue02_png1_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // While this segment holds the menu, leaving keeps it shown instead of hiding the
            // chain's highlights.
            if (!_isMenuShowing)
            {
                _parentNub.HideHighlights();
                HideNub();
            }
            else
            {
                ShowNub();
            }
        }

        private void subnub_hue02_png1_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Same order as the nub's click: clear every flag in the chain, hide the highlights,
            // then open the menu for this highlight and lock it with a repeating opacity pulse.
            _parentNub.ClearMenuFlags();
            _parentNub.HideHighlights();

            _isMenuShowing = true;
            _parentNub.ElementMenu.Show(_highlightInfo, _parentNub.ParentCanvas, this);
            _highlightInfo.Visual.Visibility = System.Windows.Visibility.Visible;
            _highlightInfo.Visual.BeginAnimation(Border.OpacityProperty, _lockAnimation);
            ShowNub();
        }

        public FrameworkElement Nub
        {
            get { return subnub_hue02_png1; }
        }

        public void RemoveNub()
        {
        }

        public bool IsMenuShowing
        {
            get
            {
                return _isMenuShowing;
            }
            set
            {
                _isMenuShowing = value;
            }
        }

        #endregion

    }
}
