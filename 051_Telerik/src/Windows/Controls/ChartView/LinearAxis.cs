using System;
using System.ComponentModel;
using Telerik.Charting;
using Telerik.Windows.Controls.ChartView;
using System.Windows;
using Telerik.Windows.Controls.Converters;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents a numerical axis that uses major and minor <c>Ticks</c>.
    /// </summary>
    public class LinearAxis : NumericalAxis
    {
        /// <summary>
        /// Identifies the <see cref="MajorStep"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MajorStepProperty = DependencyProperty.Register(
            "MajorStep", typeof(double), typeof(LinearAxis), new PropertyMetadata(OnMajorStepChanged));

        /// <summary>
        /// Identifies the <see cref="TickOrigin"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TickOriginProperty = DependencyProperty.Register(
            "TickOrigin", typeof(decimal?), typeof(LinearAxis), new PropertyMetadata(null, OnTickOriginChanged));

        /// <summary>
        /// The key stays private so only this class can write ActualMajorStep; everything else sees
        /// the read-only public property.
        /// </summary>
        private static readonly DependencyPropertyKey ActualMajorStepPropertyKey = DependencyPropertyExtensions.RegisterReadOnly(
           "ActualMajorStep", typeof(double), typeof(LinearAxis), new PropertyMetadata());

        /// <summary>
        /// Identifies the <see cref="ActualMajorStep"/> dependency property.
        /// </summary>
#pragma warning disable 0436
        public static readonly DependencyProperty ActualMajorStepProperty = ActualMajorStepPropertyKey.DependencyProperty;
#pragma warning restore 0436

        /// <summary>
        /// Initializes a new instance of the <see cref="LinearAxis"/> class.
        /// </summary>
        public LinearAxis()
        {
            ((LinearAxisModel)this.model).ActualMajorStepChanged += this.OnActualMajorStepChanged;
        }

        /// <summary>
        /// Occurs when ActualMajorStep is changed.
        /// </summary>
        public event EventHandler ActualMajorStepChanged;

        /// <summary>
        /// Gets or sets a value indicating the difference between the two neighboring major ticks.
        /// </summary>
        [TypeConverter(typeof(StringToDoubleConverter))]
        public double MajorStep
        {
            get
            {
                // Reads the model rather than the dependency property, so the model is the source
                // of truth once the change callback has run.
                return ((NumericalAxisModel)this.model).MajorStep;
            }
            set
            {
                // Goes through the dependency property so OnMajorStepChanged pushes the value to
                // the model. Setting the current value again raises no change, so the model is not
                // touched.
                this.SetValue(MajorStepProperty, value);
            }
        }

        /// <summary>
        /// Gets the step that is used for creation/update of ticks. DependencyProperty - <c>ActualMajorStep</c>. ReadOnly property
        /// </summary>
        public double ActualMajorStep
        {
            // Reads the model directly. The dependency property copy is refreshed only when the
            // model raises ActualMajorStepChanged.
            get { return ((LinearAxisModel)this.model).ActualMajorStep; }
        }

        /// <summary>
        /// Gets or sets the value of a tick that will be considered as ZERO tick. This should be used together with MajorStep so the ticks are generated with a desired interval.
        /// </summary>
        public decimal? TickOrigin
        {
            get
            {
                return ((LinearAxisModel)this.model).TickOrigin;
            }
            set
            {
                this.SetValue(TickOriginProperty, value);
            }
        }

        /// <summary>Creates the model.</summary>
        internal override AxisModel CreateModel()
        {
            return new LinearAxisModel();
        }

        private static void OnMajorStepChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LinearAxis a = d as LinearAxis;
            ((NumericalAxisModel)a.model).MajorStep = (double)e.NewValue;
        }

        private static void OnTickOriginChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The null default passes through the nullable cast, so the model can receive null.
            LinearAxis a = d as LinearAxis;
            ((LinearAxisModel)a.model).TickOrigin = (decimal?)e.NewValue;
        }

        private void OnActualMajorStepChanged(object sender, EventArgs e)
        {
            // Mirrors the model's value into the read-only dependency property so bindings see it.
            // Writing it requires the private key.
            this.SetValue(ActualMajorStepPropertyKey, this.ActualMajorStep);

            // The local copy keeps the null check and the invocation on the same delegate.
            EventHandler handler = this.ActualMajorStepChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
