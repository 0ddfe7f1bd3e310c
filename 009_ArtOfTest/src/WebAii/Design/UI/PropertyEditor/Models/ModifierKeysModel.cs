/*
 * Keeps three checkbox flags for Alt, Ctrl and Shift and a Keys bit mask in step with them,
 * reading the starting values from, and writing the result back to, a public instance property
 * named ModifierKeys on whatever object is bound. Setting BoundObject to a different object runs
 * PopulateModifiers, which reads a ModifierKeysWrapper from that property and sets each flag; each
 * flag setter raises change notification and adds or removes its bit in the mask. UpdateDataObject
 * is the reverse path, which the editor calls when it becomes hidden, and it replaces the property
 * value with a new wrapper. Both paths return without effect if the object, the property, its
 * value or the wrapper type is missing.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using ArtOfTest.WebAii.Design.UI.TypeEditors;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI.PropertyEditor.Models
{
    /// <summary>
    /// The Binding Model for the Modifier Keys Editor
    /// </summary>
    public class ModifierKeysModel : ViewModelBase
    {
        /// <summary>
        /// The bit mask is built only by the three flag setters: it starts as Keys.None and each
        /// setter adds or removes just its own bit.
        /// </summary>
        private Keys _modifiers;

        private object _boundObject;

        private bool _isAltChecked;

        private bool _isCtrlChecked;

        private bool _isShiftChecked;

        public bool IsAltChecked
        {
            get { return _isAltChecked; }
            set
            {
                _isAltChecked = value;
                OnPropertyChanged("IsAltChecked");
                if (value)
                {
                    // Example: with Ctrl already set, checking Alt gives Keys.Control | Keys.Alt,
                    // and unchecking Alt later clears only that bit through the complemented mask.
                    _modifiers |= Keys.Alt;
                }
                else
                {
                    _modifiers &= ~Keys.Alt;
                }
            }
        }

        public bool IsCtrlChecked
        {
            get { return _isCtrlChecked; }
            set
            {
                _isCtrlChecked = value;
                OnPropertyChanged("IsCtrlChecked");
                if (value)
                {
                    _modifiers |= Keys.Control;
                }
                else
                {
                    _modifiers &= ~Keys.Control;
                }
            }
        }

        public bool IsShiftChecked
        {
            get { return _isShiftChecked; }
            set
            {
                _isShiftChecked = value;
                OnPropertyChanged("IsShiftChecked");
                if (value)
                {
                    _modifiers |= Keys.Shift;
                }
                else
                {
                    _modifiers &= ~Keys.Shift;
                }
            }
        }

        /// <summary>
        /// Gets or Sets the DataObject to bind this model to
        /// </summary>
        public object BoundObject
        {
            get { return _boundObject; }
            set
            {
                // Reference comparison, so assigning the same object again does not re-read its
                // modifiers.
                if (_boundObject != value)
                {
                    _boundObject = value;
                    OnPropertyChanged("BoundObject");
                    PopulateModifiers();
                }
            }
        }

        /// <summary>
        /// Populates the Modifier Keys from the Bound Object
        /// </summary>
        private void PopulateModifiers()
        {
            if (BoundObject == null)
            {
                return;
            }

            // The lookup is by name among public instance properties only.
            PropertyInfo info = BoundObject.GetType().GetProperty("ModifierKeys", BindingFlags.Instance | BindingFlags.Public);

            if (info == null)
            {
                return;
            }

            object modifiersObj = info.GetValue(BoundObject, null);
            if (modifiersObj == null)
            {
                return;
            }

            // A value of any other type leaves the flags and the mask as they were.
            if (!(modifiersObj is ModifierKeysWrapper))
            {
                return;
            }

            Keys modifiers = (modifiersObj as ModifierKeysWrapper).ModifierKeys;

            // Sets and clears each checkbox so it matches the bound object's modifiers.
            IsAltChecked = (modifiers & Keys.Alt) != Keys.None;

            // Example: a wrapper holding Alt | Shift sets Alt to true, Ctrl to false and Shift to
            // true, and the setters leave the mask equal to Alt | Shift.
            IsCtrlChecked = (modifiers & Keys.Control) != Keys.None;

            IsShiftChecked = (modifiers & Keys.Shift) != Keys.None;
        }

        /// <summary>
        /// Updates the Data from the Model back to the Object
        /// </summary>
        internal void UpdateDataObject()
        {
            // The same chain of checks as PopulateModifiers; the current value is read only to
            // confirm that it is a wrapper, and its keys are not used.
            if (BoundObject == null)
            {
                return;
            }

            //Get the ModifierKeys Property
            PropertyInfo info = BoundObject.GetType().GetProperty("ModifierKeys", BindingFlags.Instance | BindingFlags.Public);

            if (info == null)
            {
                return;
            }

            object modifiersObj = info.GetValue(BoundObject, null);
            if (modifiersObj == null)
            {
                return;
            }

            if (!(modifiersObj is ModifierKeysWrapper))
            {
                return;
            }

            //Set the Modifiers
            if (!IsAltChecked && !IsCtrlChecked && !IsShiftChecked)
            {
                // With no flag set, Keys.None is written directly rather than the mask; the two
                // agree whenever the mask changed only through the setters.
                info.SetValue(BoundObject, new ModifierKeysWrapper(Keys.None), null);
            }
            else
            {
                // A new wrapper is assigned rather than the existing one being modified, so the
                // bound object's property setter runs.
                info.SetValue(BoundObject, new ModifierKeysWrapper(_modifiers), null);
            }
        }
    }
}
