/*
 * Defines a radial chart axis whose data lives in the model returned by CreateModel. The WPF
 * default style key is set for the type in the static constructor and again per instance through
 * StyleManager once the element is initialized.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    public class CategoricalRadialAxis : RadialAxis
    {
        static CategoricalRadialAxis()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CategoricalRadialAxis),
                new FrameworkPropertyMetadata(typeof(CategoricalRadialAxis)));
        }

        public CategoricalRadialAxis()
        { }

        public int MajorTickInterval
        { 
            get
            {
                // The property has no storage of its own: it reads and writes the axis model
                // created by CreateModel, cast to CategoricalAxisModel.
                return (this.model as CategoricalAxisModel).MajorTickInterval;
            }

            set
            {
                (this.model as CategoricalAxisModel).MajorTickInterval = value;
            }
        }

        internal override Telerik.Charting.AxisModel CreateModel() {
            return new CategoricalRadialAxisModel();
        }

        protected override void OnInitialized(System.EventArgs e) {
            base.OnInitialized(e);
            // Runs after the base initialization, so the instance-level default style key is set
            // once the element has initialized.
            StyleManager.SetDefaultStyleKey(this, typeof(CategoricalRadialAxis));
        }
    }
}
