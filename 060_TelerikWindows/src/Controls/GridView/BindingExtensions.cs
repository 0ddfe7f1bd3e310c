/*
 * Builds new WPF Binding objects from a column's existing binding so a grid cell can show, edit or
 * re-culture a value without sharing the original Binding instance, and picks the culture a
 * conversion should use. The public clone methods feed the private CloneBinding with a view or
 * edit flag. The validation mode and type passed in can switch validation flags on, or leave the
 * source's settings in place. A null source gives a default, empty Binding.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Controls.GridView
{
    internal static class BindingExtensions
    {
        /// <summary>
        /// Culture falls back in three steps: the binding's own ConverterCulture, then the culture
        /// reported by the data control, then the thread's CurrentCulture when no control is given.
        /// </summary>
        public static CultureInfo GetEffectiveCulture(this Binding source, GridViewDataControl dataControl)
        {
            if (source.ConverterCulture == null)
            {
                if (dataControl != null)
                {
                    return dataControl.GetCultureInfo();
                }
                return CultureInfo.CurrentCulture;
            }
            return source.ConverterCulture;
        }

        /// <summary>
        /// Produces a display-only clone: OneWay, with StringFormat kept and the default validation
        /// type.
        /// </summary>
        public static Binding CloneBinding(this Binding source, GridViewValidationMode setValidationMode)
        {
            return source.CloneBinding(forEdit: false, setValidationMode: setValidationMode);
        }

        /// <summary>
        /// Produces an edit clone with the default validation type; see the forEdit branch of
        /// CloneBinding for mode and trigger rules.
        /// </summary>
        public static Binding CloneBindingForEdit(this Binding source, GridViewValidationMode setValidationMode)
        {
            return source.CloneBinding(forEdit: true, setValidationMode: setValidationMode);
        }

        public static Binding CloneBindingForEdit(this Binding source, GridViewValidationMode setValidationMode, GridViewValidationType setValidationType)
        {
            return source.CloneBinding(forEdit: true, setValidationMode: setValidationMode, setValidationType: setValidationType);
        }

        /// <summary>
        /// Unlike CloneBinding, this copies Mode unchanged and takes no validation type, so
        /// InViewMode alone decides whether all four validation flags are forced on.
        /// </summary>
        public static Binding CloneBindingForCultureInfoUpdate(this Binding source, GridViewValidationMode setValidationMode)
        {
            Binding target = new Binding();
            // With a null source, the new Binding is returned with every property at its default.
            if (source != null)
            {
                target.Converter = source.Converter;
                target.ConverterCulture = source.ConverterCulture;
                target.ConverterParameter = source.ConverterParameter;
                target.Path = source.Path;
                target.TargetNullValue = source.TargetNullValue;
                target.FallbackValue = source.FallbackValue;

                // The rule objects are added by reference, so the clone and the source hold the
                // same ValidationRule instances.
                foreach (ValidationRule validationRule in source.ValidationRules)
                {
                    target.ValidationRules.Add(validationRule);
                }

                target.BindingGroupName = source.BindingGroupName;
                target.Mode = source.Mode;

                {
                    bool inViewMode = setValidationMode.IsGridViewValidationModeSet(GridViewValidationMode.InViewMode);
                    // Each flag equals inViewMode OR the source flag: with InViewMode set, all
                    // become true, and without it, a source value of false stays false.
                    target.ValidatesOnDataErrors = inViewMode ? inViewMode : source.ValidatesOnDataErrors;
                    target.ValidatesOnNotifyDataErrors = inViewMode ? inViewMode : source.ValidatesOnNotifyDataErrors;
                    target.NotifyOnValidationError = inViewMode ? inViewMode : source.NotifyOnValidationError;
                    target.ValidatesOnExceptions = inViewMode ? inViewMode : source.ValidatesOnExceptions;
                    target.StringFormat = source.StringFormat;

                    // Only one of ElementName, RelativeSource and Source is copied, in that order
                    // of priority, because WPF rejects a Binding that has more than one source
                    // kind set.
                    if (source.ElementName != null)
                    {
                        target.ElementName = source.ElementName;
                        return target;
                    }
                    else if (source.RelativeSource != null)
                    {
                        target.RelativeSource = source.RelativeSource;
                        return target;
                    }
                    else if (source.Source != null)
                    {
                        target.Source = source.Source;
                    }
                }
            }

            return target;
        }

        /// <summary>
        /// Shared copy logic: forEdit picks the mode, trigger and validation mode that apply, and
        /// setValidationType limits which error-interface flags can be forced on.
        /// </summary>
        private static Binding CloneBinding(this Binding source, bool forEdit, GridViewValidationMode setValidationMode, GridViewValidationType setValidationType = GridViewValidationType.Default)
        {
            Binding target = new Binding();
            if (source != null)
            {
                target.Converter = source.Converter;
                target.ConverterCulture = source.ConverterCulture;
                target.ConverterParameter = source.ConverterParameter;
                target.Path = source.Path;
                target.TargetNullValue = source.TargetNullValue;
                target.FallbackValue = source.FallbackValue;

                foreach (ValidationRule validationRule in source.ValidationRules)
                {
                    target.ValidationRules.Add(validationRule);
                }

                target.BindingGroupName = source.BindingGroupName;

                {
                    if (forEdit)
                    {
                        // A non-empty path can be written back, so TwoWay is used; a missing or
                        // empty path binds to the item itself and stays OneWay.
                        if (target.Path != null && !string.IsNullOrEmpty(target.Path.Path))
                        {
                            target.Mode = BindingMode.TwoWay;
                        }
                        else
                        {
                            target.Mode = BindingMode.OneWay;
                        }

                        bool withEdit = setValidationMode.IsGridViewValidationModeSet(GridViewValidationMode.InEditMode);
                        // Example: InEditMode set but the type lacks IDataErrorInfo gives
                        // source.ValidatesOnDataErrors, while NotifyOnValidationError and
                        // ValidatesOnExceptions still become true.
                        target.ValidatesOnDataErrors = withEdit && setValidationType.IsGridViewValidationTypeSet(GridViewValidationType.IDataErrorInfo) ? withEdit : source.ValidatesOnDataErrors;
                        target.ValidatesOnNotifyDataErrors = withEdit && setValidationType.IsGridViewValidationTypeSet(GridViewValidationType.INotifyDataErrorInfo) ? withEdit : source.ValidatesOnNotifyDataErrors;
                        target.NotifyOnValidationError = withEdit ? withEdit : source.NotifyOnValidationError;
                        target.ValidatesOnExceptions = withEdit ? withEdit : source.ValidatesOnExceptions;
                        // With Explicit, the edited value reaches the source only when code calls
                        // UpdateSource on the binding expression, not as the user types.
                        target.UpdateSourceTrigger = UpdateSourceTrigger.Explicit;
                    }
                    else
                    {
                        target.Mode = BindingMode.OneWay;
                        bool withoutEdit = setValidationMode.IsGridViewValidationModeSet(GridViewValidationMode.InViewMode);
                        target.ValidatesOnDataErrors = withoutEdit && setValidationType.IsGridViewValidationTypeSet(GridViewValidationType.IDataErrorInfo) ? withoutEdit : source.ValidatesOnDataErrors;
                        target.ValidatesOnNotifyDataErrors = withoutEdit && setValidationType.IsGridViewValidationTypeSet(GridViewValidationType.INotifyDataErrorInfo) ? withoutEdit : source.ValidatesOnNotifyDataErrors;
                        target.NotifyOnValidationError = withoutEdit ? withoutEdit : source.NotifyOnValidationError;
                        target.ValidatesOnExceptions = withoutEdit ? withoutEdit : source.ValidatesOnExceptions;
                        // StringFormat is copied only for the view clone; edit clones leave it
                        // unset.
                        target.StringFormat = source.StringFormat;
                    }

                    if (source.ElementName != null)
                    {
                        target.ElementName = source.ElementName;
                        return target;
                    }
                    else if (source.RelativeSource != null)
                    {
                        target.RelativeSource = source.RelativeSource;
                        return target;
                    }
                    else if (source.Source != null)
                    {
                        target.Source = source.Source;
                    }
                }
            }

            return target;
        }
    }
}
