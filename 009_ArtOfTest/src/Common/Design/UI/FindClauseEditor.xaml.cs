/*
 * Edits a single find clause as a name, compare type, value and an AND/THEN link, and shows the
 * result of testing that clause against an element. The combo boxes hold enum names as strings, so
 * Initialize selects by name and the Compare and Operator properties parse the selection back into
 * enum values. Text and selection changes raise ClauseChanged, and the delete button raises
 * ClauseDeleted, which leaves the owner to rebuild or remove the clause. SetPassResult and
 * SetFailResult show the result area, and ClearResult hides it and resets the value box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace ArtOfTest.Common.Design.UI
{
    /// <summary>
    /// Interaction logic for FindClauseEditor.xaml
    /// </summary>
    public partial class FindClauseEditor : UserControl
    {
        /// <summary>
        /// Raised for every edit of the name, compare type, value or link, including edits made by
        /// Initialize and by copying the actual value; an owner that subscribes after Initialize
        /// does not see the initial edits.
        /// </summary>
        public event EventHandler ClauseChanged;
        public event EventHandler ClauseDeleted;

        public FindClauseEditor()
        {
            InitializeComponent();

            // Filling the combo boxes here and selecting index 0 gives Compare and Operator a
            // value to parse before any Initialize call.
            this.PopulateComboBoxes();
        }

        /// <summary>
        /// Setting SelectedValue with an enum name works because PopulateComboBoxes added the names
        /// as strings; UpdateSplitter then shows the icon for the chosen link.
        /// </summary>
        public void Initialize(ArtOfTest.Common.FindClause clause, ANDTHEN opera)
        {
            this.ClauseName.Text = clause.Name;
            this.ClauseValue.Text = clause.Value;
            this.CompareType.SelectedValue = clause.CompareType.ToString();
            this.AndThen.SelectedValue = opera.ToString();

            this.UpdateSplitter();

            ClearResult();
        }

        /// <summary>
        /// Unlike the other overload, this one always sets the link to AND.
        /// </summary>
        public void Initialize(string name, string value, ArtOfTest.Common.FindCompareType compareType)
        {
            this.ClauseName.Text = name;
            this.ClauseValue.Text = value;
            this.CompareType.SelectedValue = compareType.ToString();
            this.AndThen.SelectedValue = ANDTHEN.AND.ToString();

            this.UpdateSplitter();

            ClearResult();
        }

        /// <summary>
        /// Turns the editor into an entry form for a new clause by hiding the link box, the delete
        /// button and both link icons, so only name, compare type and value remain.
        /// </summary>
        public void InitializeNew()
        {
            this.AndThen.Visibility = System.Windows.Visibility.Collapsed;

            this.DeleteButton.Visibility = System.Windows.Visibility.Collapsed;

            this.ANDIcon.Visibility = System.Windows.Visibility.Collapsed;
            this.THENIcon.Visibility = System.Windows.Visibility.Collapsed;

            ClearResult();
        }

        /// <summary>
        /// Builds "name=value" text; for example name "id", value "btn" and Exact give "id=btn",
        /// while any other compare type puts the character from
        /// FindClause.GetSpecialCharForCompareType between the "=" and the value.
        /// </summary>
        public string Clause()
        {
            ArtOfTest.Common.FindCompareType compareType = this.Compare;
            
            return String.Format("{0}={1}{2}",
                this.ClauseName.Text,
                compareType == ArtOfTest.Common.FindCompareType.Exact ? String.Empty : FindClause.GetSpecialCharForCompareType(compareType).ToString(),
                this.ClauseValue.Text);
        }

        public void SetPassResult()
        {
            this.ResolutionUI.Visibility = System.Windows.Visibility.Visible;

            this.PassIcon.Visibility = System.Windows.Visibility.Visible;
            this.FailIcon.Visibility = System.Windows.Visibility.Collapsed;

            this.ActualLabel.Visibility = System.Windows.Visibility.Visible;
            this.ActualLabel.Content = "Passed!";
            this.ActualValue.Visibility = System.Windows.Visibility.Collapsed;
            this.UpdateActualValue.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// The red value background set here stays until ClearResult resets it to white; a null or
        /// empty actual value shows only "Failed!" and hides the option to copy the actual value.
        /// </summary>
        public void SetFailResult(string actualValue)
        {
            this.ResolutionUI.Visibility = System.Windows.Visibility.Visible;

            this.PassIcon.Visibility = System.Windows.Visibility.Collapsed;
            this.FailIcon.Visibility = System.Windows.Visibility.Visible;

            this.ClauseValue.Background = System.Windows.Media.Brushes.Red;

            this.ActualLabel.Visibility = System.Windows.Visibility.Visible;

            if (String.IsNullOrEmpty(actualValue))
            {
                this.ActualLabel.Content = "Failed!";
                this.ActualValue.Visibility = System.Windows.Visibility.Collapsed;
                this.UpdateActualValue.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                this.ActualLabel.Content = "Failed - Actual: ";
                this.ActualValue.Visibility = System.Windows.Visibility.Visible;
                this.ActualValue.Text = actualValue;
                this.UpdateActualValue.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Hides the whole result area and makes the value box visible again with a white
        /// background, undoing the red set by SetFailResult.
        /// </summary>
        public void ClearResult()
        {
            this.ResolutionUI.Visibility = System.Windows.Visibility.Collapsed;
            this.ClauseValue.Visibility = System.Windows.Visibility.Visible;
            this.ClauseValue.Background = System.Windows.Media.Brushes.White;
        }

        private void PopulateComboBoxes()
        {
            Array values = Enum.GetValues(typeof(ArtOfTest.Common.FindCompareType));
            foreach (ArtOfTest.Common.FindCompareType type in values)
            {
                this.CompareType.Items.Add(type.ToString());
            }

            this.CompareType.SelectedIndex = 0;

            values = Enum.GetValues(typeof(ArtOfTest.Common.Design.ANDTHEN));
            foreach (ArtOfTest.Common.Design.ANDTHEN type in values)
            {
                this.AndThen.Items.Add(type.ToString());
            }

            this.AndThen.SelectedIndex = 0;
        }

        /// <summary>
        /// Only enum types fill the list; for any other type the existing options stay as they are.
        /// The values named Attribute, UnKnown and Uid are never offered.
        /// </summary>
        public void PopulateClauseNameOptions(Type clauseOptionsType)
        {
            if (clauseOptionsType.IsEnum)
            {
                Array values = Enum.GetValues(clauseOptionsType);

                ClauseOptionsList.Items.Clear();

                foreach (object value in values)
                {
                    if (value.ToString() != "Attribute" && value.ToString() != "UnKnown" && value.ToString() != "Uid")
                    {
                        ClauseOptionsList.Items.Add(value);
                    }
                }
            }
        }
        
        /// <summary>
        /// Requires a selected item, because a null SelectedValue would make the ToString call
        /// throw; the constructor selects index 0 so a value is present from the start.
        /// </summary>
        public ArtOfTest.Common.FindCompareType Compare
        {
            get
            {
                return (ArtOfTest.Common.FindCompareType)Enum.Parse(typeof(ArtOfTest.Common.FindCompareType), this.CompareType.SelectedValue.ToString());
            }

        }
        public ArtOfTest.Common.Design.ANDTHEN Operator
        {
            get
            {
                return (ArtOfTest.Common.Design.ANDTHEN)Enum.Parse(typeof(ArtOfTest.Common.Design.ANDTHEN), this.AndThen.SelectedValue.ToString());
            }

        }

        private void OnClauseChanged()
        {
            if (ClauseChanged != null)
                ClauseChanged(this, EventArgs.Empty);
        }

        private void OnClauseDeleted()
        {
            if (ClauseDeleted != null)
                ClauseDeleted(this, EventArgs.Empty);
        }

        /// <summary>
        /// AND shows only the AND icon, while THEN shows the splitter together with the THEN icon.
        /// </summary>
        private void UpdateSplitter()
        {
            if (this.Operator == ArtOfTest.Common.Design.ANDTHEN.AND)
            {
                this.Splitter.Visibility = System.Windows.Visibility.Collapsed;

                this.ANDIcon.Visibility = System.Windows.Visibility.Visible;
                this.THENIcon.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                this.Splitter.Visibility = System.Windows.Visibility.Visible;
                this.ANDIcon.Visibility = System.Windows.Visibility.Collapsed;
                this.THENIcon.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// StaysOpen is set to false so the popup closes when the user clicks elsewhere.
        /// </summary>
        private void ClauseName_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.ClauseNamePopup.IsOpen = true;
            this.ClauseNamePopup.StaysOpen = false;
        }

        /// <summary>
        /// The null check skips selection changes that leave nothing selected, such as clearing the
        /// list; setting the name text raises ClauseChanged through ClauseName_TextChanged.
        /// </summary>
        private void Options_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.ClauseOptionsList.SelectedValue != null)
            {
                this.ClauseName.Text = this.ClauseOptionsList.SelectedValue.ToString();
                this.ClauseNamePopup.IsOpen = false;
            }
        }

        private void ClauseName_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            this.ClauseNamePopup.IsOpen = false;
        }

        private void ClauseName_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            OnClauseChanged();
        }

        private void CompareType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            OnClauseChanged();
        }

        private void ClauseValue_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            OnClauseChanged();
        }

        /// <summary>
        /// The icons are updated before the owner is notified, so the display already matches the
        /// new link when the expression is rebuilt.
        /// </summary>
        private void AndThen_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            this.UpdateSplitter();
            OnClauseChanged();
        }

        /// <summary>
        /// Only raises the event; the owner decides whether the clause may be removed.
        /// </summary>
        private void DeleteButton_MouseLeftButtonUp(object sender, EventArgs e)
        {
            OnClauseDeleted();
        }

        /// <summary>
        /// Copying the actual value raises TextChanged on the value box, so the owner rebuilds the
        /// expression with the new value.
        /// </summary>
        private void UpdateActualValue_Click(object sender, RoutedEventArgs e)
        {
            this.ClauseValue.Text = this.ActualValue.Text;
        }
    }
}
