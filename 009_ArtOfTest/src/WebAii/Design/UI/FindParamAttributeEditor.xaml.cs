/*
 * Shows one row of the find-parameter editor. The row holds an attribute's name and value, a check
 * box for whether it is used, operator text that toggles between Exact and Partial when clicked, a
 * validation image, and a button that edits the value in a RuleEditBox. The Selected and MatchType
 * setters update their fields and the controls together, so code and user clicks take the same
 * path. Bind attaches the attribute object that Attribute later hands back with the current value
 * text.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.WPF;
using ArtOfTest.WebAii.Design.UI.RulesEditor;
using System.Windows.Input;
using System.Windows.Forms;
using Microsoft.Win32;
using ArtOfTest.WebAii.Design.Properties;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for FindParamAttributeEditor.xaml
    /// </summary>
    internal partial class FindParamAttributeEditor : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// These placeholder texts are shown until Bind supplies a real name and value.
        /// </summary>
        private const string DEFAULT_NAME_TEXT = "NAME";
        private const string DEFAULT_VALUE_TEXT = "VALUE";

        /// <summary>
        /// The validation images are built once in the static constructor and shared by every
        /// editor instance.
        /// </summary>
        private static ImageSource _imgInError;
        private static ImageSource _imgValid;
        private static ImageSource _imgNotSet;


        private AttributeMatchType _matchType;
        private bool _isSelected;
        /// <summary>
        /// This stays null until Bind runs, so reading Attribute requires Bind to have been called
        /// first.
        /// </summary>
        private iAttribute _setAttribute;

        static FindParamAttributeEditor()
        {
            _imgInError = NativeMethods.GetBitmapSourceFromBitmap(Properties.Resources.Fail, true);
            _imgValid = NativeMethods.GetBitmapSourceFromBitmap(Properties.Resources.tick, true);
            _imgNotSet = NativeMethods.GetBitmapSourceFromBitmap(Properties.Resources.NotRun, true);
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = ControlTypesDefinition.SUPPRESION_INFO)]
        public FindParamAttributeEditor()
        {
            this.InitializeComponent();

            xAttributeName.Text = DEFAULT_NAME_TEXT;
            xAttributeValue.Text = DEFAULT_VALUE_TEXT;
            // Going through the property setters rather than the fields makes the operator text
            // and the enabled state of the controls match these defaults.
            MatchType = AttributeMatchType.Exact;
            Selected = false;

            xSelected.Click += new RoutedEventHandler(xSelected_Click);

            xOperator.MouseDown += new System.Windows.Input.MouseButtonEventHandler(xOperator_MouseDown);
        }

        void xSelected_Click(object sender, RoutedEventArgs e)
        {
            // The check box has already toggled when Click fires, so the field is updated only
            // when it differs. Flipping it through the setter reapplies the enabled state of the
            // other controls.
            if (Selected != xSelected.IsChecked)
            {
                Selected = !Selected;
            }
        }

        private void xOperator_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Each mouse press on the operator flips the match type. Any value other than Exact
            // becomes Exact.
            if (MatchType == AttributeMatchType.Exact)
            {
                MatchType = AttributeMatchType.Partial;
            }
            else
            {
                MatchType = AttributeMatchType.Exact;
            }
        }

        /// <summary>
        /// The passed attribute is kept by reference, not copied. The Attribute getter later writes
        /// the edited value back into that same object.
        /// </summary>
        public void Bind(iAttribute attribute, AttributeMatchType matchType, bool isSelected)
        {
            xAttributeName.Text = attribute.Name;
            xAttributeValue.Text = attribute.Value;
            _setAttribute = attribute;

            MatchType = matchType;
            Selected = isSelected;
        }

        public AttributeMatchType MatchType
        {
            get { return _matchType; }
            set 
            { 
                _matchType = value;
                SetMatchType();
            }
        }

        public iAttribute Attribute
        {
            get 
            {
                // The value box text is copied into the bound attribute on every read, so reading
                // this property changes that object.
                _setAttribute.Value = xAttributeValue.Text;
                return _setAttribute; 
            }
        }

        public bool Selected
        {
            get { return _isSelected; }
            set 
            { 
                // Setting the value always refreshes the controls, even when it is unchanged.
                _isSelected = value;
                SetSelection();
            }
        }
        
        public string Value
        {
            get { return xAttributeValue.Text; }
            set { xAttributeValue.Text = value; }
        }

        /// <summary>
        /// NotSet, and any other state not listed, clears the indicator image.
        /// </summary>
        public void SetErrorState(ValidationErrorState errorState)
        {
            switch (errorState)
            {
                case ValidationErrorState.Error:
                    xValidationIndicator.Source = _imgInError;
                    break;
                case ValidationErrorState.Valid:
                    xValidationIndicator.Source = _imgValid;
                    break;
                case ValidationErrorState.Undetermined:
                    xValidationIndicator.Source = _imgNotSet;
                    break;
                default:
                    xValidationIndicator.Source = null;
                    break;
            }
        }

        private void SetSelection()
        {
            // An unselected row disables the operator, value box and edit button, and dims the
            // operator and button to 30% opacity. The check box itself stays enabled so the row
            // can be selected again.
            if (_isSelected) 
            {
                this.xSelected.IsChecked = true;
                this.xOperator.IsEnabled = true;
                this.xOperator.Opacity = 1;
                this.xAttributeValue.IsEnabled = true;
                this.editBtn.IsEnabled = true;
                this.editBtn.Opacity = 1;
            }
            else
            {
                this.xSelected.IsChecked = false;
                this.xOperator.IsEnabled = false;
                this.xOperator.Opacity = 0.30f;
                this.xAttributeValue.IsEnabled = false;
                this.editBtn.IsEnabled = false;
                this.editBtn.Opacity = 0.30f;
            }
        }

        private void SetMatchType()
        {
            // Shows the enum member's name, for example 'Exact' or 'Partial'.
            this.xOperator.Text = _matchType.ToString();
        }

        /// <summary>
        /// Opens the rule editor at the mouse cursor, prefilled with the current value text. Only
        /// an OK result writes the edited text back through Value.
        /// </summary>
        private void editBtn_Click(object sender, RoutedEventArgs e)
        {
            RuleEditBox box = new RuleEditBox(); 
            box.Text = xAttributeValue.Text;

            // Set the location box
            box.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            box.SetDesktopLocation(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);

            if (box.ShowDialog() == DialogResult.OK)
            {
                Value = box.Text;
            }

            box.Dispose();
        }
    }
}
