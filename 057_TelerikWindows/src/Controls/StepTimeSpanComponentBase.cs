/*
 * StepTimeSpanComponentBase builds its own ItemsSource from Minimum, Maximum and Step. A change to
 * any of the three, with negative values clamped to zero, rebuilds a list of decimals running from
 * Minimum up to Maximum in steps of Step. The ItemsSource metadata override throws for any
 * ItemsSource change made outside that rebuild, so only this class ever fills the list. Each
 * rebuild keeps the current SelectedItem across the swap, inside a scope that other code can check
 * through SelectedItemChangedFromItemsSourceChanged.
 */
namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Windows;

    /// <summary>
    /// Represents a base class for StepTimeSpanComponents(only the base class).
    /// </summary>
    public abstract class StepTimeSpanComponentBase : TimeSpanComponentBase
    {
        /// <summary>
        /// Identifies the Minimum dependency property.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty;

        /// <summary>
        /// Identifies the Maximum dependency property.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty;

        /// <summary>
        /// Identifies the Step dependency property.
        /// </summary>
        public static readonly DependencyProperty StepProperty;

        /// <summary>
        /// Active only while PopulateItemsSourceFromStepMinMax runs; OnItemsSourceChanged uses it
        /// to tell the class's own writes from outside ones.
        /// </summary>
        private InternalScope populateItemsSourceFromStepInternalScope;

        static StepTimeSpanComponentBase()
        {
            MinimumProperty = DependencyProperty.Register("Minimum", typeof(decimal), typeof(StepTimeSpanComponentBase), new PropertyMetadata(0m, OnMinMaxStepPropertyChanged));
            MaximumProperty = DependencyProperty.Register("Maximum", typeof(decimal), typeof(StepTimeSpanComponentBase), new PropertyMetadata(0m, OnMinMaxStepPropertyChanged));
            StepProperty = DependencyProperty.Register("Step", typeof(decimal), typeof(StepTimeSpanComponentBase), new PropertyMetadata(1m, OnMinMaxStepPropertyChanged));

            TimeSpanComponentBase.ItemsSourceProperty.OverrideMetadata(typeof(StepTimeSpanComponentBase), new PropertyMetadata(null, OnItemsSourceChanged));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StepTimeSpanComponentBase"/> class.
        /// </summary>
        protected StepTimeSpanComponentBase()
        {
            // Change callbacks do not fire for metadata defaults, so a derived type whose
            // overridden defaults differ from 0, 0 and 1 (a Maximum of 24, say) gets its first
            // list here.
            if (this.Maximum != 0 || this.Minimum != 0 || this.Step != 1)
            {
                this.PopulateItemsSourceFromStepMinMax();
            }
        }

        /// <summary>
        /// Gets or sets the minimum value of the StepTimeSpanComponent.
        /// </summary>
        public decimal Minimum
        {
            get
            {
                return (decimal)this.GetValue(MinimumProperty);
            }

            set
            {
                this.SetValue(MinimumProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the maximum value of the StepTimeSpanComponent.
        /// </summary>
        public decimal Maximum
        {
            get
            {
                return (decimal)this.GetValue(MaximumProperty);
            }

            set
            {
                this.SetValue(MaximumProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the step(increment) of the StepTimeSpanComponent.
        /// </summary>
        public decimal Step
        {
            get
            {
                return (decimal)this.GetValue(StepProperty);
            }

            set
            {
                this.SetValue(StepProperty, value);
            }
        }

        internal InternalScope SelectedItemChangedFromItemsSourceChanged { get; private set; }

        private static void OnMinMaxStepPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var stepTimePickerComponent = d as StepTimeSpanComponentBase;

            if (stepTimePickerComponent != null && e.NewValue != e.OldValue)
            {
                var newValue = (decimal)e.NewValue;

                // A negative value is clamped by setting the property again, which re-enters this
                // callback and rebuilds with zero; the outer call then rebuilds once more at the
                // end.
                if (e.Property == MinimumProperty && newValue < 0)
                {
                    stepTimePickerComponent.Minimum = 0;
                }

                if (e.Property == MaximumProperty && newValue < 0)
                {
                    stepTimePickerComponent.Maximum = 0;
                }

                if (e.Property == StepProperty && newValue < 0)
                {
                    stepTimePickerComponent.Step = 0;
                }

                stepTimePickerComponent.PopulateItemsSourceFromStepMinMax();
            }
        }

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var stepTimePickerComponent = d as StepTimeSpanComponentBase;

            if (stepTimePickerComponent != null)
            {
                // Any ItemsSource change made outside the rebuild scope throws, whether it comes
                // from code, XAML or a binding.
                if (stepTimePickerComponent.populateItemsSourceFromStepInternalScope == null || !stepTimePickerComponent.populateItemsSourceFromStepInternalScope.IsActive)
                {
                    throw new NotSupportedException("Cannot set ItemsSource for StepTimeSpanComponentBase. The ItemsSource is populated from Minimum, Maximum and Step");
                }
            }
        }

        private void PopulateItemsSourceFromStepMinMax()
        {
            using (this.populateItemsSourceFromStepInternalScope = new InternalScope())
            {
                // A Step of zero, whether set or clamped, would never advance the loop, so nothing
                // is built and the previous ItemsSource stays in place.
                if (this.Step > 0)
                {
                    var generatedItemsSource = new List<decimal>();

                    // Maximum is included. With Minimum 0, Maximum 60 and Step 10 the items are 0,
                    // 10, 20, 30, 40, 50 and 60, seven in all. If Minimum is greater than Maximum,
                    // the list is empty.
                    for (decimal i = this.Minimum; i <= this.Maximum; i += this.Step)
                    {
                        generatedItemsSource.Add(i);
                    }

                    // Marks the SelectedItem writes below as coming from an ItemsSource rebuild,
                    // for code that checks SelectedItemChangedFromItemsSourceChanged.
                    using (this.SelectedItemChangedFromItemsSourceChanged = new InternalScope())
                    {
                        // The selection is read before ItemsSource is replaced and written back
                        // afterwards, so the new list does not drop the item that was selected
                        // before.
                        var selectedItem = this.SelectedItem;
                        this.ItemsSource = generatedItemsSource;
                        this.SelectedItem = selectedItem;
                    }
                }
            }
        }
    }
}
