/*
 * A WPF control that shows one Sentence. It puts a header, a row of SentenceParamUI3D parameter
 * controls, a checkbox icon and a pass/fail panel together. VisualizeSentence must run before the
 * other members, since validation and parameter restyling read the sentence and the per-parameter
 * controls that it sets up. Selection goes through the IsSelected property, which restyles the
 * borders and forwards Select/UnSelect to every parameter control. Validate, LocateInDom and
 * Delete clicks are raised as events for the hosting container.
 */
namespace ArtOfTest.Common.Design.UI
{
    #region using
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Effects;
    using ArtOfTest.Common.Design.Extensibility;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    using System.Collections.Generic;
    #endregion

    /// <summary>
    /// Interaction logic for SentenceUI3D.xaml
    /// </summary>
    internal partial class SentenceUI3D : UserControl, ISentenceVisualizer
    {
        #region Private Data

        /// <summary>
        /// Set by VisualizeSentence; PerformValidation and the Sentence property read it.
        /// </summary>
        Sentence _sentence;
        /// <summary>
        /// Holds the same parameter controls as _uiParamLookup, in the order they were created.
        /// </summary>
        List<ISentenceParamVisual> _paramVisuals;
        /// <summary>
        /// Maps each parameter to its control; it is used to remove old controls on
        /// re-visualization and to fan out Select/UnSelect.
        /// </summary>
        Dictionary<SentenceParam, Control> _uiParamLookup;
        /// <summary>
        /// Icon shown while _isChecked is true; it swaps with _chkBoxUnCheckedState on each click.
        /// </summary>
        BitmapImage _chkBoxCheckedState;
        BitmapImage _chkBoxUnCheckedState;
        /// <summary>
        /// Toggled only by the checkbox click or the IsChecked setter. The setter does not change
        /// the icon.
        /// </summary>
        bool _isChecked;
        /// <summary>
        /// When true, a checkbox click raises Delete instead of toggling _isChecked.
        /// </summary>
        bool _allowDelete;
        /// <summary>
        /// Passed to each SentenceParamUI3D, which uses it when opening its modal edit window.
        /// </summary>
        string _hostId;

        #endregion

        #region Events

        /// <summary>
        /// Raised after the control has run its own validation and updated the pass/fail panel.
        /// </summary>
        public event EventHandler Validate;

        public event EventHandler LocateInDom;

        public event EventHandler Delete;

        #endregion

        #region Public Properties

        /// <summary>
        /// Writing this does not change the displayed checkbox image.
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set { _isChecked = value; }
        }

        #endregion

        #region Constructor

        public SentenceUI3D(string hostId = null)
        {
            InitializeComponent();
            _hostId = hostId;
            _paramVisuals = new List<ISentenceParamVisual>();
            _uiParamLookup = new Dictionary<SentenceParam, Control>();

            #region on off queue check mark icons
		    // Relative pack URIs that load the icons as resources from the design assembly.
		    _chkBoxUnCheckedState = 
                new BitmapImage(new Uri("/ArtOfTest.WebAii.Design;component/Common.Design/Resources/icon_checkmark.off.png", UriKind.Relative));

            _chkBoxCheckedState = 
                new BitmapImage(new Uri("/ArtOfTest.WebAii.Design;component/Common.Design/Resources/icon_checkmark.on.png", UriKind.Relative));
            #endregion

            // The handlers are wired in code, so the validate and locate controls respond only to
            // MouseDown.
            xLocateInDom.MouseDown += new MouseButtonEventHandler(xLocateInDom_MouseDown);
            xValidate.MouseDown += new MouseButtonEventHandler(xValidate_MouseDown);
        }

        #endregion

        #region ISentenceVisualizer Members

        /// <summary>
        /// Creates a visualization for a sentence
        /// </summary>
        /// <param name="sentence"></param>
        /// <returns></returns>
        public Control VisualizeSentence(Sentence sentence)
        {
            _sentence = sentence;
            // Old parameter controls are taken out of xRuleUI first. Without this, calling
            // VisualizeSentence again would leave the previous sentence's controls in the panel.
            _paramVisuals.Clear();
            foreach (Control control in _uiParamLookup.Values)
            {
                xRuleUI.Children.Remove(control);
            }
            // Must be cleared before Initialize, because Dictionary.Add throws on a key that is
            // already present.
            _uiParamLookup.Clear();

            Initialize();
            return this;
        }

        #endregion


        /// <summary>
        /// Changes the outer look of the sentence to look like it is unselected.
        /// </summary>
        public void UnSelect()
        {
            // Leaving selection also hides any validation result.
            ClearPassFailInfo();
            // Hidden, not Collapsed, so the row keeps its layout space and does not jump when
            // selection changes.
            verifyDomButtons.Visibility = Visibility.Hidden;
            B.Background = null;
            chkBoxBorder.BorderBrush = null;
            chkBoxBorder2.BorderBrush = null;
            containerBorder.BorderBrush = null;
            containerBorder2.BorderBrush = null;

            // The cast holds because every value in the lookup is the SentenceParamUI3D that
            // VisualizeParam returned.
            foreach (SentenceParamUI3D paramBox in _uiParamLookup.Values)
            {
                paramBox.UnSelect();
            }
            txtCategory.Foreground = new SolidColorBrush(Colors.Black);
        }

        /// <summary>
        /// Changes the outer look of the sentence to look like it is selected.
        /// </summary>
        public void Select()
        {
            verifyDomButtons.Visibility = Visibility.Visible;
            // FindResource throws if a named resource is missing, so these keys must exist in the
            // control's resources.
            B.Background = (LinearGradientBrush)FindResource("selectedBackground");
            chkBoxBorder.BorderBrush = (SolidColorBrush)FindResource("chkBoxBorderBorder");
            chkBoxBorder2.BorderBrush = (SolidColorBrush)FindResource("chkBox2BorderBorder");
            containerBorder.BorderBrush = (SolidColorBrush)FindResource("chkBoxBorderBorder");
            containerBorder2.BorderBrush = (SolidColorBrush)FindResource("chkBox2BorderBorder");
            foreach (SentenceParamUI3D paramBox in _uiParamLookup.Values)
            {
                paramBox.Select();
            }
            txtCategory.Foreground = new SolidColorBrush(Colors.White);
        }

        /// <summary>
        /// Changes the sentence to allow deletion (e.g. change the checkmark icons)
        /// </summary>
        public void AllowDelete()
        {
            _allowDelete = true;
            // The same image element is reused as a delete button; clicks are rerouted by
            // _allowDelete.
            chkEnableSentence.Source = new BitmapImage(
                new Uri("/ArtOfTest.WebAii.Design;component/Common.Design/Resources/Delete.png", UriKind.Relative));
        }

        /// <summary>
        /// Marks a sentence as ReadOnly, so we remove the checkmark icons
        /// </summary>
        public void MarkReadOnly()
        {
            _allowDelete = false;
            // Turns delete mode off, and the icon can no longer be clicked while hidden.
            chkEnableSentence.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Sets some error info on the control
        /// </summary>
        /// <param name="message"></param>
        public void SetErrorInfo(string message)
        {
            // Failure shows an enabled, expanded panel with the message as detail.
            xErrorIndicatorPass.Visibility = Visibility.Collapsed;
            xErrorIndicatorFail.Visibility = Visibility.Visible;
            xErrorInfo.IsEnabled = true;
            xErrorInfo.IsExpanded = true;
            xErrorTile.Foreground = new SolidColorBrush(Colors.White);
            xErrorTile.Content = "Validation Failed!";
            xErrorDetails.Text = message;
            xErrorInfo.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Sets some pass info on the control
        /// </summary>
        public void SetPassInfo()
        {
            xErrorIndicatorPass.Visibility = Visibility.Visible;
            xErrorIndicatorFail.Visibility = Visibility.Collapsed;
            // Pass shows the panel disabled and collapsed; no detail text is written, so
            // xErrorDetails keeps any earlier failure message.
            xErrorInfo.IsEnabled = false;
            xErrorTile.Foreground = new SolidColorBrush(Colors.White);
            xErrorTile.Content = "Validation Passed!";
            xErrorInfo.IsExpanded = false;
            xErrorInfo.Visibility = Visibility.Visible;
        }

        public void ClearPassFailInfo()
        {
            // Only hides the panel; the indicators and text stay as they were until the next Set
            // call.
            xErrorInfo.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Asks the Sentence object to perform verification validation, and if
        /// it fails or passes, it will create display intracting controls
        /// accordingly
        /// </summary>
        /// <returns></returns>
        public bool PerformValidation()
        {
            // An invalid sentence fails without calling PerformVerificationValidation.
            if (_sentence.IsValid)
            {
                // if all parameters are set
                string message = _sentence.PerformVerificationValidation();

                // A null or empty message means the verification passed; any text is treated as
                // the failure reason.
                if (String.IsNullOrEmpty(message))
                {
                    // Pass state
                    SetPassInfo();
                    return true;
                }
                else
                {
                    // Fail State
                    SetErrorInfo(message);
                }
            }
            else
            {
                SetErrorInfo("Please make sure all parameters are set on the sentence");
            }

            // Reached on both failure paths, so true is returned only when verification passed.
            return false;

        }

        /// <summary>
        /// Fired when validate is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xValidate_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Validation runs first, so Validate handlers see the updated pass/fail state.
            this.PerformValidation();

            // Pump event up to the sentence container
            if (Validate != null)
            {
                Validate(this, EventArgs.Empty);
            }
        }

        private void xLocateInDom_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Pump event up
            if (LocateInDom != null)
            {
                LocateInDom(this, EventArgs.Empty);
            }
        }

        private void OnDelete()
        {
            if (Delete != null)
            {
                Delete(this, EventArgs.Empty);
            }
        }
 
        /// <summary>
        /// Initializes the sentenceUI
        /// </summary>
        private void Initialize()
        {
            // Update the UI
            this.txtCategory.Text = _sentence.DisplayName;

            // Create param UIs
            foreach (SentenceParam item in _sentence.ParamsList)
            {
                // Create and initialize a param UI
                SentenceParamUI3D ui = new SentenceParamUI3D(_hostId);
                // VisualizeParam returns the parameter control itself, so ui and control are the
                // same object.
                Control control = ui.VisualizeParam(item, _sentence);

                _paramVisuals.Add(ui);
                // Throws if the same SentenceParam occurs twice in ParamsList.
                _uiParamLookup.Add(item, control);
                xRuleUI.Children.Add(control);
            }
        }

        #region Private Properties / IsSelected

        /// <summary>
        /// Gets the sentence associated with this UI.  Useful
        /// when determining what sentences are selected.
        /// </summary>
        public Sentence Sentence
        {
            get
            {
                return _sentence;
            }
        }

        public bool IsSelected
        {
            // Only assignments through this setter restyle the control. Bindings or direct
            // SetValue calls on IsSelectedProperty change the value without calling
            // SentenceSelected.
            get { return (bool)GetValue(IsSelectedProperty); }
            set
            {
                SetValue(IsSelectedProperty, value);
                this.SentenceSelected(value);
            }
        }

        /// <summary>
        /// No metadata is given, so the default value is false.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(SentenceUI3D));

        private void SentenceSelected(bool selected)
        {
            if (selected)
            {
                Select();
            }
            else
            {
                UnSelect();
            }
        }
        #endregion

        private void chkEnableSentence_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // In delete mode the click raises Delete and leaves _isChecked and the icon unchanged.
            if (_allowDelete)
            {
                OnDelete();
                return;
            }

            // Each click flips the flag and shows the matching icon; for example, an unchecked
            // sentence becomes checked with the "on" image.
            if (_isChecked)
            {
                chkEnableSentence.Source = _chkBoxUnCheckedState;
                _isChecked = false;
            }
            else
            {
                chkEnableSentence.Source = _chkBoxCheckedState;
                _isChecked = true;
            }
        }
    }
}
