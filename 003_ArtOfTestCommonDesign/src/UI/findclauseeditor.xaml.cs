/*
 * A WPF control that edits one find clause: a name, a compare type, a value, and an AND or THEN
 * operator that links it to the next clause. At construction the compare-type and operator combo
 * boxes are filled with enum names, and the first of each is selected, so the Initialize overloads
 * can select items by enum-name strings. Name, value and selection changes raise ClauseChanged,
 * and the delete button raises ClauseDeleted, so an owning editor can rebuild or prune its
 * expression. SetPassResult and SetFailResult show the outcome of checking the clause against an
 * element, and ClearResult hides it again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;

namespace ArtOfTest.Common.Design.UI
{
    /// <summary>
    /// Interaction logic for FindClauseEditor.xaml
    /// </summary>
    public partial class FindClauseEditor : UserControl
    {
        public event EventHandler ClauseChanged;
        public event EventHandler ClauseDeleted;

        public FindClauseEditor()
        {
            InitializeComponent();
            // This must run after InitializeComponent, because it fills the named combo boxes.
            // Selecting index 0 gives Compare and Operator a value to parse before any Initialize
            // call.
            PopulateComboBoxes();
        }

        public void Initialize(FindClause clause, ANDTHEN opera)
        {
            ClauseName.Text = clause.Name;
            ClauseValue.Text = clause.Value;
            // The items are strings, so the enum is selected by its ToString name.
            CompareType.SelectedValue = clause.CompareType.ToString();
            AndThen.SelectedValue = opera.ToString();
            UpdateSplitter();

            ClearResult();
        }

        public void Initialize(string name, string value, FindCompareType compareType)
        {
            ClauseName.Text = name;
            ClauseValue.Text = value;
            CompareType.SelectedValue = compareType.ToString();
            // This overload has no operator argument and always starts as AND.
            AndThen.SelectedValue = ANDTHEN.AND.ToString();
            UpdateSplitter();

            ClearResult();
        }

        /// <summary>
        /// Sets up a blank entry row: with no operator, icons or delete button, the row only
        /// collects a name, compare type and value.
        /// </summary>
        public void InitializeNew()
        {
            AndThen.Visibility = Visibility.Collapsed;
            DeleteButton.Visibility = Visibility.Collapsed;
            ANDIcon.Visibility = Visibility.Collapsed;
            THENIcon.Visibility = Visibility.Collapsed;

            ClearResult();
        }

        /// <summary>
        /// Compare as FindCompareType
        /// </summary>
        public FindCompareType Compare
        {
            get
            {
                // Parses the selected combo string back into the enum. This depends on a selection
                // existing, which PopulateComboBoxes sets up.
                return (FindCompareType)Enum.Parse(
                    typeof(FindCompareType), CompareType.SelectedValue.ToString());
            }
        }

        /// <summary>
        /// Operator as ANDTHEN
        /// </summary>
        public ANDTHEN Operator
        {
            get
            {
                return (ANDTHEN)Enum.Parse(
                    typeof(ANDTHEN), AndThen.SelectedValue.ToString());
            }
        }

        /// <summary>
        /// Clause as string
        /// </summary>
        public string Clause()
        {
            FindCompareType compareType = Compare;
            // For name "id" and value "btn" with Exact, this yields "id=btn". Any other compare
            // type puts that type's special character between '=' and the value.
            return string.Format("{0}={1}{2}",
                ClauseName.Text, //name
                compareType == FindCompareType.Exact
                    ? string.Empty
                    : FindClause.GetSpecialCharForCompareType(compareType).ToString(),//operator
                ClauseValue.Text//value
                );
        }

        public void SetPassResult()
        {
            ResolutionUI.Visibility = Visibility.Visible;
            PassIcon.Visibility = Visibility.Visible;
            FailIcon.Visibility = Visibility.Collapsed;
            ActualLabel.Visibility = Visibility.Visible;
            ActualLabel.Content = "Passed!";
            ActualValue.Visibility = Visibility.Collapsed;
            UpdateActualValue.Visibility = Visibility.Collapsed;
        }

        public void SetFailResult(string actualValue)
        {
            ResolutionUI.Visibility = Visibility.Visible;
            PassIcon.Visibility = Visibility.Collapsed;
            FailIcon.Visibility = Visibility.Visible;
            // This red background stays until ClearResult resets it to white.
            ClauseValue.Background = Brushes.Red;
            ActualLabel.Visibility = Visibility.Visible;
            // An empty or null actual value gives a bare "Failed!". Otherwise the actual value is
            // shown, along with a button that copies it into the clause.
            if (String.IsNullOrEmpty(actualValue))
            {
                ActualLabel.Content = "Failed!";
                ActualValue.Visibility = Visibility.Collapsed;
                UpdateActualValue.Visibility = Visibility.Collapsed;
            }
            else
            {
                ActualLabel.Content = "Failed - Actual: ";
                ActualValue.Visibility = Visibility.Visible;
                ActualValue.Text = actualValue;
                UpdateActualValue.Visibility = Visibility.Visible;
            }
        }

        public void ClearResult()
        {
            ResolutionUI.Visibility = Visibility.Collapsed;
            ClauseValue.Visibility = Visibility.Visible;
            ClauseValue.Background = Brushes.White;
        }

        public void PopulateClauseNameOptions(Type clauseOptionsType)
        {
            // A type that is not an enum is ignored, and any earlier options are left in place.
            if (clauseOptionsType.IsEnum)
            {
                Array vals = Enum.GetValues(clauseOptionsType);
                ClauseOptionsList.Items.Clear();

                foreach (object val in vals)
                {
                    // Values named Attribute, UnKnown or Uid are never offered as suggestions.
                    if(val.ToString() == "Attribute" || val.ToString() == "UnKnown" || val.ToString() == "Uid")
                        continue;
                    ClauseOptionsList.Items.Add(val);
                }
            }
        }

        #region Private

        private void PopulateComboBoxes()
        {
            Array compareTypes = Enum.GetValues(typeof(FindCompareType));
            foreach(FindCompareType ct in compareTypes)
                CompareType.Items.Add(ct.ToString());
            CompareType.SelectedIndex = 0;

            compareTypes = Enum.GetValues(typeof(ANDTHEN));
            foreach(ANDTHEN ct in compareTypes)
                AndThen.Items.Add(ct.ToString());
            AndThen.SelectedIndex = 0;
        }

        private void OnClauseChanged()
        {
            // Call the event
            if (ClauseChanged != null)
                ClauseChanged(this, EventArgs.Empty);
        }

        private void OnClauseDeleted()
        {
            // Call the event
            if (ClauseDeleted != null)
                ClauseDeleted(this, EventArgs.Empty);
        }

        private void UpdateSplitter()
        {
            // Reads the current combo selection. AND hides the splitter and shows the AND icon;
            // THEN shows both the splitter and the THEN icon.
            if (Operator == ANDTHEN.AND)
            {
                Splitter.Visibility = Visibility.Collapsed;
                ANDIcon.Visibility = Visibility.Visible;
                THENIcon.Visibility = Visibility.Collapsed;
            }
            else
            {
                Splitter.Visibility = Visibility.Visible;
                ANDIcon.Visibility = Visibility.Collapsed;
                THENIcon.Visibility = Visibility.Visible;
            }
        }

        #endregion

        #region Event Handlers

        private void ClauseName_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ClauseNamePopup.IsOpen = true;
            // With StaysOpen set to false, the popup closes when the user clicks outside it.
            ClauseNamePopup.StaysOpen = false;
        }

        private void Options_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged also fires when the selection is cleared, for example by
            // Items.Clear, and SelectedValue is then null.
            if(ClauseOptionsList.SelectedValue != null)
            {
                ClauseName.Text = ClauseOptionsList.SelectedValue.ToString();
                ClauseNamePopup.IsOpen = false;
            }
        }

        private void ClauseName_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            ClauseNamePopup.IsOpen = false;
        }

        private void ClauseName_TextChanged(object sender, TextChangedEventArgs e)
        {
            OnClauseChanged();
        }

        private void CompareType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            OnClauseChanged();
        }

        private void ClauseValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            OnClauseChanged();
        }

        private void AndThen_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The icons are updated first, then listeners are told, so an owner re-serializing the
            // clause sees the new operator.
            UpdateSplitter();
            OnClauseChanged();
        }

        private void DeleteButton_MouseLeftButtonUp(object sender, EventArgs e)
        {
            OnClauseDeleted();
        }

        private void UpdateActualValue_Click(object sender, RoutedEventArgs e)
        {
            // Adopts the observed value shown after a failed check as the clause's new value.
            ClauseValue.Text = ActualValue.Text;
        }

        #endregion
    }
}
