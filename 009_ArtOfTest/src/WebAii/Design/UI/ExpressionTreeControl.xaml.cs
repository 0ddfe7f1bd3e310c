/*
 * A WPF control shows one find-clause sentence, or a plain separator row when it is built from
 * text. Clicking the comparer swaps it for a drop-down, and clicking the value swaps it for an
 * edit box. Leaving either one raises SentenceModified, and so do PropertyChanged events from the
 * bound FindClauseSentence. AddStrikethrough marks the sentence as in error, and hovering the
 * value then opens a popup offering FixValue, which the update button writes back into the
 * sentence. The delete arrow raises DeleteClicked for the owner to act on.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Media;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common;


namespace ArtOfTest.WebAii.Design.UI
{
    public partial class SentenceControl
    {
        public event EventHandler<EventArgs> DeleteClicked;
        public event EventHandler<EventArgs> SentenceModified;

        /// <summary>
        /// Set only by the sentence constructor, so it stays null for separator and parameterless
        /// instances.
        /// </summary>
        private FindClauseSentence _findClauseSentence;
        private bool _isSeparator;
        /// <summary>
        /// Set by AddStrikethrough and cleared by RemoveStrikethrough; Value_MouseEnter opens the
        /// fix popup only while it is true.
        /// </summary>
        private bool _isInError;
        /// <summary>
        /// A single decoration instance, so RemoveStrikethrough removes the same object that
        /// AddStrikethrough added; it is created only in the sentence constructor.
        /// </summary>
        private TextDecoration _td;
        private string _fixValue;

        public SentenceControl()
        {
            InitializeComponent();
        }

        public SentenceControl(FindClauseSentence fcs)
        {
            InitializeComponent();
            _findClauseSentence = fcs;
            DataContext = _findClauseSentence;
            // Every property change on the bound sentence is passed on to listeners as
            // SentenceModified.
            _findClauseSentence.PropertyChanged += _findClauseSentence_PropertyChanged;
            _td = new TextDecoration(TextDecorationLocation.Strikethrough, new Pen(Brushes.Red, 1), 0,
                                 TextDecorationUnit.FontRecommended, TextDecorationUnit.FontRecommended);
        }

        public SentenceControl(string separatorText)
        {
            InitializeComponent();
            // The separator reuses the Prefix block and hides both quotes; IsSeparator also stops
            // the delete arrow from appearing on hover.
            Prefix.Text = separatorText;
            StartQuote.Visibility = Visibility.Hidden;
            EndQuote.Visibility = Visibility.Hidden;
            _isSeparator = true;
        }

        public bool IsSeparator => _isSeparator;

        public FindClauseSentence FindClauseSentence => _findClauseSentence;

        public string FixValue
        {
            get { return _fixValue; }
            set { _fixValue = value; }

        }

        public void AddStrikethrough()
        {
            // Only direct TextBlock children of Sentence are struck through; other kinds of
            // element are left unchanged.
            foreach (UIElement child in Sentence.Children)
            {
                if (child is TextBlock)
                {
                    ((TextBlock)child).TextDecorations.Add(_td);
                } 
            }
            _isInError = true;
        }

        public void RemoveStrikethrough()
        {
            foreach (UIElement child in Sentence.Children)
            {
                if (child is TextBlock)
                {
                    ((TextBlock)child).TextDecorations.Remove(_td);
                }
            }
            _isInError = false;
        }

        protected void OnDeleteClicked(EventArgs e)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot cause a null invocation.
            EventHandler<EventArgs> handler = DeleteClicked;
            if (handler != null) handler(this, e);
        }

        protected void OnSentenceModified(EventArgs e)
        {
            EventHandler<EventArgs> handler = SentenceModified;
            if (handler != null) handler(this, e);
        }

        void _findClauseSentence_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnSentenceModified(new EventArgs());
        }

        /// <summary>
        /// Switches the value from read-only text to the edit box and focuses it, so losing focus
        /// or pressing Return can end the edit.
        /// </summary>
        private void Value_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Value.Visibility = Visibility.Collapsed;
            ValueEditBox.Visibility = Visibility.Visible;
            ValueEditBox.Focus();
        }

        private void ValueEditBox_LostFocus(object sender, RoutedEventArgs e)
        {
            LeaveValueEditMode();
        }

        /// <summary>
        /// Return commits the edit and is marked handled; KeyDown below does the same.
        /// </summary>
        private void ValueEditBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                LeaveValueEditMode();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Restores the read-only view and raises SentenceModified, even if the text was not
        /// changed.
        /// </summary>
        private void LeaveValueEditMode()
        {
            ValueEditBox.Visibility = Visibility.Collapsed;
            Value.Visibility = Visibility.Visible;
            OnSentenceModified(new EventArgs());
        }

        private void Comparer_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Comparer.Visibility = Visibility.Collapsed;
            ComparerOptions.Visibility = Visibility.Visible;
            ComparerOptions.IsDropDownOpen = true;
        }

        private void ComparerOptions_DropDownClosed(object sender, EventArgs e)
        {
            ComparerOptions.Visibility = Visibility.Collapsed;
            Comparer.Visibility = Visibility.Visible;

            // The comparers "exists" and "is missing" take no value, so the value and its quotes
            // are collapsed; any other choice shows them again.
            if (ComparerOptions.SelectedItem.ToString() == "exists" | ComparerOptions.SelectedItem.ToString() == "is missing")
            {
                Value.Visibility = Visibility.Collapsed;
                StartQuote.Visibility = Visibility.Collapsed;
                EndQuote.Visibility = Visibility.Collapsed;
            }
            else
            {
                Value.Visibility = Visibility.Visible;
                StartQuote.Visibility = Visibility.Visible;
                EndQuote.Visibility = Visibility.Visible;
            }

            OnSentenceModified(new EventArgs());
        }

        private void Comparer_MouseEnter(object sender, MouseEventArgs e)
        {
            Comparer.Background = new SolidColorBrush(Color.FromRgb(219, 219, 219));
        }

        private void Comparer_MouseLeave(object sender, MouseEventArgs e)
        {
            Comparer.Background = new SolidColorBrush(Colors.Transparent);
        }

        private void Value_MouseEnter(object sender, MouseEventArgs e)
        {
            Value.Background = new SolidColorBrush(Color.FromRgb(219, 219, 219));
            // The popup opens only when the sentence is in error, the popup is not already open,
            // and there is a non-empty fix value.
            if (_isInError && !validationSuggestion.IsOpen)
            {
                // Centres the popup over the value: with a popup width of 200 and a value width of
                // 60, the offset is -(100 - 30) = -70.
                validationSuggestion.HorizontalOffset = -((validationSuggestion.Width / 2) - (Value.RenderSize.Width / 2));
                txtUpdateText.Text = _fixValue;
                if(!string.IsNullOrEmpty(_fixValue))
                    validationSuggestion.IsOpen = true;
            }
            
        }

        private void Value_MouseLeave(object sender, MouseEventArgs e)
        {
            Value.Background = new SolidColorBrush(Colors.Transparent);;
        }

        private void ArrowSelect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OnDeleteClicked(new EventArgs());
        }

        private void Sentence_MouseEnter(object sender, MouseEventArgs e)
        {
            if (_isSeparator) return;
            ArrowSelect.Opacity = 1;
        }

        private void Sentence_MouseLeave(object sender, MouseEventArgs e)
        {
            if (_isSeparator) return;
            // The arrow is faded almost out when the pointer leaves and restored to full opacity
            // on enter.
            ArrowSelect.Opacity = 0.01;
        }

        private void btnClosePopup_Click(object sender, RoutedEventArgs e)
        {
            validationSuggestion.IsOpen = false;
        }

        private void btnUpdateValue_Click(object sender, RoutedEventArgs e)
        {
            // Writes the suggested value into the bound sentence, then closes the popup.
            _findClauseSentence.Value = _fixValue;
            validationSuggestion.IsOpen = false;
        }

        private void ValueEditBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                LeaveValueEditMode();
                e.Handled = true;
            }
        }
    }
}
