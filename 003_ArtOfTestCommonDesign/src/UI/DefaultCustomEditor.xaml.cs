/*
 * Builds an editor listing the primary properties of an automation step's descriptor. Unless the
 * step is a dependent branch, it also lists the properties of the step's verification descriptor.
 * Each property becomes a PrimaryPropertyViewModel, which reads the value by reflection and
 * produces a control suited to the value's type. That control writes edits straight back to the
 * descriptor and sets InError when a value can't be parsed or set. CanGenerate applies the same
 * descriptor selection to decide whether the editor would show anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Reflection;
using System.ComponentModel;
using System.Collections.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.Windows.Controls;


namespace ArtOfTest.Common.Design.UI
{
    public partial class DefaultCustomEditor : UserControl, ICustomEditor
    {
        public DefaultCustomEditor(IStepViewModel stepViewModel)
        {
            InitializeComponent();
            // The list is rebuilt from the descriptors at construction time, so later changes to
            // which properties count as primary are not picked up.
            this.primaryPropertiesView.PropertyList.ItemsSource = GetPrimaryProperties(stepViewModel);

            //  Keep a reference on the view model that might be handy
            stepViewModel.CustomEditor = this;
        }

        /// <summary>
        /// Uses the same conditions as GetPrimaryProperties, so it reports whether that list would
        /// have rows without creating any view models.
        /// </summary>
        public static bool CanGenerate(IStepViewModel stepViewModel)
        {
            AutomationDescriptor descriptor = stepViewModel.AutomationStep.AutoStep;
            bool canGenerate = false;

            //  Keep track of whether the step in general has any primary properties
            canGenerate |= (descriptor.PrimaryProperties.FirstOrDefault() != null);

            // The as-cast yields null for non-logical descriptors, and the null check below then
            // skips the verification.
            LogicalDescriptor logical = descriptor as LogicalDescriptor;            
            //If this is a dependent branch we don't want to show any details
            //about the verification. The verification descriptor for a branch
            //is just a place holder. It doesn't really have any props
            if ( stepViewModel.StepViewModelType != StepViewModelType.DependentBranch
                && logical != null && logical.Verification != null)
            {
                //  Keep track of whether the verification has any primary properties
                canGenerate |= (logical.Verification.PrimaryProperties.FirstOrDefault() != null);
            }

            return canGenerate;
        }

        /// <summary>
        /// The step's own properties come first, followed by the verification's. A row's descriptor
        /// records which object it edits.
        /// </summary>
        public static ObservableCollection<PrimaryPropertyViewModel> GetPrimaryProperties(IStepViewModel stepViewModel)
        {
            ObservableCollection<PrimaryPropertyViewModel> viewModel =
                new ObservableCollection<PrimaryPropertyViewModel>();

            AutomationDescriptor descriptor = stepViewModel.AutomationStep.AutoStep;
            GetPrimaryPropertiesInternal(stepViewModel, descriptor, viewModel);

            LogicalDescriptor logical = descriptor as LogicalDescriptor;

            //If this is a dependent branch we don't want to show any details
            //about the verification. The verification descriptor for a branch
            //is just a place holder. It doesn't really have any props
            if ( stepViewModel.StepViewModelType != StepViewModelType.DependentBranch
                && logical != null && logical.Verification != null)
            {
                GetPrimaryPropertiesInternal(stepViewModel, logical.Verification, viewModel);
            }
            return viewModel;
        }

        /// <summary>
        /// The DescriptionAttribute is read with inherit set to false, so only an attribute
        /// declared on the property itself counts. A property without one gets a null ToolTip.
        /// </summary>
        private static void GetPrimaryPropertiesInternal(IStepViewModel stepViewModel, AutomationDescriptor descriptor, ObservableCollection<PrimaryPropertyViewModel> viewModel)
        {
            foreach (PropertyInfo property in descriptor.PrimaryProperties)
            {
                DescriptionAttribute attribute = property.GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault() as DescriptionAttribute;
                string description = null;
                if (attribute != null)
                {
                    description = attribute.Description;
                }
                viewModel.Add(new PrimaryPropertyViewModel(property, stepViewModel, descriptor, description));
            }
        }
    }
    
    /// <summary>
    /// Wraps one reflected property of one descriptor. It reads the value once, builds an editing
    /// control for it, and writes edits back through SetValue.
    /// </summary>
    public class PrimaryPropertyViewModel : INotifyPropertyChanged
    {
        private PropertyInfo _propertyInfo;
        private IStepViewModel _uiStep;
        /// <summary>
        /// Cached copy of the last value read or written. It is compared against in change handlers
        /// and is not refreshed if the descriptor changes elsewhere.
        /// </summary>
        private object _propertyValue;
        private Type _propertyType;
        private string _description;
        private bool _inError;
        /// <summary>
        /// The object the property belongs to: either the step's descriptor or its verification.
        /// </summary>
        private AutomationDescriptor _descriptor;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // Copying the handler to a local means an unsubscribe between the null check and the
            // call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        public PrimaryPropertyViewModel(PropertyInfo propertyInfo, IStepViewModel uiStep, AutomationDescriptor descriptor, string description)
        {
            this._uiStep = uiStep;
            this._descriptor = descriptor;
            this._propertyInfo = propertyInfo;
            // The value is read once at construction.
            this._propertyValue = _propertyInfo.GetValue(descriptor, null);
            this._propertyType = _propertyInfo.PropertyType;
            this._description = description;
            // A null current value, such as an unset string property, makes the row start in error
            // until it is edited.
            this.InError = (_uiStep == null || _propertyInfo == null || _propertyValue == null || _propertyType == null);
        }

        public string PropertyName
        {
            get
            {
                // The colon is appended here for use as a label.
                return this._propertyInfo.Name + ":";
            }
        }

        public string ToolTip
        {
            get
            {
                return this._description;
            }
        }

        public bool InError
        {
            get
            {
                return this._inError;
            }
            set
            {
                // PropertyChanged is raised only when the value actually changes.
                if (this._inError != value)
                {
                    this._inError = value;
                    OnPropertyChanged("InError");
                }
            }
        }

        /// <summary>
        /// Every read builds a new control with fresh handlers. Strings and the five numeric types
        /// get a TextBox, bool gets a CheckBox, enums get a RadComboBox of names, and DateTime gets
        /// a RadDatePicker. Any other type yields null.
        /// </summary>
        public Control PropertyControl
        {
            get
            {
                Control control = null;

                if (_propertyType.Equals(typeof(string)) ||
                    _propertyType.Equals(typeof(int)) ||
                    _propertyType.Equals(typeof(Int64)) ||
                    _propertyType.Equals(typeof(UInt32)) ||
                    _propertyType.Equals(typeof(UInt64)) ||
                    _propertyType.Equals(typeof(double)))
                {
                    // Only int and double get the narrow field. Int64, UInt32 and UInt64 stretch
                    // like strings.
                    bool isNumeric = (_propertyType.Equals(typeof(int)) || _propertyType.Equals(typeof(double)));
                    // A NaN width lets the TextBox size itself.
                    double width = isNumeric ? 80 : double.NaN;
                    HorizontalAlignment horizontalAlignment = isNumeric ? HorizontalAlignment.Left : HorizontalAlignment.Stretch;
                    // A null value shows as an empty box rather than the text "null".
                    string parameterValue = (_propertyValue == null ? string.Empty : _propertyValue.ToString());

                    TextBox textBox = new TextBox() { Width = width, HorizontalAlignment = horizontalAlignment, Text = parameterValue };
                    textBox.ContextMenu =
                        new ContextMenu()
                        {
                            //Note: Can't use a cut/copy/paste control because they tent to 
                            //appropriate the CommandTarget which causes it to pop up on the 
                            //last TextBox right clicked.  Made all of these have an inline 
                            //command target.
                            ItemsSource =
                                new List<MenuItem>()
                                {
                                    new MenuItem()
                                    {
                                        Command = ApplicationCommands.Cut,
                                        CommandTarget = textBox
                                    },
                                    new MenuItem()
                                    {
                                        Command = ApplicationCommands.Copy,
                                        CommandTarget = textBox
                                    },
                                    new MenuItem()
                                    {
                                        Command = ApplicationCommands.Paste,
                                        CommandTarget = textBox
                                    },
                                }
                        };                        
                    textBox.TextChanged += new TextChangedEventHandler(textBox_TextChanged);
                    control = textBox;
                }
                else if (_propertyType.Equals(typeof(bool)))
                {
                    CheckBox checkBox =
                       new CheckBox()
                       {
                           IsChecked = (bool)_propertyValue,
                       };
                    // Both Checked and Unchecked use one handler, so a toggle in either direction
                    // writes the new state back.
                    checkBox.Checked += new System.Windows.RoutedEventHandler(checkBox_Checked);
                    checkBox.Unchecked += new System.Windows.RoutedEventHandler(checkBox_Checked);
                    control = checkBox;
                }
                else if (_propertyType.IsEnum)
                {
                    // The list holds the enum's names, and SelectedValue is matched by name. The
                    // selection-changed handler converts the name back with Enum.Parse.
                    Type enumType = _propertyValue.GetType();
                    ObservableCollection<string> oc = new ObservableCollection<string>(Enum.GetNames(enumType));
                    RadComboBox comboBox = new RadComboBox()
                    {
                        ItemsSource = oc,
                        SelectedValue = _propertyValue.ToString()
                    };
                    comboBox.SelectionChanged += new SelectionChangedEventHandler(comboBox_SelectionChanged);
                    control = comboBox;
                }
                else if (_propertyType.Equals(typeof(DateTime)))
                {
                    RadDatePicker datePicker =
                        new RadDatePicker()
                        {
                            SelectedDate = (DateTime)_propertyValue                            
                        };
                    datePicker.ParseDateTimeValue += new Telerik.Windows.Controls.RadDateTimePicker.ParseDateTimeEventHandler(calendar_ParseDateTimeValue);
                    control = datePicker;
                }
                return control;
            }
        }
        /// <summary>
        /// The guard compares the text to the cached object. For numeric types a string never
        /// equals a boxed number, so text "5" against int 5 is still parsed and set again. For
        /// strings, unchanged text is skipped.
        /// </summary>
        void textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null && textBox.Text != null && !textBox.Text.Equals(_propertyValue))
            {
                // Parse uses the current culture. Text "abc", an empty box, or "-1" for UInt32
                // throws, leaving the descriptor at its old value and the row marked in error.
                try
                {
                    if (_propertyType.Equals(typeof(int)))
                    {
                        SetValue(Int32.Parse(textBox.Text));
                    }
                    else if(_propertyType.Equals(typeof(double)))
                    {
                        SetValue(Double.Parse(textBox.Text));
                    }
                    else if (_propertyType.Equals(typeof(Int64)))
                    {
                        SetValue(Int64.Parse(textBox.Text));
                    }
                    else if (_propertyType.Equals(typeof(UInt32)))
                    {
                        SetValue(UInt32.Parse(textBox.Text));
                    }
                    else if (_propertyType.Equals(typeof(UInt64)))
                    {
                        SetValue(UInt64.Parse(textBox.Text));
                    }
                    else
                    {
                        // Only string properties reach this branch, because the other TextBox
                        // types are handled above.
                        SetValue(textBox.Text);
                    }
                    InError = false;
                }
                catch (Exception ex)
                {
                    InError = true;
                    TraceInfo.Error.ReportException(ex, "Unable to set property value");
                }
            }
        }

        /// <summary>
        /// The picker's SelectedDate is nullable. It is compared to the cached value, and only a
        /// different date is written back.
        /// </summary>
        void calendar_ParseDateTimeValue(object sender, Telerik.Windows.Controls.ParseDateTimeEventArgs args)
        {
            var datePicker = sender as RadDatePicker;
            if (!datePicker.SelectedDate.Equals(_propertyValue))
            {
                try
                {
                    SetValue(datePicker.SelectedDate);
                    InError = false;
                }
                catch (Exception ex)
                {
                    InError = true;
                    TraceInfo.Error.ReportException(ex, "Unable to set property value");
                }
            }
        }
        
        void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // If nothing is selected, SelectedValue is not a string and Enum.Parse throws,
                // which marks the row in error.
                SetValue(Enum.Parse(this._propertyType, (sender as RadComboBox).SelectedValue as string));
                InError = false;
            }
            catch (Exception ex)
            {
                InError = true;
                TraceInfo.Error.ReportException(ex, "Unable to set property value");
            }
        }

        void checkBox_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // IsChecked is a nullable bool. A non-null value boxes as a plain bool, matching
                // the property's type.
                SetValue((sender as CheckBox).IsChecked);
                InError = false;
            }
            catch (Exception ex)
            {
                InError = true;
                TraceInfo.Error.ReportException(ex, "Unable to set property value");
            }
        }
        /// <summary>
        /// The descriptor is written before the cache, so if reflection throws, _propertyValue
        /// keeps the old value and the caller marks the row in error.
        /// </summary>
        private void SetValue(object value)
        {
            _propertyInfo.SetValue(_descriptor, value, null);
            _propertyValue = value;

            //The step's own descriptor refreshes the description through its
            //PropertyChanged; a nested descriptor such as the verification
            //doesn't, so its edits update the description here.
            if (!_descriptor.Equals(_uiStep.AutomationStep.AutoStep))
            {
                _uiStep.UpdateDescription();
            }
        }
    }
}
