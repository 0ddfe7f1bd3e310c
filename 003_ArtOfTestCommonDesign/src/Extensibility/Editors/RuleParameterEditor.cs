/*
 * Holds one editable rule parameter: placeholder text, the selected value, an optional list of
 * choices, and flags for visibility, editing, read-only and whether a value has been set. The
 * constructors chain so that each fills one piece and delegates the rest, and the overloads taking
 * a custom editor also turn editing on. Setting SelectedValue, Color or Visible stores the value
 * and raises the matching events through protected On... methods that subclasses may override. The
 * IRuleParameter members expose the same state as object values to non-generic callers.
 */
using System;
using System.Drawing;

using ArtOfTest.WebAii.Design.Extensibility.Editors;

namespace ArtOfTest.Common.Design.Extensibility.Editors
{
    [Obsolete("Please use the new Sentence/SentenceParam decorators")]
    public class RuleParameterEditor<TParam> : IRuleParameterEditor<TParam>, IRuleParameter
    {
        public event EventHandler<RuleParameterValueChangedEventArgs<TParam>> RuleParameterValueChanged;
        public event EventHandler ValueChanged;
        public event EventHandler VisibilityChanged;
        public event EventHandler ShowColorChanged;

        [System.CLSCompliant(false)]
        protected bool _visible = true;
        
        [System.CLSCompliant(false)]
        protected string _displayText;
        [System.CLSCompliant(false)]
        protected TParam _value;
        [System.CLSCompliant(false)]
        protected TParam[] _valueList;
        [System.CLSCompliant(false)]
        protected bool _allowEdit;
        [System.CLSCompliant(false)]
        protected bool _isSet;
        [System.CLSCompliant(false)]
        protected bool _isReadOnly;
        /// <summary>
        /// Boxed copy of _valueList, built lazily for IRuleParameter.ValueList.
        /// </summary>
        private object[] _valueListObject;

        [System.CLSCompliant(false)]
        protected Color _color;
        [System.CLSCompliant(false)]
        protected ICustomParameterEditor _customEditor;

        /// <summary>
        /// Every constructor ends here; Color starts as Color.Empty, so the first set to any other
        /// color raises ShowColorChanged.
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

        public RuleParameterEditor(string displayText, ICustomParameterEditor customEditor)
            : this(displayText)
        {
            _allowEdit = true;
            _customEditor = customEditor;
        }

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
        /// Chains through the allowEdit overload with true, so supplying a custom editor always
        /// enables editing.
        /// </summary>
        public RuleParameterEditor(string displayText, TParam[] valueList, TParam selectedValue, ICustomParameterEditor customEditor)
            : this(displayText, valueList, selectedValue, true)
        {
            _customEditor = customEditor;
        }


        public virtual bool Visible
        {
            get
            {
                return _visible;
            }
            set
            {
                // VisibilityChanged fires on every set, even when the value is unchanged, unlike
                // Color.
                _visible = value;
                OnVisibilityChanged(value);
            }
        }

        public virtual string DisplayText
        {
            get
            {
                // The placeholder shows until a value is set. For a value-type TParam the null
                // check always passes, so from then on the value's ToString is shown: a
                // NumberCompareParameter reads "compare?" until SelectedValue is assigned.
                if (_isSet && _value != null)
                {
                    return _value.ToString();
                }

                return _displayText;
            }
        }

        public virtual TParam[] ValueList
        {
            get { return _valueList; }
        }

        public virtual TParam SelectedValue
        {
            get
            {
                return _value;
            }
            set
            {
                // The old value is captured before overwriting so handlers receive both values.
                TParam oldValue = _value;
                _value = value;

                // The set flag becomes true even when the parameter is read-only and no events
                // fire.
                _isSet = true;
                OnParameterValueChanged(oldValue, value);
            }
        }

        public virtual Type ValueType
        {
            get { return typeof(TParam); }
        }

        public virtual bool AllowEdit
        {
            get { return _allowEdit; }
        }

        public virtual bool IsSet
        {
            get { return _isSet; }
        }

        /// <summary>
        /// Clears only the set flag; SelectedValue still returns the stored value, but DisplayText
        /// falls back to the placeholder.
        /// </summary>
        public virtual void Reset()
        {
            _isSet = false;
        }
        #region IRuleParameter Members

        object IRuleParameter.SelectedValue
        {
            get
            {
                return _value;
            }
            set
            {
                // Goes through the typed setter so the events fire; an object that cannot be cast
                // to TParam throws InvalidCastException.
                SelectedValue = (TParam)value;
            }
        }


        public bool IsReadOnly
        {
            get
            {
                return _isReadOnly;
            }
            set
            {
                _isReadOnly = value;
            }
        }

        object[] IRuleParameter.ValueList
        {
            get 
            {
                // Built on first read and reused on later reads; the result is null when no value
                // list was given.
                if (_valueList != null && _valueListObject == null)
                {
                    _valueListObject = new object[_valueList.Length];
                    for (int i = 0; i< _valueList.Length; i++)
                    {
                        _valueListObject[i] = _valueList[i];
                    }

                    
                }
                return _valueListObject; 
            }
        }



        #endregion

        #region IRuleParameterEditor Members


        public Color Color
        {
            get
            {
                return _color;
            }
            set
            {
                // Only an actual change stores the color and raises ShowColorChanged.
                if (_color != value)
                {
                    _color = value;
                    OnShowColorChanged();
                }
            }
        }
        #endregion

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

        #region IRuleParameterEditor Members


        protected virtual void OnShowColorChanged()
        {
            if (ShowColorChanged != null)
            {
                ShowColorChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handlers receive EventArgs.Empty, not the new visibility, so they must read Visible.
        /// </summary>
        protected virtual void OnVisibilityChanged(bool visiblity)
        {
            if (VisibilityChanged != null)
            {
                VisibilityChanged(this, EventArgs.Empty);
            }
        }

        protected virtual void OnParameterValueChanged(TParam oldValue, TParam newValue)
        {

            // Read-only suppresses both events after the caller has already stored the value;
            // otherwise RuleParameterValueChanged fires before ValueChanged.
            if (!_isReadOnly)
            {
                if (RuleParameterValueChanged != null)
                {
                    RuleParameterValueChanged(this, new RuleParameterValueChangedEventArgs<TParam>(oldValue, newValue));
                }

                if (ValueChanged != null)
                {
                    ValueChanged(this, EventArgs.Empty);
                }
            }
        }

        #endregion
    }
}
