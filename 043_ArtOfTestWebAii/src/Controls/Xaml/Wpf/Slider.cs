/*
 * Lets test code read and change a WPF Slider. The properties it exposes cover orientation,
 * direction, repeat timing, auto tooltip, ticks, the selection range and move-to-point. Each
 * property has a static AutomationProperty key with a name and an expected type. The getter casts
 * what the inherited GetProperty returns to that type. The setter hands the new value to
 * SetProperty under the same key. SetValue works differently: it does not use a key but passes
 * this wrapper and the requested number to XamlControlHelper.SetSliderValue.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// This class wraps WPF Slider
    /// </summary>
    public class Slider : RangeBase, ISlider
    {

        /// <summary>
        /// AutomationProperty for Orientation
        /// </summary>
        public static AutomationProperty OrientationProperty = new AutomationProperty("Orientation", typeof(Orientation));
        /// <summary>
        /// Orientation
        /// </summary>
        public Orientation Orientation
        {
            // Reads and writes go through OrientationProperty, so both accessors refer to the same
            // control property.
            get
            {
                // Unboxes to the Orientation enum; a null or differently typed result from
                // GetProperty makes the cast throw.
                return (Orientation)GetProperty(OrientationProperty);
            }

            set
            {
                SetProperty(OrientationProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for IsDirectionReversed
        /// </summary>
        public static AutomationProperty IsDirectionReversedProperty = new AutomationProperty("IsDirectionReversed", typeof(Boolean));
        /// <summary>
        /// IsDirectionReversed
        /// </summary>
        public bool IsDirectionReversed
        {
            get
            {
                // Unboxed to bool, so the value from GetProperty must already be a boxed bool
                // rather than text or a number.
                return (bool)GetProperty(IsDirectionReversedProperty);
            }

            set
            {
                SetProperty(IsDirectionReversedProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for Delay
        /// </summary>
        public static AutomationProperty DelayProperty = new AutomationProperty("Delay", typeof(int));
        /// <summary>
        /// Delay
        /// </summary>
        public int Delay
        {
            get
            {
                // Delay is kept as an int; a boxed long or double, say 500.0, would not unbox to
                // int and the cast would throw.
                return (int)GetProperty(DelayProperty);
            }

            set
            {
                SetProperty(DelayProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for Interval
        /// </summary>
        public static AutomationProperty IntervalProperty = new AutomationProperty("Interval", typeof(int));
        /// <summary>
        /// Interval
        /// </summary>
        public int Interval
        {
            get
            {
                // Interval uses the same int unboxing as Delay through its own key, and the setter
                // passes any int on unchanged, zero or negative included.
                return (int)GetProperty(IntervalProperty);
            }

            set
            {
                SetProperty(IntervalProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for AutoToolTipPlacement
        /// </summary>
        public static AutomationProperty AutoToolTipPlacementProperty = new AutomationProperty("AutoToolTipPlacement", typeof(AutoToolTipPlacement));
        /// <summary>
        /// AutoToolTipPlacement
        /// </summary>
        public AutoToolTipPlacement AutoToolTipPlacement
        {
            get
            {
                // Cast to the AutoToolTipPlacement enum that the key declares.
                return (AutoToolTipPlacement)GetProperty(AutoToolTipPlacementProperty);
            }

            set
            {
                SetProperty(AutoToolTipPlacementProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for AutoToolTipPrecision
        /// </summary>
        public static AutomationProperty AutoToolTipPrecisionProperty = new AutomationProperty("AutoToolTipPrecision", typeof(int));
        /// <summary>
        /// AutoToolTipPrecision
        /// </summary>
        public int AutoToolTipPrecision
        {
            get
            {
                // Precision is an int here; this wrapper sets no lower or upper limit before
                // passing it to SetProperty.
                return (int)GetProperty(AutoToolTipPrecisionProperty);
            }

            set
            {
                SetProperty(AutoToolTipPrecisionProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for IsSnapToTickEnabled
        /// </summary>
        public static AutomationProperty IsSnapToTickEnabledProperty = new AutomationProperty("IsSnapToTickEnabled", typeof(Boolean));
        /// <summary>
        /// IsSnapToTickEnabled
        /// </summary>
        public bool IsSnapToTickEnabled
        {
            get
            {
                // Same bool unboxing as the other flags, through IsSnapToTickEnabledProperty.
                return (bool)GetProperty(IsSnapToTickEnabledProperty);
            }

            set
            {
                SetProperty(IsSnapToTickEnabledProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for TickPlacement
        /// </summary>
        public static AutomationProperty TickPlacementProperty = new AutomationProperty("TickPlacement", typeof(TickPlacement));
        /// <summary>
        /// TickPlacement
        /// </summary>
        public TickPlacement TickPlacement
        {
            get
            {
                // Unboxes to the TickPlacement enum given in its key.
                return (TickPlacement)GetProperty(TickPlacementProperty);
            }

            set
            {
                SetProperty(TickPlacementProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for TickFrequency
        /// </summary>
        public static AutomationProperty TickFrequencyProperty = new AutomationProperty("TickFrequency", typeof(double));
        /// <summary>
        /// TickFrequency
        /// </summary>
        public double TickFrequency
        {
            get
            {
                // TickFrequency is a double; a boxed int such as 1 would make this unboxing cast
                // throw instead of becoming 1.0.
                return (double)GetProperty(TickFrequencyProperty);
            }

            set
            {
                SetProperty(TickFrequencyProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for IsSelectionRangeEnabled
        /// </summary>
        public static AutomationProperty IsSelectionRangeEnabledProperty = new AutomationProperty("IsSelectionRangeEnabled", typeof(Boolean));
        /// <summary>
        /// IsSelectionRangeEnabled
        /// </summary>
        public bool IsSelectionRangeEnabled
        {
            get
            {
                return (bool)GetProperty(IsSelectionRangeEnabledProperty);
            }

            set
            {
                SetProperty(IsSelectionRangeEnabledProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for SelectionStart
        /// </summary>
        public static AutomationProperty SelectionStartProperty = new AutomationProperty("SelectionStart", typeof(double));
        /// <summary>
        /// SelectionStart
        /// </summary>
        public double SelectionStart
        {
            // SelectionStart and SelectionEnd are written independently; nothing here keeps start
            // at or below end, so setting SelectionStart to 8 while SelectionEnd is 5 is passed on
            // as is.
            get
            {
                return (double)GetProperty(SelectionStartProperty);
            }

            set
            {
                SetProperty(SelectionStartProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for SelectionEnd
        /// </summary>
        public static AutomationProperty SelectionEndProperty = new AutomationProperty("SelectionEnd", typeof(double));
        /// <summary>
        /// SelectionEnd
        /// </summary>
        public double SelectionEnd
        {
            // Read through its own key, with the same double unboxing as SelectionStart.
            get
            {
                return (double)GetProperty(SelectionEndProperty);
            }

            set
            {
                SetProperty(SelectionEndProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for IsMoveToPointEnabled
        /// </summary>
        public static AutomationProperty IsMoveToPointEnabledProperty = new AutomationProperty("IsMoveToPointEnabled", typeof(Boolean));
        /// <summary>
        /// IsMoveToPointEnabled
        /// </summary>
        public bool IsMoveToPointEnabled
        {
            get
            {
                // Same bool unboxing as the other flags, through IsMoveToPointEnabledProperty.
                return (bool)GetProperty(IsMoveToPointEnabledProperty);
            }

            set
            {
                SetProperty(IsMoveToPointEnabledProperty, value);
            }
        }



        /// <summary>
        /// Returns the type that this class wraps.
        /// </summary>

        public override string GetRealType()
        {
            // Gives the wrapped WPF type's assembly-qualified name in the form type, assembly,
            // version, culture, public key token.
            return @"System.Windows.Controls.Slider, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }




        /// <summary>
        /// Sets the value of the slider.
        /// </summary>
        /// <param name="value">The value to set.</param>
        public void SetValue(double value)
        {
            // Passes the wrapper itself so the helper can act on this slider's element; the number
            // goes on without any range check in this method.
            XamlControlHelper.SetSliderValue(this, value);
        }




    }
}
