using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using System.Drawing;

namespace ArtOfTest.WebAii.Design.Extensibility.Editors
{
    /// <summary>
    /// A parameter for a rule editor.
    /// </summary>
    /// <typeparam name="TParam">The type for the parameter.</typeparam>
    public class RuleParameterEditor<TParam> : IRuleParameterEditor<TParam>
    {
        #region IRuleParameterEditor<TParam> Inherited Members

        /// <summary>
        /// Event raised when the value of the rule parameter has changed. Depending on the
        /// implementation, this event might be raised upon setting the "Value" property or when it
        /// is updated in the UI.
        /// </summary>
        public event EventHandler<RuleParameterValueChangedEventArgs<TParam>> RuleParameterValueChanged;

        /// <summary>
        /// Fires when the user has changed the value for this parameter.
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// Fires when the parameter visibility is changed.
        /// </summary>
        public event EventHandler VisibilityChanged;

        /// <summary>
        /// Raised when <see cref="Color"/> is changed.
        /// </summary>
        public event EventHandler ShowColorChanged;
        #endregion

        /// <summary>
        /// The text displayed to the user for this parameter.
        /// </summary>
        [global::System.CLSCompliant(false)]
        protected string _displayText;

        /// <summary>
        /// The current selected value.
        /// </summary>
        [global::System.CLSCompliant(false)]
        protected TParam _value;

        /// <summary>
        /// The possible values for this parameter.
        /// </summary>
        [global::System.CLSCompliant(false)]
        protected TParam[] _valueList;

        /// <summary>
        /// Determines if the user can modify the value of this parameter.
        /// If set to false, then the parameter will display only the display text,
        /// if true, then the parameter will be displayed as combo box. If the parameter has only one value,
        /// which can be set through the constructor, then the combo box will only display one item.
        /// </summary>
        [global::System.CLSCompliant(false)]
        protected bool _allowEdit = false;

        /// <summary>
        /// Indicates if this parameter has been set with some value.
        /// </summary>
        [global::System.CLSCompliant(false)]
        protected bool _isSet = false;

        /// <summary>
        /// Indicates whether this parameter is visible.
        /// </summary>
        [CLSCompliant(false)]
        protected bool _visible = true;

        /// <summary>
        /// Readonly at class level.
        /// </summary>
        [global::System.CLSCompliant(false)]
        protected bool _isReadOnly;

        /// <summary>
        /// Used to cache the object list and avoid creating it more than once.
        /// </summary>
        private Object[] _valueListObject = null;

        /// <summary>
        /// The <see cref="Color"/> for the parameter when being displayed in the <see cref="RuleParameterControl"/>
        /// </summary>
        [CLSCompliant(false)]
        protected Color _color;

        /// <summary>
        /// If this parameter has a custom editor for values.
        /// </summary>
        [CLSCompliant(false)]
        protected ICustomParameterEditor _customEditor;

        #region Constructors
        /// <summary>
        /// The text is shown until a value is set. Color starts as Color.Empty, meaning no color.
        /// </summary>
        public RuleParameterEditor(string displayText)
        {
            _displayText = displayText;
            _color = Color.Empty;
        }

        public RuleParameterEditor(string displayText, bool allowEdit)
            : this(displayText)
        {
            _allowEdit = allowEdit;
        }

        /// <summary>
        /// A custom editor always makes the parameter editable.
        /// </summary>
        public RuleParameterEditor(string displayText, ICustomParameterEditor customEditor)
            : this(displayText)
        {
            _allowEdit = true;
            _customEditor = customEditor;
        }

        /// <summary>
        /// The initial value does not set IsSet; only the SelectedValue setter does.
        /// </summary>
        public RuleParameterEditor(string displayText, TParam selectedValue)
            : this(displayText)
        {
            _value = selectedValue;
        }

        public RuleParameterEditor(string displayText, TParam selectedValue, bool allowEdit)
            : this(displayText, allowEdit)
        {
            _value = selectedValue;
        }

        public RuleParameterEditor(string displayText, TParam[] valueList)
            : this(displayText)
        {
            _valueList = valueList;
        }

        public RuleParameterEditor(string displayText, TParam[] valueList, bool allowEdit)
            : this(displayText, allowEdit)
        {
            _valueList = valueList;
        }

        public RuleParameterEditor(string displayText, TParam[] valueList, ICustomParameterEditor customEditor)
            : this(displayText, valueList)
        {
            _allowEdit = true;
            _customEditor = customEditor;
        }

        public RuleParameterEditor(string displayText, TParam[] valueList, TParam selectedValue)
            : this(displayText, valueList)
        {
            _value = selectedValue;
        }

        public RuleParameterEditor(string displayText, TParam[] valueList, TParam selectedValue, bool allowEdit)
            : this(displayText, valueList, allowEdit)
        {
            _value = selectedValue;
        }

        /// <summary>
        /// Goes through the allowEdit constructor with true, so this parameter is always editable.
        /// </summary>
        public RuleParameterEditor(string displayText, TParam[] valueList, TParam selectedValue, ICustomParameterEditor customEditor)
            : this(displayText, valueList, selectedValue, true)
        {
            _customEditor = customEditor;
        }

        #endregion

        #region RuleParameterEditor Inherited Members

        /// <summary>
        /// Indicates whether this parameter is visible.
        /// </summary>
        public virtual bool Visible
        {
            get
            {
                return _visible;
            }
            set
            {
                _visible = value;
                OnVisibilityChanged(value);
            }
        }

        #endregion

        #region IRuleParameter Inherited Members
        /// <summary>
        /// Text that should be displayed to the user.
        /// </summary>
        public virtual string DisplayText
        {
            get
            {
                // After a value is set, its text replaces the display text; a null value falls
                // back to the display text.
                if (_isSet && _value != null)
                    return _value.ToString();
                else
                    return _displayText;
            }
        }

        /// <summary>
        /// List of acceptable values for this parameter.
        /// </summary>
        public virtual TParam[] ValueList
        {
            get { return _valueList; }
        }

        /// <summary>
        /// The current value of this parameter.
        /// </summary>
        public virtual TParam SelectedValue
        {
            get { return _value; }
            // Always marks the parameter as set and raises change events even when the value is
            // unchanged, unless the parameter is read-only.
            set
            {
                TParam oldValue = _value;
                _value = value;
                _isSet = true;
                OnParameterValueChanged(oldValue, value);
            }
        }

        /// <summary>
        /// Type of this parameter.
        /// </summary>
        public virtual Type ValueType
        {
            get { return typeof(TParam); }
        }

        /// <summary>
        /// Indicates if this parameter allows the user to edit it. 
        /// </summary>
        public virtual bool AllowEdit
        {
            get { return _allowEdit; }
        }

        /// <summary>
        /// Indicates whether the value for this parameter is set or not.
        /// </summary>
        public virtual bool IsSet
        {
            get { return _isSet; }
        }

        /// <summary>
        /// Resets this parameter's internal fields.
        /// </summary>
        public virtual void Reset()
        {
            // Clears only the set flag; the value itself is kept, and DisplayText goes back to the
            // display text.
            _isSet = false;
        }
        #endregion

        #region IRuleParameter Explicit Members
        /// <summary>
        /// The current value of this parameter.
        /// </summary>
        object IRuleParameter.SelectedValue
        {
            get { return _value; }
            set
            {
                // The cast throws for an object that is not a TParam; null works only when TParam
                // accepts null.
                SelectedValue = (TParam)value;
            }
        }

        /// <summary>
        /// Indicates if this parameter is read-only (d) 
        /// </summary>
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                _isReadOnly = value;
            }
        }

        /// <summary>
        /// List of acceptable values for this parameter.
        /// </summary>
        Object[] IRuleParameter.ValueList
        {
            get
            {
                // Built on the first read and cached afterwards, so the boxed list keeps the
                // values it had at that moment.
                if (_valueList != null && _valueListObject == null)
                {
                    _valueListObject = new object[_valueList.Length];

                    for (int i = 0; i < _valueList.Length; i++)
                        _valueListObject[i] = _valueList[i];
                }

                return _valueListObject;
            }
        }

        public Color Color
        {
            get
            {
                return _color;
            }
            set
            {
                // Raises ShowColorChanged only on an actual change.
                if (_color != value)
                {
                    _color = value;
                    OnShowColorChanged();
                }
            }
        }

        /// <summary>
        /// The editor for the parameter, if defined.
        /// </summary>
        public ICustomParameterEditor CustomEditor
        {
            get
            {
                return _customEditor;
            }
            set
            {
                _customEditor = value;
            }
        }
        #endregion

        protected virtual void OnShowColorChanged()
        {
            if (this.ShowColorChanged != null)
                this.ShowColorChanged(this, EventArgs.Empty);
        }

        protected virtual void OnVisibilityChanged(bool visiblity)
        {
            if (this.VisibilityChanged != null)
                this.VisibilityChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raise the ParameterValueChanged event.
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected virtual void OnParameterValueChanged(TParam oldValue, TParam newValue)
        {
            // Read-only parameters still store the new value but raise no change events.
            if (!_isReadOnly)
            {
                if (RuleParameterValueChanged != null)
                    RuleParameterValueChanged(this, new RuleParameterValueChangedEventArgs<TParam>(oldValue, newValue));

                if (ValueChanged != null)
                    ValueChanged(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Text-only parameter: it has no value list and is not editable, so only its text is shown.
    /// </summary>
    public class StaticStringParameter : RuleParameterEditor<string>
    {
        public StaticStringParameter(string displayText)
            : base(displayText)
        {
        }
    }

    public class StringCompareParameter : RuleParameterEditor<ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts.StringCompareType>
    {
        public StringCompareParameter()
            : base("compare?")
        {
        }
    }

    public class NumberCompareParameter : RuleParameterEditor<ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts.NumberCompareType>
    {
        public NumberCompareParameter()
            : base("compare?")
        {
        }
    }
}
