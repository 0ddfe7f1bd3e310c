/*
 * Exposes a numeric 3D chart axis as WPF dependency properties and forwards each change to its
 * LinearAxis3DModel through property-changed callbacks. CreateModel supplies that model, and each
 * callback other than LabelFormatChanged casts the base model field back to LinearAxis3DModel, so
 * the two must stay in step. Minimum, Maximum and MajorStep default to NaN, and a value that fails
 * validation reaches the model as null, which leaves that limit or step unset. The label format
 * goes to the labels renderer, and the model only gets a notification.
 */
namespace Telerik.Windows.Controls.ChartView
{
    using Telerik.Charting;
    using Telerik.Windows.Automation.Peers;

    public class LinearAxis3D : ChartAxis3D
    {
        public static readonly System.Windows.DependencyProperty LabelFormatProperty = System.Windows.DependencyProperty.Register(
            "LabelFormat", typeof(string), typeof(LinearAxis3D), new System.Windows.PropertyMetadata("G7", LabelFormatChanged));

        public static readonly System.Windows.DependencyProperty DesiredTickCountProperty = System.Windows.DependencyProperty.Register(
            "DesiredTickCount", typeof(int), typeof(LinearAxis3D), new System.Windows.PropertyMetadata(7, DesiredTickCountChanged));

        /// <summary>
        /// Nullable so that having no origin is distinct from every numeric origin; the default is
        /// null.
        /// </summary>
        public static readonly System.Windows.DependencyProperty TickOriginProperty = System.Windows.DependencyProperty.Register(
            "TickOrigin", typeof(double?), typeof(LinearAxis3D), new System.Windows.PropertyMetadata(null, TickOriginChanged));

        public static readonly System.Windows.DependencyProperty MinimumProperty = System.Windows.DependencyProperty.Register(
            "Minimum", typeof(double), typeof(LinearAxis3D), new System.Windows.PropertyMetadata(double.NaN, MinimumChanged));

        public static readonly System.Windows.DependencyProperty MaximumProperty = System.Windows.DependencyProperty.Register(
            "Maximum", typeof(double), typeof(LinearAxis3D), new System.Windows.PropertyMetadata(double.NaN, MaximumChanged));

        public static readonly System.Windows.DependencyProperty MajorStepProperty = System.Windows.DependencyProperty.Register(
            "MajorStep", typeof(double), typeof(LinearAxis3D), new System.Windows.PropertyMetadata(double.NaN, MajorStepChanged));

        /// <summary>
        /// Overrides the default style key so the theme style registered for LinearAxis3D, not the
        /// base axis style, is applied.
        /// </summary>
        static LinearAxis3D()
        {
            System.Windows.FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(LinearAxis3D), new System.Windows.FrameworkPropertyMetadata(typeof(LinearAxis3D)));
        }

        /// <summary>
        /// WPF does not invoke LabelFormatChanged for a property's default value, so the renderer
        /// gets the initial format here.
        /// </summary>
        public LinearAxis3D()
        {
            this.labelsRenderer.NumericFormat = this.LabelFormat;
        }

        public string LabelFormat
        {
            get { return (string)this.GetValue(LabelFormatProperty); }
            set { this.SetValue(LabelFormatProperty, value); }
        }

        public int DesiredTickCount
        {
            get { return (int)this.GetValue(DesiredTickCountProperty); }
            set { this.SetValue(DesiredTickCountProperty, value); }
        }

        public double? TickOrigin
        {
            get { return (double?)this.GetValue(TickOriginProperty); }
            set { this.SetValue(TickOriginProperty, value); }
        }

        public double Minimum
        {
            get { return (double)this.GetValue(MinimumProperty); }
            set { this.SetValue(MinimumProperty, value); }
        }

        public double Maximum
        {
            get { return (double)this.GetValue(MaximumProperty); }
            set { this.SetValue(MaximumProperty, value); }
        }

        public double MajorStep
        {
            get { return (double)this.GetValue(MajorStepProperty); }
            set { this.SetValue(MajorStepProperty, value); }
        }

        internal override ChartAxis3DModel CreateModel()
        {
            return new LinearAxis3DModel(this);
        }

        /// <summary>
        /// Disabled mode yields no peer, Basic mode the base axis peer, and Advanced or any other
        /// mode the axis-specific LinearAxis3DAutomationPeer.
        /// </summary>
        protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
        {
            switch (AutomationManager.AutomationMode)
            {
                case AutomationMode.Disabled:
                    return null;
                case AutomationMode.Basic:
                    return base.OnCreateAutomationPeer();
                case AutomationMode.Advanced:
                default:
                    return new LinearAxis3DAutomationPeer(this);
            }
        }

        /// <summary>
        /// The new format string goes to the renderer; the model receives only a notification that
        /// label appearance changed, not the string itself.
        /// </summary>
        private static void LabelFormatChanged(System.Windows.DependencyObject target, System.Windows.DependencyPropertyChangedEventArgs args)
        {
            LinearAxis3D axis = (LinearAxis3D)target;
            axis.labelsRenderer.NumericFormat = (string)args.NewValue;
            axis.model.OnLabelAppearanceChanged();
        }
    
        private static void DesiredTickCountChanged(System.Windows.DependencyObject target, System.Windows.DependencyPropertyChangedEventArgs args)
        {
            // Passes the new count to the model as is, with no range check here.
            LinearAxis3D axis = (LinearAxis3D)target;
            ((LinearAxis3DModel)axis.model).DesiredTickCount = (int)args.NewValue;
        }
    
        /// <summary>
        /// A null value clears the origin on the model, and any other value is passed through
        /// unchanged.
        /// </summary>
        private static void TickOriginChanged(System.Windows.DependencyObject target, System.Windows.DependencyPropertyChangedEventArgs args)
        {
            LinearAxis3D axis = (LinearAxis3D)target;
            ((LinearAxis3DModel)axis.model).TickOrigin = (double?)args.NewValue;
        }
        
        /// <summary>
        /// A value that LinearAxisModel.IsValidDouble rejects is sent as null rather than as the
        /// raw double, so the model gets either a usable minimum or none.
        /// </summary>
        private static void MinimumChanged(System.Windows.DependencyObject target, System.Windows.DependencyPropertyChangedEventArgs args)
        {
            LinearAxis3D axis = (LinearAxis3D)target;
            double? val = null;
            double userMin = (double)args.NewValue;
            if (LinearAxisModel.IsValidDouble(userMin))
            {
                val = userMin;
            }
            ((LinearAxis3DModel)axis.model).UserMin = val;
        }
    
        /// <summary>
        /// Same conversion as Minimum: a value IsValidDouble rejects reaches UserMax as null.
        /// </summary>
        private static void MaximumChanged(System.Windows.DependencyObject target, System.Windows.DependencyPropertyChangedEventArgs args)
        {
            LinearAxis3D axis = (LinearAxis3D)target;
            double? val = null;
            double userMax = (double)args.NewValue;
            if (LinearAxisModel.IsValidDouble(userMax))
            {
                val = userMax;
            }
            ((LinearAxis3DModel)axis.model).UserMax = val;
        }
    
        /// <summary>
        /// A step must pass IsValidDouble and be positive: 0 or -5, for instance, set UserMajorStep
        /// to null, while 2.5 passes through unchanged.
        /// </summary>
        private static void MajorStepChanged(System.Windows.DependencyObject target, System.Windows.DependencyPropertyChangedEventArgs args)
        {
            LinearAxis3D axis = (LinearAxis3D)target;
            double? val = null;
            double userStep = (double)args.NewValue;
            if (LinearAxisModel.IsValidDouble(userStep) && userStep > 0)
            {
                val = userStep;
            }
            ((LinearAxis3DModel)axis.model).UserMajorStep = val;
        }
    }
}
