/*
 * Provides WPF markup extensions, attached properties and value converters for use from XAML
 * bindings. The converter bases derive from ThisExtension, so writing one inline in markup yields
 * the converter instance itself. Their full IValueConverter and IMultiValueConverter methods
 * forward to one-argument Convert/ConvertBack overloads that subclasses override, and the
 * single-value bases swap directions when Flip is set. TextBlockTrimming watches TextBlock size
 * changes to record whether text overflows its box and to show or clear tooltips on the block and
 * on elements that point at it. The nullable-boolean converters fold multi-binding values left to
 * right with three-valued logic.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Versioning;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Interop;
using System.Windows.Markup;
using Telerik.TestingFramework.Interop;
using Telerik.TestingFramework;

namespace Telerik.TestingFramework.Wpf
{
    /// <summary>
    /// ProvideValue hands back the extension object itself, so a subclass written as a markup
    /// extension becomes the value it is assigned to, for example a converter. The override is
    /// sealed, so subclasses cannot change this.
    /// </summary>
    [MarkupExtensionReturnType(typeof(object))]
    public abstract class ThisExtension : MarkupExtension
    {
        public sealed override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }

    /// <summary>
    /// Builds a TimeSpan from Quantity expressed in TimeUnit by passing both to
    /// TimeUnitUtilities.TimeUnitsToTimeSpan. TimeUnit starts as Seconds, so a bare Quantity is
    /// read as seconds.
    /// </summary>
    [MarkupExtensionReturnType(typeof(TimeSpan))]
    public class TimeSpanExtension : MarkupExtension
    {
        private TimeUnit _timeUnit = TimeUnit.Seconds;
        public TimeUnit TimeUnit
        {
            get
            {
                return _timeUnit;
            }
            set
            {
                _timeUnit = value;
            }
        }
        
        private double _quantity;
        public double Quantity
        {
            get
            {
                return _quantity;
            }
            set
            {
                _quantity = value;
            }
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return TimeUnitUtilities.TimeUnitsToTimeSpan(_quantity, _timeUnit);
        }
    }

    /// <summary>
    /// Holds one attached string property, SortPropertyName, registered without metadata, so
    /// reading it from an element that never set it gives null.
    /// </summary>
    public class SortInfo : DependencyObject
    {
        public static readonly DependencyProperty SortPropertyNameProperty;

        static SortInfo()
        {
            SortPropertyNameProperty = DependencyProperty.RegisterAttached("SortPropertyName", typeof(string), typeof(SortInfo));
        }

        public static string GetSortPropertyName(DependencyObject target)
        {
            return (string)target.GetValue(SortPropertyNameProperty);
        }
        public static void SetSortPropertyName(DependencyObject target, string value)
        {
            target.SetValue(SortPropertyNameProperty, value);
        }
    }

    /// <summary>
    /// Maintains two features on TextBlocks. IsTextTrimmed is a read-only attached flag kept
    /// current by a class-wide SizeChanged handler. AutomaticToolTip, set either on a TextBlock or
    /// on an element whose AutomaticToolTipTrimTarget names a TextBlock, makes a per-instance
    /// SizeChanged handler copy that text into ToolTip while the block's text does not fit and
    /// clear it otherwise.
    /// </summary>
    public class TextBlockTrimming
    {
        public static readonly DependencyPropertyKey IsTextTrimmedKey;
        public static readonly DependencyProperty IsTextTrimmedProperty;
        public static readonly DependencyProperty AutomaticToolTipProperty;
        public static readonly DependencyProperty AutomaticToolTipTrimTargetProperty;
        /// <summary>
        /// Both private properties live on the target TextBlock: the listener list holds the other
        /// elements whose tooltips follow that block, and the listening flag records that
        /// textBlock_SizeChanged is already subscribed so it is not added twice.
        /// </summary>
        private static readonly DependencyProperty AutomaticToolTipTrimChangeListenersProperty;
        private static readonly DependencyProperty AutomaticToolTipTrimChangeListeningProperty;


        static TextBlockTrimming()
        {
            // Registered read-only, so a value can only be written through IsTextTrimmedKey, which
            // SetIsTextTrimmed uses; the default is false.
            IsTextTrimmedKey = DependencyProperty.RegisterAttachedReadOnly("IsTextTrimmed", typeof(bool), typeof(TextBlockTrimming), new PropertyMetadata(false));
            IsTextTrimmedProperty = IsTextTrimmedKey.DependencyProperty;

            // A class handler runs for every TextBlock in the application, and the final true
            // makes it run even when the event was already marked handled. The static constructor
            // runs once, so it is registered once.
            EventManager.RegisterClassHandler(typeof(TextBlock), FrameworkElement.SizeChangedEvent, new SizeChangedEventHandler(OnTextBlockSizeChanged), true);
            
            AutomaticToolTipProperty = DependencyProperty.RegisterAttached("AutomaticToolTip", typeof(object), typeof(TextBlockTrimming), new PropertyMetadata(AutomaticToolTipPropertyChanged));
            AutomaticToolTipTrimTargetProperty = DependencyProperty.RegisterAttached("AutomaticToolTipTrimTarget", typeof(TextBlock), typeof(TextBlockTrimming), new PropertyMetadata(AutomaticToolTipTrimTargetPropertyChanged));
            AutomaticToolTipTrimChangeListeningProperty = DependencyProperty.RegisterAttached("AutomaticToolTipTrimChangeListeningProperty", typeof(bool), typeof(TextBlockTrimming));
            // Neither of these two registrations supplies metadata; the bool flag therefore
            // defaults to false, which keeps the (bool) casts below valid on blocks that never set
            // it, and the list defaults to null.
            AutomaticToolTipTrimChangeListenersProperty = DependencyProperty.RegisterAttached("AutomaticToolTipTrimChangeListeners", typeof(List<FrameworkElement>), typeof(TextBlockTrimming));
        }
        
        public static bool GetIsTextTrimmed(TextBlock target)
        {
            return (bool)target.GetValue(IsTextTrimmedProperty);
        }
        private static void SetIsTextTrimmed(TextBlock target, bool value)
        {
            target.SetValue(IsTextTrimmedKey, value);
        }

        /// <summary>
        /// The stored value is cast to string, so an unset property reads as null and only string
        /// values can be read back through this getter.
        /// </summary>
        public static object GetAutomaticToolTip(FrameworkElement target)
        {
            return (string)target.GetValue(AutomaticToolTipProperty);
        }
        public static void SetAutomaticToolTip(FrameworkElement target, object value)
        {
            target.SetValue(AutomaticToolTipProperty, value);
        }

        public static TextBlock GetAutomaticToolTipTrimTarget(DependencyObject target)
        {
            return (TextBlock)target.GetValue(AutomaticToolTipTrimTargetProperty);
        }
        public static void SetAutomaticToolTipTrimTarget(DependencyObject target, TextBlock value)
        {
            target.SetValue(AutomaticToolTipTrimTargetProperty, value);
        }

        /// <summary>
        /// Works out which TextBlock to watch: the explicit trim target if one is set, otherwise d
        /// itself when it is a TextBlock; any other element with no target is ignored. Only the
        /// null-to-value and value-to-null transitions act. Changing one non-null tooltip to
        /// another needs nothing, because textBlock_SizeChanged reads the current value each time
        /// it runs.
        /// </summary>
        private static void AutomaticToolTipPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBlock textBlock = (TextBlock)d.GetValue(AutomaticToolTipTrimTargetProperty);
            bool hasSpecifiedTarget = textBlock != null;

            if (textBlock == null)
            {
                textBlock = d as TextBlock;
            }
            if (textBlock == null)
            {
                return;
            }


            if (e.OldValue == null)
            {
                if (e.NewValue != null)
                {
                    if (!(bool)textBlock.GetValue(AutomaticToolTipTrimChangeListeningProperty))
                    {
                        textBlock.SizeChanged += new SizeChangedEventHandler(textBlock_SizeChanged);
                        textBlock.SetValue(AutomaticToolTipTrimChangeListeningProperty, true);
                    }

                    // Only an element that named another block as its target joins that block's
                    // listener list; a TextBlock using its own tooltip is covered by
                    // textBlock_SizeChanged setting textBlock.ToolTip directly.
                    if (hasSpecifiedTarget)
                    {
                        List<FrameworkElement> listeners = (List<FrameworkElement>)textBlock.GetValue(AutomaticToolTipTrimChangeListenersProperty);

                        if (listeners == null)
                        {
                            listeners = new List<FrameworkElement>();
                            textBlock.SetValue(AutomaticToolTipTrimChangeListenersProperty, listeners);
                        }

                        // The element is appended without checking for an existing entry.
                        listeners.Add((FrameworkElement)d);
                    }
                }
            }
            else
            {
                if (e.NewValue == null)
                {
                    if ((bool)textBlock.GetValue(AutomaticToolTipTrimChangeListeningProperty))
                    {
                        List<FrameworkElement> listeners = null;

                        if (hasSpecifiedTarget)
                        {
                            listeners = (List<FrameworkElement>)textBlock.GetValue(AutomaticToolTipTrimChangeListenersProperty);

                            if (listeners != null)
                            {
                                listeners.Remove((FrameworkElement)d);
                            }
                        }

                        // Unsubscribes once the list is null or empty, so a block with remaining
                        // listeners keeps its handler.
                        if (listeners == null || listeners.Count == 0)
                        {
                            // Removing with a new delegate works because delegates compare equal
                            // when they wrap the same method and target, here the same static
                            // method.
                            textBlock.SizeChanged -= new SizeChangedEventHandler(textBlock_SizeChanged);
                            textBlock.SetValue(AutomaticToolTipTrimChangeListeningProperty, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes the newly named TextBlock if it is not already listening and appends d to its
        /// listener list, creating the list on first use. A null new value does nothing.
        /// </summary>
        private static void AutomaticToolTipTrimTargetPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBlock textBlock = e.NewValue as TextBlock;

            if (textBlock != null)
            {
                if (!(bool)textBlock.GetValue(AutomaticToolTipTrimChangeListeningProperty))
                {
                    textBlock.SizeChanged += new SizeChangedEventHandler(textBlock_SizeChanged);
                    textBlock.SetValue(AutomaticToolTipTrimChangeListeningProperty, true);
                }

                List<FrameworkElement> listeners = (List<FrameworkElement>)textBlock.GetValue(AutomaticToolTipTrimChangeListenersProperty);

                if (listeners == null)
                {
                    listeners = new List<FrameworkElement>();
                    textBlock.SetValue(AutomaticToolTipTrimChangeListenersProperty, listeners);
                }

                listeners.Add((FrameworkElement)d);
            }
        }

        /// <summary>
        /// Recomputes overflow directly with CalculateIsTextTrimmed, so the tooltip follows the
        /// measured text whatever the block's TextTrimming setting is. When trimmed, the block and
        /// every listener get their own AutomaticToolTip text; otherwise all of their tooltips are
        /// cleared.
        /// </summary>
        private static void textBlock_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            TextBlock textBlock = sender as TextBlock;

            if (textBlock == null)
            {
                return;
            }

            if (CalculateIsTextTrimmed(textBlock))
            {
                string toolTip = (string)GetAutomaticToolTip(textBlock);
                textBlock.ToolTip = toolTip;

                List<FrameworkElement> listeners = (List<FrameworkElement>)textBlock.GetValue(AutomaticToolTipTrimChangeListenersProperty);

                if (listeners != null)
                {
                    foreach (FrameworkElement listener in listeners)
                    {
                        listener.ToolTip = (string)GetAutomaticToolTip(listener);
                    }
                }
            }
            else
            {
                textBlock.ToolTip = null;

                List<FrameworkElement> listeners = (List<FrameworkElement>)textBlock.GetValue(AutomaticToolTipTrimChangeListenersProperty);

                if (listeners != null)
                {
                    foreach (FrameworkElement listener in listeners)
                    {
                        listener.ToolTip = null;
                    }
                } 
            }
        }

        /// <summary>
        /// With TextTrimming set to None the flag is stored as false without measuring, since no
        /// ellipsis can be shown; any other mode stores the measured result.
        /// </summary>
        private static void OnTextBlockSizeChanged(object sender, SizeChangedEventArgs e)
        {
            TextBlock textBlock = sender as TextBlock;

            if (textBlock == null)
            {
                return;
            }

            if (textBlock.TextTrimming == TextTrimming.None)
            {
                SetIsTextTrimmed(textBlock, false);
            }
            else
            {
                SetIsTextTrimmed(textBlock, CalculateIsTextTrimmed(textBlock));
            }
        }

        /// <summary>
        /// Reports overflow by laying the text out with the block's font at its ActualWidth and
        /// comparing the wrapped height with ActualHeight. Both heights are truncated to whole
        /// pixels first: 32.4 against 16.0 gives 32 &gt; 16, so trimmed, while 16.9 against 16.2
        /// gives 16 against 16, so not trimmed.
        /// </summary>
        private static bool CalculateIsTextTrimmed(TextBlock textBlock)
        {
            // Until arrange is valid the actual sizes may be stale, so the previously stored
            // IsTextTrimmed value is returned unchanged.
            if (!textBlock.IsArrangeValid)
                return GetIsTextTrimmed(textBlock);

            Typeface typeFace = new Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch);

            // The culture comes from the current thread rather than from the block's Language.
            FormattedText formattedText = new FormattedText(textBlock.Text, Thread.CurrentThread.CurrentCulture, textBlock.FlowDirection, typeFace, textBlock.FontSize, textBlock.Foreground)
            {
                MaxTextWidth = textBlock.ActualWidth
            };
            return (int)formattedText.Height > (int)textBlock.ActualHeight;
        }
    }

    /// <summary>
    /// Offers three general-purpose attached object slots. Value1 and Value2 are registered with
    /// Inherits, so a value set on an element flows down to its descendants in the element tree;
    /// SelfReference is not inherited. The shared callback does nothing.
    /// </summary>
    public static class UtilityProperties
    {
        public static readonly DependencyProperty SelfReferenceProperty = DependencyProperty.RegisterAttached("SelfReference", typeof(object), typeof(UtilityProperties), new PropertyMetadata(DummyPropertyChangedCallback));
        public static readonly DependencyProperty Value1Property = DependencyProperty.RegisterAttached("Value1", typeof(object), typeof(UtilityProperties), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits, DummyPropertyChangedCallback));
        public static readonly DependencyProperty Value2Property = DependencyProperty.RegisterAttached("Value2", typeof(object), typeof(UtilityProperties), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits, DummyPropertyChangedCallback));
        
        private static void DummyPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public static void SetSelfReference(DependencyObject target, object objValue)
        {
            target.SetValue(SelfReferenceProperty, objValue);
        }
        public static object GetSelfReference(DependencyObject target)
        {
            return target.GetValue(SelfReferenceProperty);
        }

        public static void SetValue1(DependencyObject target, object objValue)
        {
            target.SetValue(Value1Property, objValue);
        }
        public static object GetValue1(DependencyObject target)
        {
            return target.GetValue(Value1Property);
        }

        public static void SetValue2(DependencyObject target, object objValue)
        {
            target.SetValue(Value2Property, objValue);
        }
        public static object GetValue2(DependencyObject target)
        {
            return target.GetValue(Value2Property);
        }
    }

    #region Type Converters/Multi-value Converters
    /// <summary>
    /// Gives single-value converters a simple shape: the binding's four-argument calls drop
    /// targetType, parameter and culture and forward to the one-argument overloads. With Flip set,
    /// Convert runs the ConvertBack overload and the reverse, so one converter can serve either
    /// direction. An overload a subclass does not override throws NotImplementedException.
    /// </summary>
    [MarkupExtensionReturnType(typeof(IValueConverter))]
    public abstract class SimpleSingleValueConverterExtensionBase : ThisExtension, IValueConverter
    {
        /// <summary>
        /// Protected so subclasses that override the four-argument methods can still read the flag.
        /// </summary>
        protected bool _bFlip;
        public bool Flip
        {
            get
            {
                return _bFlip;
            }
            set
            {
                _bFlip = value;
            }
        }

        //System.Windows.Data.IValueConverter Members

        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (_bFlip)
            {
                return ConvertBack(value);
            }
            return Convert(value);
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (_bFlip)
            {
                return Convert(value);
            }
            return ConvertBack(value);
        }

        public virtual object Convert(object value)
        {
            throw new NotImplementedException();
        }

        public virtual object ConvertBack(object value)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Multi-value counterpart of the single-value base: the binding calls forward to
    /// Convert(object[]) and ConvertBack(object), dropping targetType, parameter and culture. There
    /// is no Flip. Unoverridden overloads throw NotImplementedException.
    /// </summary>
    [MarkupExtensionReturnType(typeof(IMultiValueConverter))]
    public abstract class SimpleMultiValueConverterExtensionBase : ThisExtension, IMultiValueConverter
    {
        //System.Windows.Data.IMultiValueConverter Members

        public virtual object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert(values);
        }

        public virtual object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return ConvertBack(value);
        }

        public virtual object Convert(object[] values)
        {
            throw new NotImplementedException();
        }

        public virtual object[] ConvertBack(object value)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Passes the first bound value through unchanged and returns null for an empty array.
    /// ConvertBack is not overridden, so it throws.
    /// </summary>
    [MarkupExtensionReturnType(typeof(IMultiValueConverter))]
    public class SelectFirstBindingMultiValueConverterExtension : SimpleMultiValueConverterExtensionBase
    {
        public override object Convert(object[] values)
        {
            if (values.Length == 0)
            {
                return null;
            }
            return values[0];
        }
    }

    /// <summary>
    /// Same Flip dispatch as SimpleSingleValueConverterExtensionBase, but built on ViewModelBase,
    /// with Flip written through the base SetProperty call instead of a plain field assignment.
    /// </summary>
    public abstract class SimpleSingleValueConverterViewModelBase : ViewModelBase<SimpleSingleValueConverterViewModelBase>, IValueConverter
    {
        private bool _bFlip;
        public bool Flip
        {
            get
            {
                return _bFlip;
            }
            set
            {
                SetProperty(ref _bFlip, value, () => Flip);
            }
        }

        //System.Windows.Data.IValueConverter Members

        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (_bFlip)
            {
                return ConvertBack(value);
            }
            return Convert(value);
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (_bFlip)
            {
                return Convert(value);
            }
            return ConvertBack(value);
        }

        public virtual object Convert(object value)
        {
            throw new NotImplementedException();
        }

        public virtual object ConvertBack(object value)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Forwards like SimpleMultiValueConverterExtensionBase, but calls the base VerifyAccess before
    /// each conversion in either direction.
    /// </summary>
    public abstract class SimpleMultiValueConverterViewModelBase : ViewModelBase<SimpleSingleValueConverterViewModelBase>, IMultiValueConverter
    {
        //System.Windows.Data.IMultiValueConverter Members

        public virtual object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            VerifyAccess();
            return Convert(values);
        }

        public virtual object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            VerifyAccess();
            return ConvertBack(value);
        }

        public virtual object Convert(object[] values)
        {
            throw new NotImplementedException();
        }

        public virtual object[] ConvertBack(object value)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Chains converters declared as XAML content: ContentProperty makes child elements land in
    /// Converters. Each converter gets the previous one's result, targetType and culture, while
    /// parameter is always passed as null. Conversion back is not supported in either form.
    /// </summary>
    [ContentProperty("Converters")]
    public class ValueConverterPipeline : ViewModelBase<SimpleSingleValueConverterViewModelBase>, IValueConverter, IMultiValueConverter
    {
        private readonly ObservableCollection<object> _converters = new ObservableCollection<object>();
        public IList Converters
        {
            get
            {
                return _converters;
            }
        }

        /// <summary>
        /// An empty list returns the input value unchanged. Entries are cast with as, so an entry
        /// that is not an IValueConverter makes this call throw.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object result = value;

            for (int i = 0; i < _converters.Count; i++)
            {
                result = (_converters[i] as IValueConverter).Convert(result, targetType, null, culture);
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The first entry must be an IMultiValueConverter that combines the bound values, and each
        /// later entry must be an IValueConverter applied to that result. For example, a
        /// NullableBooleanAndConverter followed by a NullableBooleanNotConverter yields the negated
        /// AND. An empty list or a first entry of the wrong kind throws InvalidOperationException.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (_converters.Count == 0)
            {
                throw new InvalidOperationException();
            }

            IMultiValueConverter multiValueCoverter = _converters[0] as IMultiValueConverter;
            
            if (multiValueCoverter == null)
            {
                throw new InvalidOperationException();
            }

            object result = multiValueCoverter.Convert(values, targetType, null, culture);

            for (int i = 1; i < _converters.Count; i++)
            {
                result = (_converters[i] as IValueConverter).Convert(result, targetType, null, culture);
            }

            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Overrides the four-argument Convert, so Flip and the one-argument overloads are bypassed. It
    /// asks TypeDescriptor for the converter of targetType and converts the value directly when
    /// that converter accepts the value's type, otherwise through value.ToString(). Any exception
    /// returns the input unchanged: "12" to int gives 12, "abc" to int gives "abc", and null comes
    /// back as null. ConvertBack keeps the base behaviour and throws NotImplementedException.
    /// </summary>
    [ValueConversion(typeof(object), typeof(object))]
    public class UniversalValueConverter : SimpleSingleValueConverterExtensionBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                TypeConverter typeConverter = System.ComponentModel.TypeDescriptor.GetConverter(targetType);

                if (typeConverter.CanConvertFrom(value.GetType()))
                {
                    return typeConverter.ConvertFrom(value);
                }

                return typeConverter.ConvertFrom(value.ToString());
            }
            catch (Exception)
            {
                return value;
            }
        }
    }

    /// <summary>
    /// Unboxes the value as T?, so a boxed value of another type throws InvalidCastException. Null
    /// gives false. Both bounds are inclusive, and a null bound leaves that side open: with Lower 1
    /// and Upper 10, 0 gives false, 1 and 10 give true, and 11 gives false.
    /// </summary>
    [ValueConversion(typeof(object), typeof(bool))]
    public class NullableInRangeToNullableBooleanConverter<T> : SimpleSingleValueConverterExtensionBase where T : struct, IComparable<T>
    {
        public T? Lower { get; set; }
        public T? Upper { get; set; }

        public override object Convert(object value)
        {
            T? tValue = (T?)value;

            if (tValue == null)
            {
                return false;
            }

            if (Lower != null && tValue.Value.CompareTo(Lower.Value) < 0)
            {
                return false;
            }
            if (Upper != null && tValue.Value.CompareTo(Upper.Value) > 0)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Closes the generic range converter over int so it has a non-generic type name that markup
    /// can use.
    /// </summary>
    [ValueConversion(typeof(int?), typeof(bool))]
    public class NullableInt32InRangeToNullableBooleanConverter : NullableInRangeToNullableBooleanConverter<int>
    {
    }

    /// <summary>
    /// Closes the generic range converter over long for the same reason.
    /// </summary>
    [ValueConversion(typeof(long?), typeof(bool))]
    public class NullableInt64InRangeToNullableBooleanConverter : NullableInRangeToNullableBooleanConverter<long>
    {
    }

    /// <summary>
    /// Declares the bounds only; with no Convert override, every conversion reaches the base
    /// overloads and throws NotImplementedException.
    /// </summary>
    [ValueConversion(typeof(object), typeof(bool))]
    public class InRangeToNullableBooleanConverter<T> : SimpleSingleValueConverterExtensionBase where T : IComparable<T>
    {
        public T Lower { get; set; }
        public T Upper { get; set; }
    }

    /// <summary>
    /// Turns null into DependencyProperty.UnsetValue, which makes a binding use its FallbackValue
    /// or, without one, the property's default instead of assigning null.
    /// </summary>
    [ValueConversion(typeof(object), typeof(object))]
    public class NullToUnsetConverter : SimpleSingleValueConverterExtensionBase
    {
        public override object Convert(object value)
        {
            return value ?? DependencyProperty.UnsetValue;
        }
    }

    /// <summary>
    /// Sorts a value into one of three results. Null gives NullValue. A collection with Count 0, a
    /// zero-length string, or an IConvertible that converts to long 0 gives EmptyValue. Everything
    /// else gives NonEmptyValue. For example, false and 0.4 both become 0, so they are empty, true
    /// is non-empty, and "abc" is non-empty because strings are tested by length before the
    /// IConvertible branch.
    /// </summary>
    public class EmptyOrNullToValueConverter<T> : SimpleSingleValueConverterExtensionBase
    {
        private T _nullValue;
        public T NullValue
        {
            get
            {
                return _nullValue;
            }
            set
            {
                _nullValue = value;
            }
        }

        private T _emptyValue;
        public T EmptyValue
        {
            get
            {
                return _emptyValue;
            }
            set
            {
                _emptyValue = value;
            }
        }

        private T _nonEmptyValue;
        public T NonEmptyValue
        {
            get
            {
                return _nonEmptyValue;
            }
            set
            {
                _nonEmptyValue = value;
            }
        }

        public EmptyOrNullToValueConverter(T nullValue, T emptyValue, T nonEmptyValue)
        {
            _nullValue = nullValue;
            _emptyValue = emptyValue;
            _nonEmptyValue = nonEmptyValue;
        }

        public override object Convert(object value)
        {
            if (value == null)
            {
                return _nullValue;
            }

            try
            {
                // A string is not an ICollection, so strings always reach the length test below.
                if (value is System.Collections.ICollection)
                {
                    if ((value as System.Collections.ICollection).Count == 0)
                    {
                        return _emptyValue;
                    }
                }
                else if (value is String)
                {
                    if ((value as String).Length == 0)
                    {
                        return _emptyValue;
                    }
                }
                else if (value is IConvertible)
                {
                    // Convert.ChangeType rounds fractional numbers to the nearest long and throws
                    // for IConvertible values with no numeric form, such as DateTime.
                    if ((long)System.Convert.ChangeType(value, typeof(long)) == 0)
                    {
                        return _emptyValue;
                    }
                }
            }
            catch
            {
                // Rethrows unchanged, so a failed conversion reaches the binding rather than
                // yielding a result.
                throw;
            }

            return _nonEmptyValue;
        }
    }

    /// <summary>
    /// All three outcomes are null, so the parameterless form maps every input to null unless the
    /// properties are set.
    /// </summary>
    [ValueConversion(typeof(object), typeof(object))]
    public class EmptyOrNullToObjectConverter : EmptyOrNullToValueConverter<object>
    {
        public EmptyOrNullToObjectConverter()
            : base(null, null, null)
        {
        }
    }

    /// <summary>
    /// By default null stays null, empty becomes false and anything else becomes true.
    /// </summary>
    [ValueConversion(typeof(object), typeof(bool?))]
    public class EmptyOrNullToNullableBooleanConverter : EmptyOrNullToValueConverter<bool?>
    {
        public EmptyOrNullToNullableBooleanConverter()
            : base(default(bool?), false, true)
        {
        }
        public EmptyOrNullToNullableBooleanConverter(bool? nullValue, bool? emptyValue, bool? nonEmptyValue)
            : base(nullValue, emptyValue, nonEmptyValue)
        {
        }
    }

    /// <summary>
    /// By default null hides the element but keeps its layout space (Hidden), empty removes it from
    /// layout (Collapsed), and anything else shows it.
    /// </summary>
    [ValueConversion(typeof(object), typeof(Visibility))]
    public class EmptyOrNullToVisibilityConverter : EmptyOrNullToValueConverter<Visibility>
    {
        public EmptyOrNullToVisibilityConverter()
            : base(Visibility.Hidden, Visibility.Collapsed, Visibility.Visible)
        {
        }
        public EmptyOrNullToVisibilityConverter(Visibility nullValue, Visibility emptyValue, Visibility nonEmptyValue)
            : base(nullValue, emptyValue, nonEmptyValue)
        {
        }
    }

    [ValueConversion(typeof(sbyte), typeof(string))]
    [ValueConversion(typeof(byte), typeof(string))]
    [ValueConversion(typeof(short), typeof(string))]
    [ValueConversion(typeof(ushort), typeof(string))]
    [ValueConversion(typeof(int), typeof(string))]
    [ValueConversion(typeof(uint), typeof(string))]
    [ValueConversion(typeof(long), typeof(string))]
    [ValueConversion(typeof(ulong), typeof(string))]
    public class IntegralDataSizeToShortDisplayStringConverter : SimpleSingleValueConverterExtensionBase
    {
        /// <summary>
        /// Null gives UnsetValue. A ulong is used as is, so values above long.MaxValue do not pass
        /// through long. Other inputs are converted to long and made non-negative, and Math.Abs
        /// throws OverflowException for long.MinValue. GeneralUtilities.FormatByteSize scales the
        /// count with base 1024 and returns the unit name. The "0.#" format keeps at most one
        /// decimal place, so 1.5 prints as "1.5" and 2.0 as "2".
        /// </summary>
        public override object Convert(object value)
        {
            if(value == null)
            {
                return DependencyProperty.UnsetValue;
            }
            ulong ulDataSize = value is ulong ? (ulong)value : (ulong)System.Math.Abs((long)System.Convert.ChangeType(value, typeof(long)));
            decimal scaledDataSize;
            string sizeName;
            GeneralUtilities.FormatByteSize(ulDataSize, out scaledDataSize, out sizeName, 1024u);
            return String.Format("{0:0.#} {1}", scaledDataSize, sizeName);
        }
    }

    [ValueConversion(typeof(sbyte), typeof(string))]
    [ValueConversion(typeof(byte), typeof(string))]
    [ValueConversion(typeof(short), typeof(string))]
    [ValueConversion(typeof(ushort), typeof(string))]
    [ValueConversion(typeof(int), typeof(string))]
    [ValueConversion(typeof(uint), typeof(string))]
    [ValueConversion(typeof(long), typeof(string))]
    [ValueConversion(typeof(ulong), typeof(string))]
    public class IntegralDataSizeToLongDisplayStringConverter : SimpleSingleValueConverterExtensionBase
    {
        /// <summary>
        /// Same input handling as the short form, but prints the raw byte count with group
        /// separators from the current culture, for example 1234567 as "1,234,567 bytes" under
        /// en-US.
        /// </summary>
        public override object Convert(object value)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }
            ulong ulDataSize = value is ulong ? (ulong)value : (ulong)System.Math.Abs((long)System.Convert.ChangeType(value, typeof(long)));
            return String.Format("{0:N0} bytes", ulDataSize);
        }
    }

    /// <summary>
    /// Folds any number of multi-binding values into one bool? with the subclass's
    /// OnApplyExpression. UnsetValue and null are either skipped (IgnoreNullOrUnset) or replaced by
    /// their promotion values. Any other value is unboxed as bool?, so a non-boolean throws
    /// InvalidCastException.
    /// </summary>
    public abstract class NullableBooleanBinaryExpressionConverter : SimpleMultiValueConverterExtensionBase
    {
        private bool _bIgnoreNullOrUnset;
        private bool? _bNullPromotionValue;
        private bool? _bUnsetPromotionValue;

        protected abstract bool? OnApplyExpression(bool? bOperand1, bool? bOperand2);

        public bool IgnoreNullOrUnset
        {
            get
            {
                return _bIgnoreNullOrUnset;
            }
            set
            {
                _bIgnoreNullOrUnset = value;
            }
        }
        public bool? NullPromotionValue
        {
            get
            {
                return _bNullPromotionValue;
            }
            set
            {
                _bNullPromotionValue = value;
            }
        }
        public bool? UnsetPromotionValue
        {
            get
            {
                return _bUnsetPromotionValue;
            }
            set
            {
                _bUnsetPromotionValue = value;
            }
        }

        /// <summary>
        /// The promotion values apply only when IgnoreNullOrUnset is false; otherwise null and
        /// unset inputs never reach the fold.
        /// </summary>
        public NullableBooleanBinaryExpressionConverter(bool bIgnoreNullOrUnset, bool? bNullPromotionValue, bool? bUnsetPromotionValue)
        {
            _bIgnoreNullOrUnset = bIgnoreNullOrUnset;
            _bNullPromotionValue = bNullPromotionValue;
            _bUnsetPromotionValue = bUnsetPromotionValue;
        }

        /// <summary>
        /// An empty array, or one whose values are all skipped, returns null. A single remaining
        /// value is returned without OnApplyExpression. With the AND defaults, [true, UnsetValue,
        /// true] promotes the unset entry to false, so true AND false gives false, and false AND
        /// true stays false.
        /// </summary>
        public override object Convert(object[] values)
        {
            bool? bValue1 = null;
            bool bSeeded = false;

            for (int i = 0; i < values.Length; i++)
            {
                object objCurrent = values[i];
                bool? bCurrent;

                if (objCurrent == DependencyProperty.UnsetValue)
                {
                    if (_bIgnoreNullOrUnset)
                    {
                        continue;
                    }
                    bCurrent = _bUnsetPromotionValue;
                }
                else if (objCurrent == null)
                {
                    if (_bIgnoreNullOrUnset)
                    {
                        continue;
                    }
                    bCurrent = _bNullPromotionValue;
                }
                else
                {
                    bCurrent = (bool?)objCurrent;
                }

                // The first value not skipped seeds the result even when it came from a promotion;
                // later values fold into it left to right.
                if (!bSeeded)
                {
                    bValue1 = bCurrent;
                    bSeeded = true;
                }
                else
                {
                    bValue1 = OnApplyExpression(bValue1, bCurrent);
                }
            }

            return bValue1;
        }
    }

    public class NullableBooleanAndConverter : NullableBooleanBinaryExpressionConverter
    {
        public NullableBooleanAndConverter()
            : base(false, false, false)
        {
        }
        public NullableBooleanAndConverter(bool bIgnoreNullOrUnset, bool? bNullPromotionValue, bool? bUnsetPromotionValue)
            : base(bIgnoreNullOrUnset, bNullPromotionValue, bUnsetPromotionValue)
        {
        }

        /// <summary>
        /// Three-valued AND matching C#'s lifted &amp; on bool?: false with anything gives false,
        /// true with x gives x, and null with true or null gives null. Tracing null and false: the
        /// condition is false, so bSecond, false, is returned.
        /// </summary>
        protected override bool? OnApplyExpression(bool? bOperand1, bool? bOperand2)
        {
            bool? bFirst = bOperand1;
            bool? bSecond = bOperand2;
            if (!bFirst.GetValueOrDefault() && (bSecond.GetValueOrDefault() || bFirst.HasValue))
            {
                return bFirst;
            }
            return bSecond;
        }
    }

    /// <summary>
    /// Only the parameterless constructor exists, so the null and unset handling starts as not
    /// ignored with both promotions false and can be changed through the properties.
    /// </summary>
    public class NullableBooleanOrConverter : NullableBooleanBinaryExpressionConverter
    {
        public NullableBooleanOrConverter()
            : base(false, false, false)
        {
        }
        
        /// <summary>
        /// Three-valued OR matching C#'s lifted | on bool?: true with anything gives true, false
        /// with x gives x, and null with false or null gives null. Tracing null and true: the
        /// condition holds, so bSecond, true, is returned.
        /// </summary>
        protected override bool? OnApplyExpression(bool? bOperand1, bool? bOperand2)
        {
            bool? bFirst = bOperand1;
            bool? bSecond = bOperand2;
            if (!bFirst.GetValueOrDefault() && (bSecond.GetValueOrDefault() || bFirst.HasValue))
            {
                return bSecond;
            }
            return bFirst;
        }
    }

    public class NullableBooleanXorConverter : NullableBooleanBinaryExpressionConverter
    {
        public NullableBooleanXorConverter()
            : base(false, false, false)
        {
        }

        /// <summary>
        /// Any null operand makes the result null; otherwise it is the ordinary exclusive or. Once
        /// null, a fold stays null.
        /// </summary>
        protected override bool? OnApplyExpression(bool? bOperand1, bool? bOperand2)
        {
            bool? bFirst = bOperand1;
            bool? bSecond = bOperand2;
            if (!bFirst.HasValue || !bSecond.HasValue)
            {
                return null;
            }
            return bFirst.GetValueOrDefault() ^ bSecond.GetValueOrDefault();
        }
    }

    public class NullableBooleanNotConverter : SimpleSingleValueConverterExtensionBase
    {
        /// <summary>
        /// Negates a boxed bool and returns null for null or any non-bool input. ConvertBack does
        /// the same, so both directions and Flip behave identically.
        /// </summary>
        public override object Convert(object value)
        {
            if (value == null || !(value is bool))
            {
                return null;
            }
            return !((bool)value);
        }

        public override object ConvertBack(object value)
        {
            return Convert(value);
        }
    }
    #endregion
}
