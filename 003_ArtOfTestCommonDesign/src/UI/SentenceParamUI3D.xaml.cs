namespace ArtOfTest.Common.Design.UI
{
    #region using
    using System.Windows;
    using System.Windows.Controls;
    using System.ComponentModel;
    using System.Windows.Media;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Reflection;
    using ArtOfTest.Common.Design.Extensibility;
    using System.Collections;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
    using DialogResult = System.Windows.Forms.DialogResult;
    using ArtOfTest.WebAii.Design.Execution;
    #endregion

    /// <summary>
    /// Interaction logic for SentenceParamUI3D.xaml
    /// </summary>
    internal partial class SentenceParamUI3D : UserControl, ISentenceParamVisual
    {
        #region Private Data

        /// <summary>
        /// The bound parameter, set once in Initialize. This control listens to it for Value and
        /// IsVisible changes.
        /// </summary>
        SentenceParam _parameter;
        Sentence _context;
        DropDownMode _mode;
        /// <summary>
        /// True once the combo items match the current mode. EnsureState clears it so the next
        /// PopulateComboBox rebuilds the list.
        /// </summary>
        bool _comboBoxPopulated;
        Brush selectedBackground;
        Brush selectedBorder;
        string _hostId;

        #endregion

        #region Constructor

        public SentenceParamUI3D(string hostId = null)
        {
            InitializeComponent();
            _hostId = hostId;
        }

        #endregion

        #region ISentenceParamVisual Members

        /// <summary>
        /// The context must be stored before Initialize, because SetMode and BuildDisplayList read
        /// its ExtendedEditParamInfo and Descriptor. The selected brushes are loaded afterwards.
        /// The first TransitionState(false) only uses the unselected path, which sets null
        /// backgrounds.
        /// </summary>
        public Control VisualizeParam(SentenceParam param, Sentence context)
        {
            _context = context;
            Initialize(param);
            selectedBackground = (LinearGradientBrush)FindResource("backgroundGradient");
            selectedBorder = (LinearGradientBrush)FindResource("borderBrush");
            return this;
        }

        public void Select()
        {
            TransitionState(true);
        }

        public void UnSelect()
        {
            TransitionState(false);
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Builds the display list
        /// </summary>
        /// <returns></returns>
        private List<ComboBoxItem> BuildDisplayList()
        {
            // Read-only params get an empty list. The checks below follow the same order as
            // SetMode, so the list source matches the chosen mode.
            List<ComboBoxItem> uiDisplayList = new List<ComboBoxItem>();

            if (_parameter.IsReadOnly)
            {
                return uiDisplayList;
            }

            // First priority: if there is a value on the extended edit param
            // list, use those values
            if (_context.ExtendedEditParamInfo != null && 
                _context.ExtendedEditParamInfo.ContainsProperty(_parameter.Property.Name))
            {
                object extendedEditSet = _context.ExtendedEditParamInfo[_parameter.Property.Name];
                if (typeof(IEnumerable).IsAssignableFrom(extendedEditSet.GetType()))
                {
                    uiDisplayList.AddRange(
                        ListFromIEnumerator(((IEnumerable)extendedEditSet).GetEnumerator()));
                }
            }
            // Second priority: if the param is an enum, use those values
            else if (_parameter.Property.PropertyType.IsEnum)
            {
                uiDisplayList.AddRange(
                    ListFromIEnumerator(Enum.GetValues(_parameter.Property.PropertyType).GetEnumerator()));
            }
            // Third priority: if the param is a bool, use true/false
            else if (_parameter.Property.PropertyType == typeof(Boolean))
            {
                // Boxed true then false show as "True" and "False". SelectComboBoxItem matches
                // these case-insensitively against Value.ToString().
                uiDisplayList.AddRange(
                    ListFromIEnumerator(new ArrayList() { true, false }.GetEnumerator()));
            }
            // Forth priority: if we have a static valuelist method, use it
            else if (_parameter.StaticValueListMethod != null)
            {
                // The method is found by name on the descriptor's runtime type and called with the
                // parameter as its only argument. If no such method exists, the list stays empty.
                if (_context.Descriptor.GetType().GetMethod(_parameter.StaticValueListMethod) != null)
                {
                    object valueList = _context.Descriptor.GetType()
                        .GetMethod(_parameter.StaticValueListMethod)
                        .Invoke(_context.Descriptor, new object[] { _parameter });

                    if (typeof(IEnumerable).IsAssignableFrom(valueList.GetType()))
                    {
                        uiDisplayList.AddRange(
                            ListFromIEnumerator(((IEnumerable)valueList).GetEnumerator()));
                    }
                    // NOTE: do no other thing, if we have a static valuelist method that returns something
                    // that not IEnumerable then the app has an issue and it is better to shutdown and the error
                    // popup the alerrts the developer that he/she has an issue with the code.
                }
            }

            return uiDisplayList;
        }

        /// <summary>
        /// Builds a ComboBoxItem list from an IEnumerator
        /// </summary>
        /// <param name="container"></param>
        /// <returns></returns>
        private List<ComboBoxItem> ListFromIEnumerator(IEnumerator container)
        {
            // Each enumerated object becomes one item, with the raw object as Content. Later
            // matching and value setting use Content.ToString().
            List<ComboBoxItem> uiDisplayList = new List<ComboBoxItem>();

            while (container.MoveNext())
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = container.Current;
                item.Style = (Style)FindResource("ParamUIComboBoxItem");
                uiDisplayList.Add(item);
            }
            return uiDisplayList;
        }

        /// <summary>
        /// Sets the mode to the correct mode based on the state of the param
        /// </summary>
        private void SetMode()
        {
            // This is the default when no rule below applies: free text through the edit button
            // only.
            _mode = DropDownMode.TextBoxOnly;

            // Property is tested first because every later branch dereferences it.
            if (_parameter.Property == null || _parameter.IsReadOnly)
            {
                // If no property then read only
                _mode = DropDownMode.ReadOnly;
            }
            else if (_context.ExtendedEditParamInfo != null &&
                _context.ExtendedEditParamInfo.ContainsProperty(_parameter.Property.Name) && typeof(IEnumerable).IsAssignableFrom(_context.ExtendedEditParamInfo[_parameter.Property.Name].GetType()))
            {
                // If there is an extened edit param, there should be a value list
                _mode = DropDownMode.TextAndListBox;
            }
            else if (_parameter.Property.PropertyType.IsEnum)
            {
                // If this is an enum, we will force the list box
                _mode = DropDownMode.ListBoxOnly;
            }
            else if (_parameter.Property.PropertyType == typeof(Boolean))
            {
                // bool types should only have two values
                _mode = DropDownMode.ListBoxOnly;
            }
            else if (_parameter.StaticValueListMethod != null)
            {
                // Check to see if we can have a value list method
                MethodInfo info = _context.Descriptor.GetType().GetMethod(_parameter.StaticValueListMethod);
                // A StaticValueListMethod name that the descriptor does not define leaves the mode
                // at TextBoxOnly.
                if (info != null)
                {
                    _mode = DropDownMode.TextAndListBox;
                }
            }

            // Finally check for DisableEdit, and if it is true, only allow
            // list boxes, not text boxes
            if (_parameter.DisableTextBoxEdit == true)
            {
                // ReadOnly and ListBoxOnly are kept as they are. Both text-capable modes become
                // list-only.
                if (_mode == DropDownMode.TextAndListBox || _mode == DropDownMode.TextBoxOnly)
                {
                    _mode = DropDownMode.ListBoxOnly;
                }
            }
        }

        /// <summary>
        /// Initializes the state and mode of the control
        /// </summary>
        /// <param name="parameter"></param>
        private void Initialize(SentenceParam parameter)
        {
            _parameter = parameter;
            // Must run before TransitionState, which switches on _mode.
            SetMode();

            // Always do a transistion state so the correct controls are in
            // place
            TransitionState(false);

            // subcribe
            _parameter.PropertyChanged += new PropertyChangedEventHandler(_parameter_PropertyChanged);

            // set visibility
            if (_parameter.IsVisible)
            {
                Visibility = Visibility.Visible;
            }
            else
            {
                Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Returns the best presentation of the text needed for the 
        /// UI, this method will adjust string length, and do formatting 
        /// when needed
        /// </summary>
        /// <returns></returns>
        private string GetTextAndStyle(bool truncate)
        {
            // Truncated text is for the text block. Combo matching and the edit dialog get the
            // full text.
            if (truncate)
            {
                return EnsureTextLength(_parameter.Value.ToString());
            }
            else
            {
                return _parameter.Value.ToString();
            }
        }

        /// <summary>
        /// Ensures that the text length is not too long
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string EnsureTextLength(string value)
        {
            // Example: a 45-character value shows as its first 40 characters plus "...", 43
            // characters in all. Null or empty shows as "(empty)".
            if (String.IsNullOrEmpty(value))
            {
                return "(empty)";
            }

            if (value.Length > 40)
            {
                return value.Substring(0, 40) + "...";
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// Tries to set the value, if exception notify user, otherwise make
        /// sure text combo has updated values.
        /// </summary>
        /// <param name="value"></param>
        private void TrySetValue(string value)
        {
            // Conversion uses the parameter's converter, so a NullableConverter turns "null" into
            // a null value. A conversion failure leaves Value unassigned. Any exception is shown
            // to the user and traced, not rethrown.
            try
            {
                object val = _parameter.Converter.ConvertFromString(value);
                _parameter.Value = val;
            }
            catch (Exception ex)
            {
                MessageBoxes.ShowErrorDialog(String.Format("Error setting value '{0}'", value), MessageBoxButtons.OK);
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Ensures that the combox is set to the correct state
        /// </summary>
        private void EnsureState()
        {
            // Runs on every Value change. The mode is recomputed and the list is always marked for
            // rebuild. A changed mode redraws everything in the selected state, and an unchanged
            // mode only refills the combo.
            DropDownMode state = _mode;
            SetMode();
            _comboBoxPopulated = false;
            if (state != _mode)
            {
                TransitionState(true);
            }
            else
            {
                PopulateComboBox();
            }
        }

        /// <summary>
        /// Selects the combobox by value
        /// </summary>
        /// <param name="textValue"></param>
        private void SelectComboBoxItem(string textValue)
        {
            // Matching is on the Content text, case-insensitive, and the first match wins. If
            // nothing matches, the selection stays as it was.
            if (!_comboBoxPopulated)
                PopulateComboBox();

            foreach (ComboBoxItem app in paramUIcombo.Items)
            {
                if (app.Content.ToString().Equals(textValue,
                            StringComparison.OrdinalIgnoreCase))
                {
                    // If this changes the selection, paramUIcombo_SelectionChanged writes the item
                    // text back through TrySetValue.
                    paramUIcombo.SelectedValue = app;
                    break;
                }
            }
        }

        /// <summary>
        /// If the mode requires a combobox, populate it with items
        /// </summary>
        private void PopulateComboBox()
        {
            // Only the list modes use the combo. The flag keeps repeated calls from
            // TransitionState from rebuilding until EnsureState clears it.
            if (_mode == DropDownMode.ListBoxOnly || _mode == DropDownMode.TextAndListBox)
            {
                if (!_comboBoxPopulated)
                {
                    // First build the combobox data
                    List<ComboBoxItem> data = new List<ComboBoxItem>();
                    data.AddRange(BuildDisplayList());

                    // Then populate the data
                    paramUIcombo.Items.Clear();
                    foreach (ComboBoxItem item in data)
                    {
                        paramUIcombo.Items.Add(item);
                    }

                    // if there are no values in the ui, force read-only
                    if (paramUIcombo.Items.Count == 0)
                    {
                        // The current TransitionState call keeps its list-mode layout. The
                        // ReadOnly look applies from the next call.
                        _mode = DropDownMode.ReadOnly;
                    }

                    // Set before selecting, so SelectComboBoxItem does not call back into this
                    // method.
                    _comboBoxPopulated = true;
                    if (!_parameter.IsSet)
                    {
                        // If we are not set, we need to force a ui value to not 
                        // contain the default text, otherwise you won't be able to
                        // set defaulttext => value as this UI won't know that
                        // the change a new value.

                        // This simulates a UI value to force an actual change
                        ComboBoxItem item = new ComboBoxItem();
                        item.Content = GetTextAndStyle(false);
                        item.Style = (Style)FindResource("ParamUIComboBoxItem");
                        paramUIcombo.Items.Insert(0, item);
                        // With no value set, the first item is selected. Through SelectionChanged
                        // this assigns that item's value, unless its text equals DefaultText.
                        paramUIcombo.SelectedIndex = 0;
                    }
                    else
                    {
                        // If we have data, select the combo box item that is 
                        // currently in the param.
                        SelectComboBoxItem(GetTextAndStyle(false));
                    }
                }
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Fires when Edit word button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditWordButtonDropDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The dialog opens with the full, untruncated value. The result is trimmed, so leading
            // and trailing spaces cannot be stored from here.
            TextViewer2 viewer = new TextViewer2(GetTextAndStyle(false), "Edit Value", true);

            if (ModalWindow.Show(viewer, 250, 180, _hostId) == DialogResult.OK)
            {
                // On successful OK, then set the new value.
                string txt = viewer.GetTextContent().Trim();

                // In list modes, TrySetValue runs first. A successful set raises PropertyChanged,
                // and EnsureState rebuilds the list. The typed text is then appended and selected,
                // so it stays available until the next rebuild. Selecting it raises
                // SelectionChanged, which sets the same text again. Empty text is set but never
                // added.
                if (_mode != DropDownMode.TextBoxOnly)
                {
                    TrySetValue(txt);

                    // NOTE: We are not (re)populating the combo box here
                    // because this user just typed in a custom value so 
                    // we don't want to show the existing list and then
                    // the custom value.

                    // But if the user entered a new item that has not existed,
                    // add the new value to the existing combo box list so 
                    // user can re-utilize it.
                    if (!String.IsNullOrEmpty(txt))
                    {
                        ComboBoxItem item = new ComboBoxItem();
                        item.Content = txt;
                        item.Style = (Style)FindResource("ParamUIComboBoxItem");
                        paramUIcombo.Items.Add(item);

                        // Select the item
                        paramUIcombo.SelectedItem = item;
                    }
                }
                else
                {
                    // Repopulate the text box with possible new data
                    TrySetValue(txt);
                }
            }
        }

        /// <summary>
        /// Fired when parameter is changed, to keep the UI state in sync.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _parameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // If value changed, make sure we are in the correct state
            if (e.PropertyName == "Value")
            {
                // EnsureState runs first so the mode and combo items reflect the new value before
                // the display is refreshed.
                EnsureState();

                if (_mode == DropDownMode.TextBoxOnly)
                {
                    paramTextBlock.Text = GetTextAndStyle(true);
                }
                else
                {
                    SelectComboBoxItem(GetTextAndStyle(false));
                }
            }
            else if (e.PropertyName == "IsVisible")
            {
                if (_parameter.IsVisible)
                {
                    Visibility = Visibility.Visible;
                }
                else
                {
                    Visibility = Visibility.Collapsed;
                }
            }
        }

        private void paramUIcombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Choosing the item whose text equals DefaultText sets Value to null instead of
            // converting that text. When Property is null, any other text is ignored.
            if (paramUIcombo.SelectedValue != null)
            {
                if (_parameter.Property != null && _parameter.DefaultText != ((ComboBoxItem)paramUIcombo.SelectedValue).Content.ToString())
                {
                    // Set the parameter value
                    TrySetValue(((ComboBoxItem)paramUIcombo.SelectedValue).Content.ToString());
                }
                else if (_parameter.DefaultText == ((ComboBoxItem)paramUIcombo.SelectedValue).Content.ToString())
                {
                    // If the user has selected the same value as the DefaultText
                    // set the Value of the param to null (to revert it back to 
                    // DefaultText if there is one defined.
                    _parameter.Value = null;
                }
            }
        }

        /// <summary>
        /// Redraws the combo, the edit button and the text block for the current mode. List modes
        /// populate first so the items exist before the combo is shown.
        /// </summary>
        private void TransitionState(bool isSelected)
        {
            // Now change the state of the control, 
            switch (_mode)
            {
                case DropDownMode.ListBoxOnly:
                    // Only visualize the drop down in its two states.
                    PopulateComboBox();
                    SetParamDropDown(true, isSelected);
                    SetParamEditButton(false, isSelected);
                    SetParamTextBlock(false, isSelected);
                    break;
                case DropDownMode.TextAndListBox:
                    // Visualize the drop down in two state, but also visualize the 
                    // text edit button
                    PopulateComboBox();
                    SetParamDropDown(true, isSelected);
                    SetParamEditButton(true, isSelected);
                    SetParamTextBlock(false, isSelected);
                    break;
                case DropDownMode.TextBoxOnly:
                    // Do the same as text edit but not drop down
                    SetParamDropDown(false, isSelected);
                    SetParamEditButton(true, isSelected);
                    SetParamTextBlock(true, isSelected);
                    break;
                // ReadOnly never shows the edit button or the selected background. Only the text
                // colour follows selection.
                case DropDownMode.ReadOnly:
                    // Make it look just like a text node
                    SetParamDropDown(false, isSelected);
                    SetParamEditButton(false, false);
                    SetParamTextBlock(true, false);
                    paramTextBlock.Foreground = (isSelected == true) ? Brushes.White : Brushes.Black;
                    break;
            }
        }

        /// <summary>
        /// An unselected combo is set read-only with black text. Selecting it makes it editable
        /// with white text.
        /// </summary>
        private void SetParamDropDown(bool show, bool isSelected)
        {
            if (show)
            {
                paramUIcombo.Visibility = Visibility.Visible;
                if (isSelected)
                {
                    paramUIcombo.IsReadOnly = false;
                    paramUIcombo.Foreground = Brushes.White;
                }
                else
                {
                    paramUIcombo.IsReadOnly = true;
                    paramUIcombo.Foreground = Brushes.Black;
                }
            }
            else
            {
                paramUIcombo.Visibility = Visibility.Collapsed;
            }
        }

        private void SetParamTextBlock(bool show, bool isSelected)
        {
            if (show)
            {
                paramTextBorder.Visibility = Visibility.Visible;
                // The text is reread from the parameter on every redraw and truncated to 40
                // characters.
                paramTextBlock.Text = GetTextAndStyle(true);
                if (isSelected)
                {
                    paramTextBorder.Background = selectedBackground;
                    paramTextBorder.BorderBrush = selectedBorder;
                    paramTextBlock.Foreground = Brushes.White;
                }
                else
                {
                    paramTextBorder.Background = null;
                    paramTextBorder.BorderBrush = null;
                    paramTextBlock.Foreground = Brushes.Black;
                }
            }
            else
            {
                paramTextBorder.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The button is visible only when the mode allows text entry and the sentence is selected.
        /// </summary>
        public void SetParamEditButton(bool show, bool isSelected)
        {
            if (show)
            {
                if (isSelected)
                {
                    paramEditButton.Visibility = Visibility.Visible;
                }
                else
                {
                    paramEditButton.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                paramEditButton.Visibility = Visibility.Collapsed;
            }
        }

        #endregion
    }
}
