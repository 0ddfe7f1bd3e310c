/*
 * Pairs a panel child with its desired length along the panel's axis, fixed at construction, and a
 * settable ArrangeLength. The strategies start ArrangeLength at the desired length and never set
 * it below that length.
 */
using System.Windows;

namespace Telerik.Windows.Controls.LayoutControl
{
    internal class LayoutControlPanelChildTuple
    {
        private FrameworkElement child;
        private double desiredLength;

        public LayoutControlPanelChildTuple(FrameworkElement child, double desiredLength)
        {
            this.child = child;
            this.desiredLength = desiredLength;
        }

        public FrameworkElement Child
        {
            get
            {
                return this.child;
            }
        }

        public double DesiredLength
        {
            get
            {
                return this.desiredLength;
            }
        }

        public double ArrangeLength
        {
            get;
            set;
        }
    }
}
